/*
 * One entry of BackupSummaryFile.Servers: the server's current identity, its identity at backup
 * time, its type, whether it has a backup, and any per-server error. SystemUniqueId is the only
 * field described as never empty, so it is the field that pairs with RestoreInfo.SystemUniqueId.
 */
namespace JALNOBEX.Common.Types.BackupRestore
{
    using Newtonsoft.Json;
    using System.Runtime.Serialization;
    using JALNOBEX.WebApi.Attributes;
    using JALNOBEX.WebApi.Converters;


    [JsonConverter(typeof(WebApiConverter))]
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/ServerBackupInfo")]
    public class ServerBackupInfo
    {
        [HelpInfo("Server's current name. Will be empty if the server was removed from the Application Server.")]
        [DataMember]
        public string ServerName { get; set; }

        [HelpInfo("Server's current host. Will be empty if the server was removed from the Application Server.")]
        [DataMember]
        public string ServerHost { get; set; }

        [HelpInfo("Server system unique ID. Will never be empty.")]
        [DataMember]
        public string SystemUniqueId { get; set; }

        [HelpInfo("Server's current ID. Will be empty if the server was removed from the Application Server.")]
        [DataMember]
        public string ServerId { get; set; }

        /// <summary>
        /// ServerType numbers match SourceType for the same kinds; for example, NVR is 10 in both,
        /// and ApplicationServer is 1400, the value of SourceType.System.
        /// </summary>
        [HelpInfo("Server's type.")]
        [DataMember]
        public ServerType ServerType { get; set; }

        [HelpInfo("Indicates whether this server has a backup.")]
        [DataMember]
        public bool HasBackup { get; set; }

        /// <summary>
        /// An int, so it reads 0 when unset; BackupSummaryFile keeps its own ErrorCode for the
        /// whole run.
        /// </summary>
        [HelpInfo("Backup error code (if an error occured).")]
        [DataMember]
        public int ErrorCode { get; set; }
        
        [HelpInfo("Backup error message (if an error occured).")]
        [DataMember]
        public string ErrorMessage { get; set; }


        /// <summary>
        /// Compare with ServerName and ServerHost to spot a rename since the backup.
        /// </summary>
        [HelpInfo("Server's original name as it was at the time of the backup.")]
        [DataMember]
        public string OriginalServerName { get; set; }

        [HelpInfo("Server's original host as it was at the time of the backup.")]
        [DataMember]
        public string OriginalServerHost { get; set; }
    }
}
