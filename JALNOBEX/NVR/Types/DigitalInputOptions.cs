/*
 * Options for digital inputs, listing the idle states an input may take.
 */
namespace JALNOBEX.NVR.Types
{
    public class DigitalInputOptions
    {
        public IOIdleState[] IdleState { get; set; }
    }
}
