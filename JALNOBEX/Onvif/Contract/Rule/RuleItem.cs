/*
 * Carries one rule for data contract transfer: an identity, name, enabled flag, condition, two
 * action lists and a suspension interval that is kept at one or more.
 */
namespace JALNOBEX.Onvif.Contract.Rule
{
    using System;
    using JALNOBEX.Rules.Conditions;
    using System.Runtime.Serialization;
    using System.ServiceModel;
    using System.Xml.Serialization;
    using JALNOBEX.Rules;

    [XmlType(
    Namespace = "http://www.vendor.example/ver1/RuleItem/wsdl")]
    [DataContract]
    public class RuleItem
    {
        [DataMember]
        public Guid Id { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public bool Enabled { get; set; }
        /// <summary>
        /// Excluded from the data contract, so it is not sent and reads false after
        /// deserialization.
        /// </summary>
        [IgnoreDataMember]
        public bool Internal { get; set; }

        [DataMember]
        public Condition Condition { get; set; }

        [DataMember]
        public RuleAction[] OnActions { get; set; }

        [DataMember]
        public RuleAction[] OffActions { get; set; }

        private int suspensionInterval;
        [DataMember]
        public int SuspensionInterval
        {
            get { return suspensionInterval; }
            set
            {
                // Values below 1 are raised to 1, so 0 or -5 store 1 while 30 stays 30. A new
                // instance still reads 0 until the setter runs.
                if (value < 1)
                    suspensionInterval = 1;
                else
                    suspensionInterval = value;
            }
        }
    }
}
