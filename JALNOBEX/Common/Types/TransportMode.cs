/*
 * Transport choice marked Version_2: HttpAndHttps is 0 and HttpsOnly is 1.
 */
namespace JALNOBEX.Common.Types
{
    using JALNOBEX.Common.Types.Versioning;


    [Version_2]
    public enum TransportMode
    {
        HttpAndHttps = 0,
        HttpsOnly = 1
    }
}
