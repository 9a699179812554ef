/*
 * Collects fixed values shared across the NVR types: a UTC upper bound for date ranges, ONVIF
 * token-type and scope URI strings, header and default login names, and encoding names taken from
 * ASEncodingType. The three scope arrays differ only in their final name entry, and each builds
 * its hardware entry from NVRv1.
 */
using System;

namespace JALNOBEX.NVR.Types
{
    public static class Constants
    {
        /// <summary>
        /// Builds a new DateTime on each read by subtracting a fixed tick count from
        /// DateTime.MaxValue, so the result sits below the largest representable value and is
        /// tagged as UTC rather than Unspecified.
        /// </summary>
        public static DateTime MaxValueUtc
        {
            get
            {
                return new DateTime(DateTime.MaxValue.Ticks - 1728000000000L, DateTimeKind.Utc);
            }
        }
        public const string ReceiverTokenType = "http://www.onvif.org/ver10/schema/Receiver";
        public const string ProfileTokenType = "http://www.onvif.org/ver10/schema/Profile";
        /// <summary>
        /// Reading NVRv1 here works even though it is declared further down, because a const is
        /// substituted at compile time rather than initialized in order with the static fields.
        /// </summary>
        public static readonly string[] scopes = new[]
            {
                "onvif://www.onvif.org/Profile/Streaming",
                "onvif://www.onvif.org/Profile/G",
                "onvif://www.onvif.org/Profile/T",
                String.Format("onvif://www.onvif.org/hardware/{0}", NVRv1),
                "onvif://www.onvif.org/manufacturer/Valnebex",
                "onvif://www.onvif.org/name/VALNEBEX%20NVR",
            };

        public static readonly string[] ValnebexNetGatewayScopes = new[]
            {
                "onvif://www.onvif.org/Profile/Streaming",
                "onvif://www.onvif.org/Profile/G",
                "onvif://www.onvif.org/Profile/T",
                string.Format("onvif://www.onvif.org/hardware/{0}", NVRv1),
                "onvif://www.onvif.org/manufacturer/Valnebex",
                string.Format("onvif://www.onvif.org/name/{0}", "ValnebexNetGateway"),
            };

        public static readonly string[] RNVRScopes = new[]
            {
                "onvif://www.onvif.org/Profile/Streaming",
                "onvif://www.onvif.org/Profile/G",
                "onvif://www.onvif.org/Profile/T",
                string.Format("onvif://www.onvif.org/hardware/{0}", NVRv1),
                "onvif://www.onvif.org/manufacturer/Valnebex",
                string.Format("onvif://www.onvif.org/name/{0}", "VALNEBEX%20RNVR"),
            };

        public const string NVRv1 = "NVRv1";
        public const string UserNameHeader = "User-name";
        public const string DEFAULT_USERNAME = "ADMIN";
        public const string DEFAULT_PASSWORD = "1234";

        /// <summary>
        /// These hold the ToString text of the matching ASEncodingType members, computed once when
        /// the class is first used.
        /// </summary>
        public static string JALNOBEX_Video1 = ASEncodingType.JALNOBEX_Video1.ToString();
        public static string JALNOBEX_Video2 = ASEncodingType.JALNOBEX_Video2.ToString();
        public static string JALNOBEX_Audio1 = ASEncodingType.JALNOBEX_Audio1.ToString();
    }
}
