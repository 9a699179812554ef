namespace JALNOBEX.Common.Types
{
    public enum DeviceStates
    {
        /// <summary>
        /// The values match EventState bits, so a state can be masked against EventState without a
        /// mapping. Unknown is 0.
        /// </summary>
        Unknown,                        // Unknown

        // Mask and 0x8 to be equivalent to the EventState
        Online = 8,                     // Device is online and alive and when syncing to the device was completed!
        
        // Mask and 0x4 to be equivalent to the EventState
        Offline = 4,                    // Device is offline, and the device needs to be taken down to maintenance

        MissingNVRCredentials = 16,     // Device was added and waits for the credentials the NVR connects with

        // Mask and 0x20 to be equivalent to the EventState
        Syncing = 32,                   // Device is during processing data from the actual physical device
        Ready = 64,                     // The service is ready to be initialized with the Device Connection configuration
    }
}
