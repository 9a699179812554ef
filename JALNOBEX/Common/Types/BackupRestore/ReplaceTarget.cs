/*
 * Where a restore lands: the target's end-point plus the credentials used to reach it.
 * ReplaceInfo.Target holds one of these, and both properties stay null until assigned.
 */
namespace JALNOBEX.Common.Types.BackupRestore
{
    using Newtonsoft.Json;
    using System.Runtime.Serialization;
    using JALNOBEX.WebApi.Attributes;
    using JALNOBEX.WebApi.Converters;


    [JsonConverter(typeof(WebApiConverter))]
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/ReplaceTarget")]
    public class ReplaceTarget
    {
        [HelpInfo("The end-point of the target.")]
        [DataMember]
        public EndPoint EndPoint { get; set; }

        [HelpInfo("The credentials of the target.")]
        [DataMember]
        public Credentials Credentials { get; set; }
    }
}
