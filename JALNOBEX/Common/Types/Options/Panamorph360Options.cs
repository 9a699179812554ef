/*
 * 360-degree lens options: four nested enums list lens codes, mountings, display modes and
 * layouts, and four read-only DataMember properties publish each enum's member names as strings.
 * These properties store nothing; every read rebuilds the list from its enum, so adding an enum
 * member adds it to the published list.
 */
namespace JALNOBEX.Common.Types.Options
{
    using Newtonsoft.Json;
    using System.Runtime.Serialization;
    using JALNOBEX.WebApi.Converters;


    [JsonConverter(typeof(WebApiConverter))]
    public class Panamorph360Options : Camera360OptionsBase
    {
        public enum LensRPL
        {
            Undefined,
            A0IFV,
            A0NKV,
            A1UST,
            A8TRT,
            B0QQV,
            B4QQV,
            B5SST,
            B6SST,
            B72YV,
            B8QQT
        }

        public enum Mounting
        {
            Undefined,
            Wall,
            Ceiling,
            Ground
        }

        public enum DisplayMode
        {
            Undefined,
            PTZ,
            Quad,
            Perimiter
        }

        public enum LayoutType
        {
            Single,
            Quad,
            H180,
            H180x2,
            V180x2
        }


        [DataMember]
        public string[] LensRPLOptions
        {
            get
            {
                // Enum.GetNames orders names by value, which here follows declaration order, so
                // Undefined comes first and B8QQT last.
                return System.Enum.GetNames(typeof(LensRPL));
            }
        }

        [DataMember]
        public string[] MountingOptions
        {
            get
            {
                return System.Enum.GetNames(typeof(Mounting));
            }
        }

        [DataMember]
        public string[] DisplayModeOptions
        {
            get
            {
                return System.Enum.GetNames(typeof(DisplayMode));
            }
        }

        [DataMember]
        public string[] LayoutTypeOptions
        {
            get
            {
                // LayoutType has no Undefined, so this list starts at Single: Single, Quad, H180,
                // H180x2, V180x2.
                return System.Enum.GetNames(typeof(LayoutType));
            }
        }
    }
}
