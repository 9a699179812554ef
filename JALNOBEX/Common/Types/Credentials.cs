/*
 * Carries a login username and an encoded password as a data contract and a JSON type, with value
 * equality over both fields and a copy method.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Attributes;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/Credentials")]
    [JsonConverter(typeof(WebApiConverter))]
    public class Credentials : ICredentials, IPassword
    {
        [HelpInfo("The login username.")]
        [DataMember]
        public string Username { get; set; }

        [HelpInfo("The encoded password. Password value should be: &quot;Basic &lt;Base64 enconding of username:password&gt;&quot;")]
        [DataMember]
        public string Password { get; set; }

        /// <summary>
        /// Builds a new instance holding the same two values; being virtual, a subclass can return
        /// its own type.
        /// </summary>
        public virtual Credentials Clone()
        {
            return new Credentials()
            {
                Username = Username,
                Password = Password
            };
        }

        public override bool Equals(object obj)
        {
            var item = obj as Credentials;
            if (item == null)
            {
                return false;
            }

            // Both fields must match with ordinal string equality; a subclass instance also passes
            // the cast and compares by the same two fields.
            return Username == item.Username && Password == item.Password;
        }

        public override int GetHashCode()
        {
            // Hashing the concatenation keeps equal objects on equal hashes, and a null field
            // concatenates as empty, so no null check is needed.
            return (Username + Password).GetHashCode();
        }
    }
}
