/*
 * Converts ONVIF relay output settings into the common IOSettings type, turning the delay string
 * into a TimeSpan and reducing idle state and mode to two values each.
 */
namespace JALNOBEX.NVR.Types.Extensions.Onvif
{
    using JALNOBEX.Common.Utilities;

    using JALNOBEX.NVR.Types.Options;

    using JALNOBEX.Onvif.Contract.Types;

    public static class RelayOutputSettingsExtension
    {
        /// <summary>
        /// Returns null for null input, and otherwise a fully populated IOSettings.
        /// </summary>
        public static IOSettings ToCommon(this RelayOutputSettings settings)
        {
            if (settings == null)
            {
                return null;
            }

            // A zero-second TimeSpan is passed as the default value for a delay string that the
            // converter cannot read.
            var tsDelay = TimeSpanConvertor.TryISOToTimeSpan(settings.DelayTime, System.TimeSpan.FromSeconds(0));

            // Any IdleState other than open maps to Closed, and any Mode other than Monostable maps
            // to Bistable, so unknown values never throw here.
            return new IOSettings()
                       {
                           Delay = tsDelay,
                           IdleState =
                               settings.IdleState == RelayIdleState.open
                                   ? IOIdleState.Open
                                   : IOIdleState.Closed,
                           Mode =
                               settings.Mode == RelayMode.Monostable
                                   ? DigitalIOMode.Monostable
                                   : DigitalIOMode.Bistable
                       };
        }
    }
}
