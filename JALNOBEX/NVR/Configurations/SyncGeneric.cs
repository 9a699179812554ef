/*
 * Brings each stored profile of a generic device in line with what the device reports when stream
 * data is requested for it. For a profile with a video encoder, the bitrate and encoding returned
 * by GetStreamData replace the stored values. For an audio-only profile, bitrate, encoding and
 * sample rate are replaced. Changed encoders are written back through the device's video or
 * audio-in configuration, and a device-change notification is published. A failure on one profile
 * is logged and makes the result false, but the remaining profiles are still processed. All work
 * is synchronous, and the returned task is already completed.
 */
using System;
using System.Threading.Tasks;
using JALNOBEX.Log;
using JALNOBEX.NVR.Configurations;

using JALNOBEX.Gateway.NVR;
using JALNOBEX.Common.Types;
using JALNOBEX.Common;
using JALNOBEX.NVR.Common;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Types;
using System.Linq;

namespace JALNOBEX.NVR.Configurations
{
    class SyncGeneric : BaseSync
    {

        public SyncGeneric(BaseDevice device) : base(device)
        {
        }

        protected override Task<bool> SyncInternal()
        {
            // A null profile list skips the loop and gives true.
            var profiles = device.ProfileConfig.GetAsProfiles();
            bool sucsses = true;
            if (profiles != null)
            {
                foreach (var profile in profiles)
                {
                    try
                    {
                        // Every profile is requested with MediaType.InVideo and its UDP URI; a
                        // missing udpUri passes null. If the result is null, the member access
                        // below throws and ends in the catch block.
                        var controlSessionInfo = GenericDeviceData.GetStreamData(new User() {Name = device.connectionData.Username,  Password  = device.connectionData.Password}, 
                            profile.Id.ToString(), profile.Uris.udpUri?.ToString(), MediaType.InVideo, device.ProviderId);

                        // Video takes precedence. A profile with both encoders has only its video
                        // settings synced.
                        if (profile.VideoEncoderConfiguration != null)
                        {
                            // Throwing here sends the profile to the catch block, which sets the
                            // overall result to false.
                            if (controlSessionInfo.videoMediaInfo == null)
                                throw new Exception("Device didn't return VideoMediaInfo");

                            bool vencoderChanged = false;
                            // The device value wins. For example, a stored 2048 against a reported
                            // 4096 is logged and replaced by 4096.
                            if (profile.VideoEncoderConfiguration.Bitrate != controlSessionInfo.videoMediaInfo.bitRate)
                            {
                                log.Write(LogLevel.INFORMATION, string.Format("GenericDevie - SyncDevice, host:{0}  videoEncoding Id{1}", device.connectionData.EndPoint, profile.VideoEncoderConfiguration.Id) +
                                    string.Format("Bitrate in DB:{0} is diffrent from bitrate in device:{1}",
                                    profile.VideoEncoderConfiguration.Bitrate, controlSessionInfo.videoMediaInfo.bitRate));
                                profile.VideoEncoderConfiguration.Bitrate = controlSessionInfo.videoMediaInfo.bitRate;
                                vencoderChanged = true;
                            }

                            // The encodings are compared as integers, and the device value is cast
                            // back to VideoEncodingType when stored.
                            if ((int)profile.VideoEncoderConfiguration.VideoEncoding != controlSessionInfo.videoMediaInfo.encoding)
                            {
                                log.Write(LogLevel.INFORMATION, string.Format("GenericDevie - SyncDevice, host:{0}  videoEncoding Id{1}", device.connectionData.EndPoint, profile.VideoEncoderConfiguration.Id) +
                                     string.Format("VideoEncoding in DB:{0} is diffrent from encoding in device:{1}",
                                     profile.VideoEncoderConfiguration.VideoEncoding, (VideoEncodingType)controlSessionInfo.videoMediaInfo.encoding));
                                profile.VideoEncoderConfiguration.VideoEncoding = (VideoEncodingType)controlSessionInfo.videoMediaInfo.encoding;
                                vencoderChanged = true;
                            }

                            // One write and one notification are made per profile, however many
                            // fields changed.
                            if (vencoderChanged)
                            {
                                device.VideoConfig.SetVideoEncoderConfiguration(profile.VideoEncoderConfiguration.Id, profile.VideoEncoderConfiguration);
                                TenantInstance<NotificationPublisher>.Instance.NotifyDeviceChange(device.DeviceId);
                            }

                        }
                        else if (profile.AudioEncoderConfiguration != null)
                        {
                            if (controlSessionInfo.audioMediaInfo == null)
                                throw new Exception("Device didn't return AudioMediaInfo");

                            bool audioencoderChanged = false;
                            if (profile.AudioEncoderConfiguration.BitRate != controlSessionInfo.audioMediaInfo.bitRate)
                            {
                                log.Write(LogLevel.INFORMATION, string.Format("GenericDevie - SyncDevice, host:{0}  audioEncoding Id{1}", device.connectionData.EndPoint, profile.AudioEncoderConfiguration.Id) +
                                    string.Format("Bitrate in DB:{0} is diffrent from bitrate in device:{1}",
                                   profile.AudioEncoderConfiguration.BitRate, controlSessionInfo.audioMediaInfo.bitRate));
                                profile.AudioEncoderConfiguration.BitRate = controlSessionInfo.audioMediaInfo.bitRate;
                                audioencoderChanged = true;
                            }

                            if ((int)profile.AudioEncoderConfiguration.AudioEncoding != controlSessionInfo.audioMediaInfo.encoding)
                            {
                                log.Write(LogLevel.INFORMATION, string.Format("GenericDevie - SyncDevice, host:{0}  audioEncoding Id{1}", device.connectionData.EndPoint, profile.AudioEncoderConfiguration.Id) +
                                     string.Format("audioEncoding in DB:{0} is diffrent from encoding in device:{1}",
                                     profile.AudioEncoderConfiguration.AudioEncoding, (VideoEncodingType)controlSessionInfo.audioMediaInfo.encoding));
                                // The device's integer encoding is stored as AudioEncodingType.
                                profile.AudioEncoderConfiguration.AudioEncoding = (AudioEncodingType)controlSessionInfo.audioMediaInfo.encoding;
                                audioencoderChanged = true;
                            }

                            if (profile.AudioEncoderConfiguration.SampleRate != controlSessionInfo.audioMediaInfo.sampleRate)
                            {
                                log.Write(LogLevel.INFORMATION, string.Format("GenericDevie - SyncDevice, host:{0}  audioEncoding Id{1}", device.connectionData.EndPoint, profile.AudioEncoderConfiguration.Id) +
                                     string.Format("SampleRate in DB:{0} is diffrent from SampleRate in device:{1}",
                                     profile.AudioEncoderConfiguration.SampleRate, controlSessionInfo.audioMediaInfo.sampleRate));
                                profile.AudioEncoderConfiguration.SampleRate = controlSessionInfo.audioMediaInfo.sampleRate;
                                audioencoderChanged = true;
                            }

                            if (audioencoderChanged)
                            {
                                // Audio encoder changes are written through AudioInConfig.
                                device.AudioInConfig.SetAudioEncoderConfiguration(profile.AudioEncoderConfiguration.Id, profile.AudioEncoderConfiguration);
                                TenantInstance<NotificationPublisher>.Instance.NotifyDeviceChange(device.DeviceId);
                            }
                        }
                        else
                        {
                            // A profile with neither encoder is logged but does not count as a
                            // failure.
                            log.Write(LogLevel.INFORMATION, string.Format("GenericDevie - SyncDevice, Error profileId {0} dont have audio or video", profile.Id));
                        }


                    }
                    catch(Exception ex)
                    {
                        // Any exception, including a missing media-info block or a null stream
                        // result, marks the whole sync as failed, and the loop continues with the
                        // next profile.
                        log.Write(LogLevel.INFORMATION, string.Format("GenericDevie - SyncDevice, Error host {0} profileId {1} ex:{2}", device.connectionData.EndPoint, profile.Id, ex.Message));
                        sucsses = false;
                    }
                }
            }

            return Task.FromResult(sucsses);
        }
    }
}
