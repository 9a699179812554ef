/*
 * Models a video analytics configuration: a token, analytics modules with a cell layout, and
 * motion rules, each rule carrying a name, a type and its sensitivity, threshold, dwell and region
 * bounds.
 */
using System.Runtime.Serialization;

namespace JALNOBEX.NVR.Types
{
    [DataContract]
    public class VideoAnalyticsConfiguration
    {
        public string Token { get; set; }
        /// <summary>
        /// AnalyticsModules and MoutionRules are public fields rather than properties and start as
        /// null.
        /// </summary>
        public AnalyticsModule[] AnalyticsModules;
        public MotionRule[] MoutionRules;
    }

    [DataContract]
    public struct MotionRule
    {
        [DataMember]
        public string Name { get; set; }
        /// <seealso href="http://www.onvif.org/onvif/ver20/analytics/wsdl/analytics.wsdl#MotionRegions">
        /// </seealso>
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public MotionRuleProperties Properties { get; set; }
    }

    [DataContract]
    public struct MotionRuleProperties
    {
        [DataMember]
        public int Sensitivity { get; set; }
        [DataMember]
        public int Threshold { get; set; }
        [DataMember]
        public int Dwell { get; set; }
        /// <summary>
        /// Left, Right, Bottom and Top are plain ints with no ordering check between them.
        /// </summary>
        [DataMember]
        public int Left { get; set; }
        [DataMember]
        public int Right { get; set; }
        [DataMember]
        public int Bottom { get; set; }
        [DataMember]
        public int Top { get; set; }
    }

    [DataContract]
    public struct AnalyticsModule
    {
        /// <summary>
        /// CellLayout has a private setter, so outside code can fill it only through
        /// deserialization.
        /// </summary>
        [DataMember]
        public CellLayout CellLayout { get; private set; }
    }
}
