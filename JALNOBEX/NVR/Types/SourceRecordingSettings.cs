/*
 * Recording settings for one source, serialized through data contract, JSON and XML. The XML form
 * carries MaxRetention as an ISO 8601 duration string through MaxRetentionIso, while MaxRetention
 * itself is excluded from XML. GetSampleObject builds a filled-in example from every known
 * RecordingSettings type.
 */
namespace JALNOBEX.NVR.Types
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Xml;
    using System.Xml.Serialization;

    using Newtonsoft.Json;

    using JALNOBEX.Common.Types;
    using JALNOBEX.WebApi.Converters;

    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class SourceRecordingSettings : IHaveSampleObject
    {
        [RequestIgnore]
        [DataMember]
        public Guid SourceId { get; set; }

        [DataMember]
        public bool Enabled { get; set; }

        [DataMember]
        public RecordingSettings RestTimeSettings { get; set; }

        [DataMember]
        public RecordingPlan[] Plans { get; set; }

        /// <summary>
        /// Hidden from XML; MaxRetentionIso stands in for it there.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public TimeSpan MaxRetention { get; set; }
        
        [DataMember]
        public bool IsTwentyFourSeven { get; set; }

        [RequestIgnore]
        [ResponseIgnore]
        [XmlElement("MaxRetentionIso")]
        public string MaxRetentionIso
        {
            // XmlConvert writes a duration form, so one day becomes "P1D".
            get => XmlConvert.ToString(this.MaxRetention);
            set
            {
                // Any parse failure, including null or text that is not a duration, is swallowed
                // and leaves MaxRetention at its previous value.
                try
                {
                    this.MaxRetention = XmlConvert.ToTimeSpan(value);
                }
                catch
                {
                    // ignored
                }
            }
        }

        public object GetSampleObject()
        {
            IEnumerable<Type> types = RecordingSettings.GetKnownTypes();
            
            List<RecordingSettings> instances = new List<RecordingSettings>();
            // The seed changes with the clock, so repeated calls give different filter values.
            Random rnd = new Random((int) DateTime.Now.Ticks);
            foreach (Type type in types)
            {
                RecordingSettings instance = Activator.CreateInstance(type) as RecordingSettings;
                // Random.Next excludes the upper bound, so the filter is 1 to 4.
                instance.KeyFrameFilter = rnd.Next(1, 5);
                instances.Add(instance);
            }
            List<RecordingPlan> recordingPlans = new List<RecordingPlan>();
            foreach (RecordingSettings instance in instances)
            {
                recordingPlans.Add(
                    new RecordingPlan()
                    {
                        EventRecordingConditions = new[]
                        {
                            new EventRecordingCondition()
                        },
                        Settings = instance
                    });
            }
            // RestTimeSettings reuses the first instance, so at least one known type is required;
            // the plan with that instance shares the same object.
            return new SourceRecordingSettings() {Plans = recordingPlans.ToArray(), RestTimeSettings = instances[0]};
        }
    }
}
