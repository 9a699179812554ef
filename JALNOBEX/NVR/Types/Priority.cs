using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Newtonsoft.Json;

// ReSharper disable once CheckNamespace

namespace JALNOBEX.NVR.Types
{
    using WebApi.Converters;

    /// <summary>
    /// Priority of a PTZ command.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class Priority
    {
        /// <summary>
        /// Lowest allowed priority level.
        /// </summary>
        public const int MinPriority = 0;
        /// <summary>
        /// Highest allowed priority level.
        /// </summary>
        public const int MaxPriority = 1000;

        /// <summary>
        /// Starts at zero, which equals MinPriority, so a new object already holds a valid level.
        /// </summary>
        private int priorityLevel;

        /// <summary>
        /// Priority level (<see cref="MinPriority"/>-<see cref="MaxPriority"/>).
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public int PriorityLevel
        {
            get
            {
                return priorityLevel;
            }
            set
            {
                // Both ends are inclusive: 0 and 1000 are accepted, -1 and 1001 throw.
                if (value > MaxPriority || value < MinPriority)
                {
                    // The value is not stored when it throws, so the previous level stays in
                    // place.
                    throw new ArgumentOutOfRangeException(nameof(PriorityLevel),
                        string.Format("{0}:{1} is not in range ({2}-{3})", nameof(PriorityLevel), value, MinPriority, MaxPriority));
                }
                priorityLevel = value;
            }
        }

        /// <summary>
        /// Name of the requesting user.
        /// </summary>
        [DataMember]
        public string UserName { get; set; }
    }
}
