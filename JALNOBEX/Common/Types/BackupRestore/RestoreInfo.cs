/*
 * Picks a backup to restore: BackupId names the run, and SystemUniqueId names a server, matching
 * ServerBackupInfo.SystemUniqueId. RestoreInfoForAppServer extends it.
 */
namespace JALNOBEX.Common.Types.BackupRestore
{
    using Newtonsoft.Json;
    using System.Runtime.Serialization;
    using JALNOBEX.WebApi.Attributes;
    using JALNOBEX.WebApi.Converters;


    [JsonConverter(typeof(WebApiConverter))]
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/RestoreInfo")]
    public class RestoreInfo
    {
        [HelpInfo("Backup ID.")]
        [DataMember]
        public string BackupId { get; set; }

        [HelpInfo("System unique ID.")]
        [DataMember]
        public string SystemUniqueId { get; set; }
    }
}
