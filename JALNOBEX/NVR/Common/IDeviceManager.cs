/*
 * Declares one call that returns the state of every managed device.
 */
using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.Common
{
    public interface IDeviceManager
    {
        DeviceState[] GetDevices();
    }
}
