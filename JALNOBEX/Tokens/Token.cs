/*
 * Carries a caller's identity: user name, role GUIDs, group names, version, creation time,
 * lifetime and free-form properties. ToString writes the token as JSON, and TryParse reads it back
 * through the private PocoToken. Equality and hashing both use that JSON text. Expiry comes from
 * CreationTime plus Expiration, where TimeSpan.MaxValue means never and TimeSpan.MinValue means
 * already expired. The static System and RAS tokens hold the administrator role and never expire,
 * and ImpersonateSystem puts System on the current thread.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using JALNOBEX.Common;
using JALNOBEX.Configurations;

namespace JALNOBEX.Tokens
{
    public class Token
    {
        /// <summary>
        /// The configured value is used as minutes (TimeSpan takes hours, minutes, seconds), with
        /// 20 passed to Configuration.Get along with the key.
        /// </summary>
        public static readonly TimeSpan Timeout = new TimeSpan(0, Configuration.Get("Configuration/ApplicationServer/Token/Timeout", 20), 0);

        public static readonly Token System = new Token("valnebex-security-2017-user-name-System", new Guid[] {
            CommonConstants.AUTHENTICATION_ROLE_Administrators_ID
        }, TimeSpan.MaxValue);

        public static readonly Token RAS = new Token("valnebex-security-2017-user-name-RAS", new Guid[]{
            CommonConstants.AUTHENTICATION_ROLE_Administrators_ID
        }, TimeSpan.MaxValue);

        /// <summary>
        /// Set only by NeverExpires. Because it is a private field it is not written to JSON, so a
        /// token rebuilt by TryParse starts with it false.
        /// </summary>
        bool neverExpires = false;



        /// <summary>
        /// Every public constructor uses version "1.0" and the current UTC time; the ones without
        /// memberOf use an empty group array.
        /// </summary>
        public Token(string user, Guid[] authorizationRoles, string[] memberOf)
          : this("1.0", user, authorizationRoles, Timeout, DateTime.UtcNow, memberOf)
        {
        }


        public Token(string user, Guid[] authorizationRoles)
          : this("1.0", user, authorizationRoles, Timeout, DateTime.UtcNow, new string[] { })
        {
        }

        public Token(string user, Guid[] authorizationRoles, TimeSpan expiration, string[] memberOf)
          : this("1.0", user, authorizationRoles, expiration, DateTime.UtcNow, memberOf)
        {
        }


        public Token(string user, Guid[] authorizationRoles, TimeSpan expiration)
          : this("1.0", user, authorizationRoles, expiration, DateTime.UtcNow, new string[] { })
        {
        }

        private Token(string version, string user, Guid[] authorizationRoles, TimeSpan expiration, DateTime creationTime, string[] memberOf)
        {
            Version = version;
            User = user;
            // A null role array becomes an empty one, but memberOf is stored exactly as given.
            AuthorizationRoles = authorizationRoles ?? new Guid[] { };
            Expiration = expiration;
            CreationTime = creationTime;
            Properties = new Dictionary<string, string>();
            UserGroups = memberOf;
        }

        public override int GetHashCode()
        {
            // Hashes the same JSON text that == compares, so hashing matches equality.
            return ToString().GetHashCode();
        }

        public DateTime ExpirationTime
        {
            get
            {
                try
                {
                    // The sentinels are checked first because CreationTime.Add(TimeSpan.MaxValue)
                    // would go beyond the DateTime range.
                    if (Expiration == TimeSpan.MaxValue)
                        return DateTime.MaxValue;

                    if (Expiration == TimeSpan.MinValue)
                        return DateTime.MinValue;

                    return CreationTime.Add(Expiration);
                }
                catch (ArgumentOutOfRangeException) //When expiration is close to MaxValue/MinValue, we actually get an exception here.
                {
                    // For example, Expiration of TimeSpan.MaxValue minus one tick passes both
                    // checks, Add throws, and this returns CreationTime. That time is in the past,
                    // so HasExpired then reports true.
                    return CreationTime;
                }
            }
        }

        public bool HasExpired
        {
            get
            {
                if (neverExpires || Expiration == TimeSpan.MaxValue) return false;
                if (Expiration == TimeSpan.MinValue) return true;

                return ExpirationTime < DateTime.UtcNow;
            }
        }

        internal void NeverExpires()
        {
            neverExpires = true;
        }

        /// <summary>
        /// The JSON is read through PocoToken, whose setters are public, and then passed to the
        /// private full constructor. The method returns true whenever DeserializeObject and
        /// CreateToken complete.
        /// </summary>
        public static bool TryParse(string s, out Token token)
        {
            PocoToken pocoToken = JsonConvert.DeserializeObject<PocoToken>(s);
            token = pocoToken.CreateToken();
            return true;
        }

        public void Expire()
        {
            // The MinValue sentinel makes HasExpired true at once. It also changes the JSON, so
            // the token no longer equals copies made earlier.
            Expiration = TimeSpan.MinValue;
        }

        public Token Refresh()
        {
            // The new token gets the current time, the default Timeout and version "1.0", and
            // neverExpires is not copied. Properties are copied into its own new dictionary.
            var refreshed = new Token(User, AuthorizationRoles, Timeout, UserGroups);
            foreach (var property in Properties)
            {
                refreshed.Properties.Add(property.Key, property.Value);
            }
            return refreshed;
        }

        public override bool Equals(object obj)
        {
            return obj is Token && this == (Token)obj;
        }

        public static bool operator ==(Token s1, Token s2)
        {
            if (ReferenceEquals(s1, s2)) return true;
            if (ReferenceEquals(s1, null) || ReferenceEquals(s2, null)) return false;

            // Every serialized member must match, including CreationTime and Properties.
            return s1.ToString().Equals(s2.ToString());
        }
        public static bool operator !=(Token s1, Token s2)
        {
            return !(s1 == s2);
        }

        public bool IsAdmin()
        {
            return User == "ADMIN";
        }

        public static void ImpersonateSystem()
        {
            // Builds a principal from System's user and roles, plus the System token itself.
            global::System.Threading.Thread.CurrentPrincipal = new AuthorizationPrincipal(
                                                            new AuthenticatedIdentity(
                                                                System.User,
                                                                System.AuthorizationRoles),
                                                                System);
        }
        public bool IsSystem()
        {
            return User == System.User;
        }

        public bool IsRAS()
        {
            return User == RAS.User;
        }

        public bool IsSessionless()
        {
            // Only the RAS token counts as sessionless.
            return this.IsRAS();
        }

        public string Version { get; set; }
        public string User { get; private set; }
        public Guid[] AuthorizationRoles { get; private set; }
        public TimeSpan Expiration { get; private set; }
        public DateTime CreationTime { get; private set; }
        public Dictionary<string, string> Properties { get; private set; }
        public string[] UserGroups { get; set; }

        public static Token Current
        {
            get
            {
                return AuthorizationPrincipal.Current.Token;
            }
        }

        public override string ToString()
        {
            // Rebuilt on every call. The JSON also includes read-only public properties such as
            // ExpirationTime and HasExpired, so a token's text and equality can change once it
            // expires.
            toString = JsonConvert.SerializeObject(this);
            return toString;
        }

        string toString;

        /// <summary>
        /// For deserialization
        /// </summary>
        private class PocoToken
        {
            public string Version { get; set; }
            public string User { get; set; }
            public Guid[] AuthorizationRoles { get; set; }
            public TimeSpan Expiration { get; set; }

            /// <summary>
            /// CreationTime is read with IsoDateTimeConverter, so it must arrive as an ISO date
            /// string.
            /// </summary>
            [JsonConverter(typeof(IsoDateTimeConverter))]
            public DateTime CreationTime { get; set; }

            public Dictionary<string, string> Properties { get; set; }

            public string[] UserGroups { get; set; }

            public Token CreateToken()
            {
                // The object initializer runs after the constructor and replaces its empty
                // Properties dictionary with the one read from JSON.
                return new Token(
                    Version,
                    User,
                    AuthorizationRoles,
                    Expiration,
                    CreationTime,
                    UserGroups)
                {
                    Properties = Properties
                };
            }
        }
    }
}
