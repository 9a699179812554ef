/*
 * Converts an ONVIF user record into the common User type, copying name and password and mapping
 * the access level value by value. Null input gives null, and a level outside the five handled
 * values throws ArgumentOutOfRangeException.
 */
namespace JALNOBEX.NVR.Types.Extensions.Onvif
{
    using System;

    using JALNOBEX.Common.Types;

    using JALNOBEX.Onvif.Contract.Types;

    using UserLevel = JALNOBEX.Common.Types.UserLevel;

    public static class UserExtension
    {
        /// <summary>
        /// Name and Password are copied as given, and only the level is translated, through
        /// ParsUserLever.
        /// </summary>
        public static JALNOBEX.Common.Types.User ToCommonType(this JALNOBEX.Onvif.Contract.Types.User user)
        {
            if (user == null)
            {
                return null;
            }

            return new JALNOBEX.Common.Types.User()
                       {
                           Level = ParsUserLever(user.UserLevel),
                           Name = user.Username,
                           Password = user.Password
                       };
        }

        /// <summary>
        /// One-to-one mapping between two enums with the same member names. The alias at the top
        /// makes the bare UserLevel here the common type.
        /// </summary>
        private static UserLevel ParsUserLever(JALNOBEX.Onvif.Contract.Types.UserLevel userLevel)
        {
            switch (userLevel)
            {
                case JALNOBEX.Onvif.Contract.Types.UserLevel.Anonymous:
                    return UserLevel.Anonymous;
                case JALNOBEX.Onvif.Contract.Types.UserLevel.User:
                    return UserLevel.User;
                case JALNOBEX.Onvif.Contract.Types.UserLevel.Operator:
                    return UserLevel.Operator;
                case JALNOBEX.Onvif.Contract.Types.UserLevel.Administrator:
                    return UserLevel.Administrator;
                case JALNOBEX.Onvif.Contract.Types.UserLevel.Extended:
                    return UserLevel.Extended;
                default:
                    throw new ArgumentOutOfRangeException("userLevel");
            }
        }
    }
}
