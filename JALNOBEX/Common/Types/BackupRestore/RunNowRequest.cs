/*
 * Name and description supplied with a backup request, the same two fields that BackupSummaryFile
 * reports for a run.
 */
namespace JALNOBEX.Common.Types.BackupRestore
{
    using Newtonsoft.Json;
    using System.Runtime.Serialization;
    using JALNOBEX.WebApi.Attributes;
    using JALNOBEX.WebApi.Converters;


    [JsonConverter(typeof(WebApiConverter))]
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/RunNowRequest")]
    public class RunNowRequest
    {
        [HelpInfo("Backup name.")]
        [DataMember]
        public string Name { get; set; }
        
        [HelpInfo("Backup description.")]
        [DataMember]
        public string Description { get; set; }
    }
}
