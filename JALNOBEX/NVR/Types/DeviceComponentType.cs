/*
 * Kinds of device component, numbered explicitly 0 to 2.
 */
namespace JALNOBEX.NVR.Types
{
    public enum DeviceComponentType : long
    {
        AudioOutput = 0,

        VideoSource = 1,

        VideoSourceConfiguration = 2,
    }
}
