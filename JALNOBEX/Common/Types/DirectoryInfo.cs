/*
 * Name and full path of a directory, shaped for Web API transfer through WebApiConverter.
 */
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    [JsonConverter(typeof(WebApiConverter))]
    public class DirectoryInfo
    {
        public string Name { get; set; }

        public string FullPath { get; set; }
    }
}
