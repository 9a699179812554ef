/*
 * Kind of URI an entry holds: Media is 0 and WebApi is 1.
 */
namespace JALNOBEX.Common.Types
{
    public enum UriType
    {
        Media = 0,
        WebApi = 1
    }
}
