/*
 * Restore request for a replacement server: BackedupNVR picks the backup by BackupId and
 * SystemUniqueId, and Target gives the end-point and credentials of the server that receives it.
 */
namespace JALNOBEX.Common.Types.BackupRestore
{
    using Newtonsoft.Json;
    using System.Runtime.Serialization;
    using JALNOBEX.WebApi.Attributes;
    using JALNOBEX.WebApi.Converters;


    [JsonConverter(typeof(WebApiConverter))]
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/ReplaceInfo")]
    public class ReplaceInfo
    {
        [HelpInfo("Data regarding which backup to use for the restore.")]
        [DataMember]
        public RestoreInfo BackedupNVR { get; set; }

        [HelpInfo("Data regarding the NVR on to which to restore the backup.")]
        [DataMember]
        public ReplaceTarget Target { get; set; }
    }
}
