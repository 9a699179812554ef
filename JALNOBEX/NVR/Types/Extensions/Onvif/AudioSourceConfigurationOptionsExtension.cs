/*
 * Converts audio source options between the NVR model and the ONVIF contract; the only field
 * carried is the list of available input tokens.
 */
using System.Linq;

using JALNOBEX.NVR.Types;

namespace JALNOBEX.NVR.Types.Extensions.Onvif
{
    public static class AudioSourceConfigurationOptionsExtension
    {
        public static JALNOBEX.Onvif.Contract.Types.AudioSourceConfigurationOptions
            ToOnvif(this AudioSourceConfigurationOptions options)
        {
            if (options != null)
            {
                return new JALNOBEX.Onvif.Contract.Types.AudioSourceConfigurationOptions
                {
                    InputTokensAvailable = options.FillInputTokenArray(),
                };
            }

            return null;
        }

        /// <summary>
        /// Extract the InputTokensAvailable option into an array ofr onvif.
        /// </summary>
        /// <param name="options"></param>
        /// <returns></returns>
        private static string[] FillInputTokenArray(
            this AudioSourceConfigurationOptions options)
        {
            // A null list gives null rather than an empty array. Otherwise ToArray copies it, so
            // later changes to the NVR list do not reach the contract object.
            if (options != null && options.InputTokensAvailable != null)
            {
                return options.InputTokensAvailable.ToArray();
            }

            return null;
        }

        public static JALNOBEX.NVR.Types.AudioSourceConfigurationOptions ToCommonType(
            this JALNOBEX.Onvif.Contract.Types.AudioSourceConfigurationOptions options)
        {
            if (options != null)
            {
                // The contract array is assigned as it is, without a copy.
                return new JALNOBEX.NVR.Types.AudioSourceConfigurationOptions
                {
                    InputTokensAvailable = options.InputTokensAvailable,
                };
            }

            return null;
        }
    }
}
