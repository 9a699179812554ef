/*
 * Implementers return an example instance, typed only as object.
 */
namespace JALNOBEX.Common.Types
{
    public interface IHaveSampleObject
    {
        object GetSampleObject();
    }
}
