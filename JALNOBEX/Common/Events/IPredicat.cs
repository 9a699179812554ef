/*
 * A test that accepts or rejects a SystemEvent through its bool result.
 */
namespace JALNOBEX.Common.Events
{
    public interface IPredicat
    {
        bool Evaluate(SystemEvent sysEvent);
    }
}
