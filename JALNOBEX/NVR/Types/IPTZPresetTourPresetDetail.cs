namespace JALNOBEX.NVR.Types
{
    /// <summary>
    /// Marks the detail of a preset tour spot: home, a preset token or a PTZ position.
    /// </summary>
    public interface IPTZPresetTourPresetDetail
    {
    }
}
