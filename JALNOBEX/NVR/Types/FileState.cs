using System;

namespace JALNOBEX.NVR.Types
{
    /// <summary>
    /// NEW is 0 and so is present in every value. Test only the FAULT and TEMP bits.
    /// </summary>
    [Flags]
    public enum FileState : long
    {
        NEW = 0,
        FAULT = 16,
        TEMP = 32,
        // A file found again from its temporary path, to be made a regular file.
        ReadyForConvert = 64
    }
}
