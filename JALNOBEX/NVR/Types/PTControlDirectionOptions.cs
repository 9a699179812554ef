/*
 * Pan-tilt control direction options: the allowed EFlip and reverse modes.
 */
namespace JALNOBEX.NVR.Types
{
    public class PTControlDirectionOptions
    {
        public EFlipMode[] EFlipField { get; set; }
        public ReverseMode[] ReverseField { get; set; }
    }
}
