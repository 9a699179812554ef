/*
 * Wraps a Profile with a Valid flag that starts true and a Used flag read from AsProfile.
 */
using JALNOBEX.NVR.Types;

namespace JALNOBEX.NVR.Configurations.Config
{
    public class ProfileWrraper
    {
        public Profile profile { get; private set; }
        public bool Valid { get; set; }
        public bool Used { get { return profile.AsProfile; } }

        public ProfileWrraper(Profile prof)
        {
            profile = prof;
            Valid = true;
        }
    }
}
