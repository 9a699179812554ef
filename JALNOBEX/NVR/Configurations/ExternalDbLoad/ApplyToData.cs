/*
 * Plain data holders: a base carries profiles, schedules, recording settings and a protocol. A
 * video variant adds imaging settings plus video encoder and source configurations. An audio
 * variant adds audio encoder and source configurations. None holds logic.
 */
using System.Collections.Generic;
using JALNOBEX.Common.Net;
using JALNOBEX.Common.Types;
using JALNOBEX.NVR.Types;
using JALNOBEX.Scheduling;

namespace JALNOBEX.NVR.Configurations.ExternalDbLoad
{
    public abstract class ApplyToDataBase
    {
        public Profile[] Profiles { get; set; }
        public IEnumerable<Schedule> Schedules { get; set; }
        public SourceRecordingSettings Recording { get; set; }
        public CommunicationProtocol Protocol { get; set; }
    }

    public class ApplyToVideoData : ApplyToDataBase
    {
        public ImagingSettings ImagingSettings { get; set; }
        public VideoEncoderConfiguration[] VideoEncoderConfigurations { get; set; }
        public JALNOBEX.Common.Types.VideoSourceConfiguration[] VideoSourceConfigurations { get; set; }
    }

    public class ApplyToAudioData : ApplyToDataBase
    {
        public AudioEncoderConfiguration[] AudioEncoderConfigurations { get; set; }
        public AudioSourceConfiguration[] AudioSourceConfiguration { get; set; }
    }
}
