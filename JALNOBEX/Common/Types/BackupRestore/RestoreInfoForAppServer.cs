/*
 * RestoreInfo with one extra flag, RestoreLicenseFile, which stays a DataMember and so remains in
 * the contract although it is marked Obsolete.
 */
namespace JALNOBEX.Common.Types.BackupRestore
{
    using Newtonsoft.Json;
    using System;
    using System.Runtime.Serialization;
    using JALNOBEX.WebApi.Converters;


    [JsonConverter(typeof(WebApiConverter))]
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/RestoreInfoForAppServer")]
    public class RestoreInfoForAppServer : RestoreInfo
    {
        [DataMember]
        [Obsolete("There is no need for this parameter.")]
        public bool RestoreLicenseFile { get; set; }
    }
}
