/*
 * Maps the three preset tour operations Start, Stop and Pause one to one between the NVR and
 * contract enums, in both directions.
 */
using System;

namespace JALNOBEX.NVR.Types.Extensions.Onvif
{
    public static class PTZPresetTourOperationExtension
    {
        public static JALNOBEX.Onvif.Contract.Types.PTZPresetTourOperation ToOnvif(this PTZPresetTourOperation operation)
        {
            // Each case returns the same-named contract member. Any other value, including an
            // integer cast to the enum, falls out of the switch and throws NotImplementedException
            // naming the value.
            switch (operation)
            {
                case PTZPresetTourOperation.Stop:
                    return JALNOBEX.Onvif.Contract.Types.PTZPresetTourOperation.Stop;

                case PTZPresetTourOperation.Start: 
                    return JALNOBEX.Onvif.Contract.Types.PTZPresetTourOperation.Start;

                case PTZPresetTourOperation.Pause:
                    return JALNOBEX.Onvif.Contract.Types.PTZPresetTourOperation.Pause;
            }
            throw new NotImplementedException("PTZPresetTourOperationExtension - ToOnvif, value does not exist, value:" + operation);
        }

        public static PTZPresetTourOperation ToCommonType(this JALNOBEX.Onvif.Contract.Types.PTZPresetTourOperation operation)
        {
            // Mirrors ToOnvif: a contract value outside the three cases throws the same exception
            // type rather than producing a default.
            switch (operation)
            {
                case JALNOBEX.Onvif.Contract.Types.PTZPresetTourOperation.Start:
                    return PTZPresetTourOperation.Start;

                case JALNOBEX.Onvif.Contract.Types.PTZPresetTourOperation.Stop:
                    return PTZPresetTourOperation.Stop;

                case JALNOBEX.Onvif.Contract.Types.PTZPresetTourOperation.Pause:
                    return PTZPresetTourOperation.Pause;
            }
            throw new NotImplementedException("PTZPresetTourOperationExtension - ToCommonType, value does not exist, value:" + operation);
        }

    }


}
