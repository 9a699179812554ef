/*
 * Web-facing preset tour: name, token, optional shortcut number, auto-start flag, optional
 * recurring time and the list of tour spots.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JALNOBEX.NVR.Types
{
    using WebApi.Converters;
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class WebPresetTour
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Token { get; set; }

        /// <summary>
        /// Nullable, so it can be left unset.
        /// </summary>
        [DataMember]
        public int? ShortcutNumber { get; set; }

        [DataMember]
        public bool AutoStart { get; set; }

        /// <summary>
        /// A single nullable int here, where the tour options describe the recurring time as an
        /// IntRange.
        /// </summary>
        [DataMember]
        public int? RecurringTime { get; set; }
        
        [DataMember]
        public List<WebTourSpot> Presets { get; set; }
    }
}
