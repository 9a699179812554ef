using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JALNOBEX.NVR.Types
{
    using WebApi.Converters;

    /// <summary>The PTZContinuousMove command starts Pan, Tilt or Zoom movements. The movement does stop when the 
    ///   timeout expires or immediately when a PTZStop command has been received.
    ///   It is possible to overwrite the current pan-tilt and zoom speed by issuing a PTZSpeed command.
    ///  For continuous PanTilt movements, the vector is normalized and interpreted as absolute direction values. Only direction information matters. The speed values defines the relationship between the speeds of the two axes.
    ///  For continuous Zoom movements, the vector is one-dimensional and the speed is used as an absolute value.
    ///  Omitting the pan-tilt speed vector (Velocity/PanTilt) causes an move using the pan-tilt speed v. Omitting the zoom speed vector causes an move using the zoom speed. </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class PtzContinuesCommand : PtzBaseCommand
    {
    }
}
