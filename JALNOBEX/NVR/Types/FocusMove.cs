/*
 * Describes a focus command for one video source: absolute, relative and continuous parameter sets
 * sit side by side, with CommandType naming which applies. As structs, unset parts hold zero
 * speeds and positions.
 */
namespace JALNOBEX.NVR.Types
{
    public struct FocusMove
    {
        public string VideoSourceToken { get; set; }
        public AbsoluteFocus Absolute { get; set; }
        public RelativeFocus Relative { get; set; }
        public ContinuousFocus Continuous { get; set; }
        public FocusCommanType CommandType { get; set; }
    }

    public struct AbsoluteFocus
    {

        public float Position { get; set; }
        public float Speed { get; set; }
    }

    public struct RelativeFocus
    {

        public float Distance { get; set; }
        public float Speed { get; set; }
    }

    public struct ContinuousFocus
    {
        public float Speed { get; set; }
    }
}
