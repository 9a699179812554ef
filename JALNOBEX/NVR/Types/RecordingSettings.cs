/*
 * Abstract base for recording settings that turns a plan's settings into a Recording. GetRecording
 * fills in the common fields, and subclasses that override it call the base first and then set
 * their own fields. Each subclass supplies its mode and its validation rule. GetKnownTypes, named
 * in the KnownType attribute, lists the concrete subclasses so DataContract serialization can
 * handle them through this base type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.Types
{
    using WebApi.Converters;
    /// <summary>
    /// Base object of all settings types.
    /// </summary>
    [DataContract]
    [KnownType("GetKnownTypes")]
    [JsonConverter(typeof(WebApiConverter))]
    public abstract class RecordingSettings
    {
        /// <summary>
        /// Recording profile.
        /// </summary>
        [DataMember]
        public Guid ProfileId { get; set; }
        /// <summary>
        /// Recording key frame filter.
        /// Applies to record (if mode is not none) and rtsp stream
        /// </summary>
        [DataMember]
        public int? KeyFrameFilter { get; set; }
        /// <summary>
        /// Any new concrete subclass must be added here, or DataContract serialization cannot
        /// resolve it through a RecordingSettings member.
        /// </summary>
        private static readonly Type[] types =
            new Type[] { typeof(ContinuesRecordingSettings), typeof(EventRecordingSettings), typeof(BoostRecordingSettings) };

        public static IEnumerable<Type> GetKnownTypes()
        {
            return types ?? GetTypes();
        }

        private static IEnumerable<Type> GetTypes()
        {
            return types;
        }

        public abstract RecordingMode GetRecordingMode();
        public virtual Recording GetRecording(TimeSpan maxRetention)
        {
            // Mode comes from the virtual GetRecordingMode call, so the subclass's mode is set
            // even though the base builds the object.
            return new Recording
            {
                ProfileId = ProfileId,
                KeyFrameFilter = KeyFrameFilter,
                MaxRetention = maxRetention,
                Mode = GetRecordingMode()
            };
        }
        /// <summary>
        /// Each subclass decides whether its settings are consistent.
        /// </summary>
        public abstract bool Validate();
    }
}
