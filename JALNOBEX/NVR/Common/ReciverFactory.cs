/*
 * Builds a media Receiver for one profile stream. It looks up the profile's audio or video source
 * in the database to get its protocol type, takes the incoming sampler StatisticsManager keeps for
 * that source and media type, and passes both to DBProfile.CreateReceiver along with the encoder's
 * multicast port and address, the user, the profile id and URIs, and the stream port range.
 */
using JALNOBEX.Common.Types;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Types;
using JALNOBEX.NVR.Types.Statistics;
using System;
using Profile = JALNOBEX.NVR.Types.Profile;

namespace JALNOBEX.NVR.Common
{
    public static class ReciverFactory
    {
        public static Receiver CreateReceiver(Profile profile, MediaType mediaType, User user, Range<int> streamPortRange)
        {
            // Only AUDIO takes this branch; every other media type is handled as video. The
            // profile's audio source and audio encoder configurations are read without a null
            // check, so both must be present.
            if (mediaType == MediaType.AUDIO)
            {
                var audioSourceController = new DBAudioSource();
                var audioSource = audioSourceController.GetAudioSource(profile.AudioSourceConfiguration.SourceId);
                var audioSampler = StatisticsManager.GetIncomingBRSampler(profile.AudioSourceConfiguration.SourceId, mediaType);
                return DBProfile.CreateReceiver(
                    mediaType,
                    audioSource.ProtocolType,
                    profile.AudioEncoderConfiguration.MulticastPort,
                    profile.AudioEncoderConfiguration.MulticastAddress,
                    user,
                    profile.Id.ToString(),
                    profile.Uris,
                    streamPortRange,
                    audioSampler);
            }
            // Video path: the protocol type comes from the stored video source, and the multicast
            // port and address come from the video encoder configuration. A new DBVideoSource
            // controller is created on each call.
            var videoSourceController = new DBVideoSource();
            var videoSource = videoSourceController.GetVideoSource(profile.VideoSourceConfiguration.SourceId);
            var videoSampler = StatisticsManager.GetIncomingBRSampler(profile.VideoSourceConfiguration.SourceId, mediaType);
            return DBProfile.CreateReceiver(
                mediaType,
                videoSource.ProtocolType,
                profile.VideoEncoderConfiguration.MulticastPort,
                profile.VideoEncoderConfiguration.MulticastAddress,
                user,
                profile.Id.ToString(),
                profile.Uris,
                streamPortRange,
                videoSampler);
        }
    }
}
