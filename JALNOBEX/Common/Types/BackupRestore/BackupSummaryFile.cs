/*
 * Describes one backup run: its ID, time, name and description, the overall outcome and error, and
 * one ServerBackupInfo per server it covered. Only members marked DataMember enter the data
 * contract.
 */
namespace JALNOBEX.Common.Types.BackupRestore
{
    using Newtonsoft.Json;
    using System.Runtime.Serialization;
    using JALNOBEX.WebApi.Attributes;
    using JALNOBEX.WebApi.Converters;


    [JsonConverter(typeof(WebApiConverter))]
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/BackupSummaryFile")]
    public class BackupSummaryFile
    {
        /// <summary>
        /// Carries no DataMember attribute, so the DataContract serializer leaves Version out.
        /// </summary>
        public Version Version { get; set; }


        [HelpInfo("Backup ID.")]
        [DataMember]
        public string BackupId { get; set; }

        [HelpInfo("Backup time.")]
        [DataMember]
        public System.DateTime Time { get; set; }

        [HelpInfo("Backup name.")]
        [DataMember]
        public string Name { get; set; }
        
        [HelpInfo("Backup description.")]
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// SuccessMode is None, Partial when some actions failed, or All; ErrorCode and
        /// ErrorMessage give details.
        /// </summary>
        [HelpInfo("Backup status.")]
        [DataMember]
        public SuccessMode Success { get; set; }

        [HelpInfo("Backup error code (if an error occured).")]
        [DataMember]
        public int ErrorCode { get; set; }

        [HelpInfo("Backup error message (if an error occured).")]
        [DataMember]
        public string ErrorMessage { get; set; }

        [HelpInfo("A list of backuped servers (the Application Server and NVRs).")]
        [DataMember]
        public ServerBackupInfo[] Servers { get; set; }
    }
}
