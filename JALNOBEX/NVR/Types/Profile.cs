/*
 * A media profile that groups a device's streaming URIs with its video, audio, PTZ and audio
 * output configurations, plus three flags and optional stream ids. It can be built empty and
 * filled through its setters, or copied from another profile. The copy constructor assigns each
 * value straight from the source, so reference-typed members in the copy point to the same objects
 * as the source.
 */
using System;
using JALNOBEX.Common;
using JALNOBEX.Common.Types;
using VideoSourceConfiguration = JALNOBEX.Common.Types.VideoSourceConfiguration;

// ReSharper disable once CheckNamespace
namespace JALNOBEX.NVR.Types
{
    /// <summary>
    /// NVC profile.
    /// </summary>
    public class Profile : ICommonType
    {
        /// <summary>
        /// Leaves every property at its default: Guid.Empty ids, null references, false flags and
        /// null stream ids.
        /// </summary>
        public Profile(){}
        /// <summary>
        /// Copies property values from prof. A null prof throws NullReferenceException when the
        /// first property is read.
        /// </summary>
        public Profile(Profile prof)
        {
            Id = prof.Id;
            Name = prof.Name;
            Uris = prof.Uris;
            AlternateUris = prof.AlternateUris;
            DeviceId = prof.DeviceId;
            VideoSourceConfiguration = prof.VideoSourceConfiguration;
            AudioSourceConfiguration = prof.AudioSourceConfiguration;
            VideoEncoderConfiguration = prof.VideoEncoderConfiguration;
            AudioEncoderConfiguration = prof.AudioEncoderConfiguration;
            AudioDecoderConfiguration = prof.AudioDecoderConfiguration;
            // PTZConfiguration is a class, so the copy and prof share the same instance, and edits
            // made through either one show in both.
            PTZConfiguration = prof.PTZConfiguration;
            AudioOutputConfiguration = prof.AudioOutputConfiguration;
            Fixed = prof.Fixed;
            AsProfile = prof.AsProfile;
            MixProfile = prof.MixProfile;
            AudioStreamId = prof.AudioStreamId;
            VideoStreamId = prof.VideoStreamId;
        }
        /// <summary>
        /// Profile id (<see cref="Guid"/>).
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        /// Profile name.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Profile token.
        /// </summary>
        public string Token { get; set; }
        /// <summary>
        /// media uri.
        /// </summary>
        public StreamingUris Uris { get; set; }
        /// <summary>
        /// alt media uri.
        /// </summary>
        public StreamingUris AlternateUris { get; set; }
        /// <summary>
        /// Device id (<see cref="Guid"/>).
        /// </summary>
        public Guid DeviceId { get; set; }
        public VideoSourceConfiguration VideoSourceConfiguration { get; set; }
        public AudioSourceConfiguration AudioSourceConfiguration { get; set; }
        public VideoEncoderConfiguration VideoEncoderConfiguration { get; set; }
        public AudioEncoderConfiguration AudioEncoderConfiguration { get; set; }
        public AudioDecoderConfiguration AudioDecoderConfiguration { get; set; }
        public PTZConfiguration PTZConfiguration { get; set; }
        public AudioOutputConfiguration AudioOutputConfiguration { get; set; }
        /// <summary>
        /// These flags default to false and the copy constructor copies them as they are.
        /// </summary>
        public bool Fixed { get; set; }
        public bool AsProfile { get; set; }
        public bool MixProfile { get; set; }
        /// <summary>
        /// Nullable ids; null means no audio or video stream id has been set.
        /// </summary>
        public Guid? AudioStreamId { get; set; }
        public Guid? VideoStreamId { get; set; }
    }
}
