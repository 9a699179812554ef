/*
 * Describes one file by relative path, byte length and last-modified time, for exchange through
 * data contracts and JSON; the name matches System.IO.FileInfo, so code importing System.IO must
 * qualify it.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Attributes;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/FileInfo")]
    [JsonConverter(typeof(WebApiConverter))]
    public class FileInfo
    {
        [DataMember]
        [HelpInfo("The time the file was last modified.")]
        public DateTime LastModifiedTime { get; set; }

        /// <summary>
        /// A long, so lengths past the Int32 range still fit.
        /// </summary>
        [DataMember]
        [HelpInfo("The length of the file (in bytes).")]
        public long Length { get; set; }

        [DataMember]
        [HelpInfo("The relative path of the file.")]
        public string RelativePath { get; set; }
    }
}
