/*
 * Server kinds whose numbers match SourceType for the same kind, for example Device 20, NVR 10 and
 * RNVRCluster 15. ApplicationServer is 1400, the value of SourceType.System.
 */
namespace JALNOBEX.Common.Types
{
    using JALNOBEX.WebApi.Attributes;


    public enum ServerType : long
    {
        [HelpInfo("For more information on this server type see: <a href='/AppServer/api/v1/help?apiId=GET-devices'>devices</a>")]
        Device = 20,
        [HelpInfo("For more information on this server type see: <a href='/AppServer/api/v1/help?apiId=GET-nvrs'>NVRs</a>")]
        NVR = 10,
        ApplicationServer = 1400,
        RasAgent = 1450,
        InternetGateway = 2500,
        AccessControl = 2550,
        EventServer = 2551,
        RNVRCluster = 15,
        VideoAnalyticsServer = 2555
    }
}
