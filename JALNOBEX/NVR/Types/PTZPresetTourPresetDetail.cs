/*
 * Three interchangeable forms of a preset tour spot's target, each carrying a differently typed
 * Item; consumers tell them apart by concrete type.
 */
namespace JALNOBEX.NVR.Types
{
    public class PTZPresetTourPresetDetailHome : IPTZPresetTourPresetDetail
    {
        public bool Item { get; set; }
    }

    public class PTZPresetTourPresetDetailPresetToken : IPTZPresetTourPresetDetail
    {
        public string Item { get; set; }
    }
    
    public class PTZPresetTourPresetDetailPTZPosition : IPTZPresetTourPresetDetail
    {
        public PTZVector Item { get; set; }
    }
}
