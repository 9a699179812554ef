using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JALNOBEX.NVR.Types
{
    using WebApi.Converters;

    /// <summary>Command to move the focus lens in an ‘endless’ manner using the upcoming PTZStart command.</summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class FocusContinuesCommand : FocusBaseCommand
    {
    }
}
