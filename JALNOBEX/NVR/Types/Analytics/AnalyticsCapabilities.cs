/*
 * Three private nullable flags that describe analytics capabilities, each of which may be null.
 */
namespace JALNOBEX.NVR.Types.Analytics
{
    public struct AnalyticsCapabilities
    {
        private bool? RuleSupport { get; set; }
        private bool? AnalyticsModuleSupport { get; set; }
        private bool? CellBasedSceneDescriptionSupported { get; set; }
    }
}
