/*
 * Adds a video profile to a device through the shared ProfileAdder flow, using one given encoder
 * configuration and a generated profile name. CreateVideoProfile first loads the source and PTZ
 * configurations, device profiles, encoder and encoder options into inherited state. It then
 * computes a free JALNOBEX_Video name from the database profiles of the first video source.
 * Finally it calls CreateMultiHeadProfile once per source, or CreateProfile once for the first
 * source. The overrides below hand back or attach that same stored encoder and name, so they
 * depend on CreateVideoProfile having set them first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common.Types.Options;
using JALNOBEX.Gateway.NVR.Handlers;

namespace JALNOBEX.NVR.Configurations.Config
{
    class VideoProfileAdder : ProfileAdder
    {
        /// <summary>
        /// Set once per CreateVideoProfile call and returned for every encoding type, so all
        /// profiles created in one call share this name.
        /// </summary>
        private string _profileName;
        public VideoProfileAdder(DeviceHandler deviceHandler, bool isIQeyeDevice)
            :base(deviceHandler, isIQeyeDevice)
        {
        }

        protected override string GetProfileName(JALNOBEX.NVR.Types.ASEncodingType encodingType)
        {
            return _profileName;
        }

        private string GenerateNewName(JALNOBEX.NVR.Types.Profile[] profiles, Guid videoSourceId)
        {
            // Numbering starts at 3 and takes the lowest free number, so with JALNOBEX_Video3 and
            // JALNOBEX_Video5 present the result is JALNOBEX_Video4; with none present it is
            // JALNOBEX_Video3.
            var i = 3;
            var isExistsProfileName = true;
            // Only names on this same video source count, so another source's JALNOBEX_Video3 does
            // not block the number.
            var videoProfs =
                profiles.Where(p => p.VideoSourceConfiguration != null && p.VideoSourceConfiguration.SourceId == videoSourceId && p.Name.StartsWith("JALNOBEX_Video")).ToArray();

            while (isExistsProfileName)
            {
                // Names are compared exactly, so a profile such as JALNOBEX_Video3a does not
                // occupy number 3.
                isExistsProfileName = videoProfs.Any(p => p.Name == string.Format("JALNOBEX_Video{0}", i));
                if (isExistsProfileName)
                    i++;
            }
            return string.Format("JALNOBEX_Video{0}", i);
        }

        public async Task CreateVideoProfile(JALNOBEX.NVR.Types.Profile[] devProfiles,
            JALNOBEX.NVR.Types.VideoSource[] videoSources, Guid providerId, 
            JALNOBEX.Common.Types.VideoSourceConfiguration[] sourceConfigurations,
            JALNOBEX.NVR.Types.PTZConfiguration[] ptzConf, JALNOBEX.NVR.Types.Profile[] dbProfiles,
            JALNOBEX.NVR.Types.VideoEncoderConfiguration encoder,
            JALNOBEX.NVR.Types.VideoEncoderConfiguration[] notInUseEncoders,
            Dictionary<string,VideoEncoderConfigurationOptions> vidOptions,
            bool isMultiHead)
        {
            this.videoSourceConfigurations = sourceConfigurations;
            this.ptzConfiguration = ptzConf;
            InitProfiles(devProfiles);
            videoEncoder = encoder;
            videoEncoderConfigurations = notInUseEncoders;
            videoEncoderOptions = vidOptions;
            // The name is derived from the first source only, even when several heads are
            // processed, and an empty videoSources array makes this index throw.
            _profileName = GenerateNewName(dbProfiles, videoSources[0].Id);
            if (isMultiHead)
            {
                foreach (var video in videoSources)
                {
                    // A failure for one source is only logged as a warning; the loop goes on to
                    // the next source and nothing is thrown or returned.
                    if (!await CreateMultiHeadProfile(video,JALNOBEX.NVR.Types.ASEncodingType.JALNOBEX_Video1))
                    {
                        this.log.Warn(string.Format("MultiHeadProfileAdder - Start, Error cannot create, find or modify profile for source token:{0} source type:{1} host:{2}",
                            video.Token, JALNOBEX.NVR.Types.ASEncodingType.JALNOBEX_Video1, this.deviceHandler.ConnectionData.EndPoint));
                    }
                }
            }
            else
            {
                // The single-head path uses only the first source with the Video2 encoding type,
                // and a failure is logged as an error rather than thrown.
                if (!await CreateProfile(videoSources[0].Token, JALNOBEX.Common.SourceType.VideoSource, JALNOBEX.NVR.Types.ASEncodingType.JALNOBEX_Video2))
                {
                    log.Write(Log.LogLevel.Error, string.Format("ProfileAdder - CreateSourceProfiles, Error cannot create, find or modify profile for source token:{0} source type:{1} host:{2}",
                        videoSources[0].Token, JALNOBEX.NVR.Types.ASEncodingType.JALNOBEX_Video2, deviceHandler.ConnectionData.EndPoint));
                }
            }
        }


        /// <summary>
        /// The encoding type is ignored, so every head receives the same encoder object.
        /// </summary>
        protected override JALNOBEX.NVR.Types.VideoEncoderConfiguration GetMultiHeadEncoder(JALNOBEX.NVR.Types.ASEncodingType encodingType)
        {
            return videoEncoder;
        }

        protected override async Task SetProfileEncoderConfig(JALNOBEX.NVR.Types.Profile prof, JALNOBEX.NVR.Types.ASEncodingType encodingType)
        {
            prof.VideoEncoderConfiguration = videoEncoder;
            // The shared encoder object is renamed to the profile's name before it is sent to the
            // device, so a later profile in the same call overwrites this name.
            videoEncoder.Name = prof.Name;

            try
            {
                // The encoder is updated on the device before it is attached to the profile; a
                // failure of either call is logged at verbose level and rethrown to the caller.
                await deviceHandler.DeviceProvider.SetVideoEncoderConfiguration(videoEncoder);
                await deviceHandler.DeviceProvider.AddVideoEncoderConfiguration(prof.Token, videoEncoder.Token);
            }
            catch (Exception ex)
            {
                this.log.Verbose(string.Format("ProfileAdder - SetVideoEncoderConfiguration, Error setting video encoder configuration config token:{0} host:{1}\n\rex:{2}",
                            videoEncoder.Token, this.deviceHandler.ConnectionData.EndPoint, ex.Message));
                throw;
            }
        }
        protected override async Task<JALNOBEX.NVR.Types.ASEncodingType> SetIQeyeProfileEncoderAndSourceConfiguration(
            string sourceToken, JALNOBEX.NVR.Configurations.Config.ProfileWrraper selectedProf,
            JALNOBEX.NVR.Types.ASEncodingType encodingType)
        {
            selectedProf.profile.VideoEncoderConfiguration = videoEncoder;
            await deviceHandler.DeviceProvider.AddVideoEncoderConfiguration(selectedProf.profile.Token, videoEncoder.Token);

            // The passed-in encodingType is replaced: a token such as "Main_HIGH" lowercases to
            // contain "high" and maps to Video1, while "sub_1" maps to Video2.
            encodingType = videoEncoder.Token.ToLower().Contains("high") ?
                JALNOBEX.NVR.Types.ASEncodingType.JALNOBEX_Video1 : JALNOBEX.NVR.Types.ASEncodingType.JALNOBEX_Video2;
            return encodingType;
        }
    }
}
