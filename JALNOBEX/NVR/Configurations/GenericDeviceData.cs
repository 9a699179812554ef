/*
 * Turns a camera's raw stream URIs into media profiles for a device without native descriptions,
 * with the source, encoder and option objects each profile points to. BuildDeviceData sets up the
 * device info, then runs the video and audio setup. Each setup fills the sources first, then the
 * profiles, then the options. The profile step reads the sources, and the options step reads the
 * encoder array that the profile step stored. For each stream, the encoder settings come from
 * GetStreamData, which opens a short gateway session on that URI to read its bit rate and
 * encoding. It always removes that session afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.Errors;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Types.Options;
using JALNOBEX.Common.Utilities;
using JALNOBEX.Gateway.NVR;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.NVR.Common;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Types;
using JALNOBEX.NVR.Types.Statistics;
using JALNOBEX.WCF.Common;

namespace JALNOBEX.NVR.Configurations
{
    using EndPoint = JALNOBEX.Common.Types.EndPoint;
    using Profile = JALNOBEX.NVR.Types.Profile;
    using VideoSourceConfiguration = JALNOBEX.Common.Types.VideoSourceConfiguration;
    using VideoEncoderConfiguration = JALNOBEX.NVR.Types.VideoEncoderConfiguration;
    using AudioSourceConfiguration = JALNOBEX.NVR.Types.AudioSourceConfiguration;
    using AudioEncoderConfiguration = JALNOBEX.NVR.Types.AudioEncoderConfiguration;
    using VideoSource = JALNOBEX.NVR.Types.VideoSource;
    using AudioSource = JALNOBEX.NVR.Types.AudioSource;

    // this class Keeps generic device IDevice in ONVIF format
    public class GenericDeviceData : Config.BaseDeviceData
    {
        /// <summary>
        /// Passed to InitDeviceInfo and to every GetStreamData call, so it selects how the gateway
        /// opens probe sessions.
        /// </summary>
        private readonly Guid providerStrategyId;
        /// <summary>
        /// Not readonly because BuildDeviceData overwrites it; the encoder builders pass this value
        /// to GetStreamData.
        /// </summary>
        private User user;
        private readonly string vendor;
        private readonly string model;

        // RTSP parameters for 2-nd stream
        private const int Second_Stream = 2;

        // default height
        private const int Height = 1500;

        // default width
        private const int Width = 1400;

        // default frames per second
        private const int Fps = 30;

        /// <summary>
        /// Takes endpoint, user, provider id, vendor and model from an existing DeviceInfo and
        /// keeps the object itself as DevInfo.
        /// </summary>
        public GenericDeviceData(DeviceInfo devInfo)
            : base(devInfo.DnsEndPoint)
        {
            user = devInfo.User;
            DevInfo = devInfo;
            providerStrategyId = devInfo.ProviderId.Value;
            vendor = devInfo.VendorName;
            model = devInfo.ModelName;
        }

        /// <summary>
        /// Leaves user and DevInfo unset; user is only filled when BuildDeviceData runs.
        /// </summary>
        public GenericDeviceData(EndPoint dnsEndPoint, Guid providerStrategyId, string vendor, string model)
            : base(dnsEndPoint)
        {
            this.providerStrategyId = providerStrategyId;
            this.vendor = vendor;
            this.model = model;
        }

        // create ONVIF standard data for device
        public async Task BuildDeviceData(Guid possibleId, User user, string systemId, GenericSource[] genericVideoSources,
            GenericSource[] genericAudioSources, ServiceVersion preferredServiceVersion)
        {
            // Only fails when both arrays are null; one null or empty array is allowed and just
            // skips that media type, giving a device with no profiles of that kind.
            if (genericVideoSources == null && genericAudioSources == null)
            {
                throw new ArgumentNullException(String.Format("{0}  {1}", "genericAudioSources", "genericVideoSources"));
            }

            this.user = user;
            var profs = new List<Profile>();

            // Awaited before any profile work, since the profile builders read DevInfo.Id and
            // dnsEndPoint during stream validation.
            await this.InitDeviceInfo(possibleId, user, systemId, providerStrategyId, preferredServiceVersion);

            // handle video
            if (genericVideoSources != null && genericVideoSources.Any())
            {
                // Zero offsets start numbering at 1, e.g. VideoSource_1, VidConfig_1,
                // JALNOBEX_Video1.
                var videoProfs = this.InitVideo(genericVideoSources, 0, 0);
                profs.AddRange(videoProfs);
            }

            // handle audio
            if (genericAudioSources != null && genericAudioSources.Any())
            {
                var audioProfs = this.InitAudio(genericAudioSources, 0, 0);
                profs.AddRange(audioProfs);
            }

            // Video profiles come first, then audio; with no usable sources of either kind this is
            // an empty array.
            Profiles = profs.ToArray();
        }

        /// <summary>
        /// Order matters: InitAudioProfiles indexes AudioSorces[i] built by InitAudioSources, and
        /// InitAudioOptions reads the encoder array that InitAudioProfiles stores.
        /// </summary>
        public Profile[] InitAudio(GenericSource[] genericAudioSources, int existingSources, int existingProfiles)
        {
            this.InitAudioSources(genericAudioSources, existingSources);
            var profs = this.InitAudioProfiles(genericAudioSources, existingSources, existingProfiles);
            this.InitAudioOptions();

            return profs;
        }

        /// <summary>
        /// Same ordering rule as InitAudio: sources, then profiles (which read VideoSorces[i]),
        /// then options built from the stored encoders.
        /// </summary>
        public Profile[] InitVideo(GenericSource[] genericVideoSources, int existingSources, int existingProfiles)
        {
            this.InitVideoSources(genericVideoSources, existingSources);
            var profs =  this.InitVideoProfiles(genericVideoSources, existingSources, existingProfiles);
            this.InitVideoOptions();

            return profs;
        }

        /// <summary>
        /// Gives each audio encoder one option entry under its token, allowing only the encoding,
        /// bit rate and sample rate it already has.
        /// </summary>
        private void InitAudioOptions() 
        {
            if (AudioEncoderConfigurations != null)
            {
                foreach (var AEC in AudioEncoderConfigurations)
                {
                    this.AudioOptionsDic.Add(AEC.Token, new AudioEncoderConfigurationOptions()
                    {
                        Options = new AudioEncoderConfigurationOption[]
                                                                        {
                                                                            new AudioEncoderConfigurationOption()
                                                                                    {
                                                                                        // Single-element lists, so a client can only pick
                                                                                        // the current value.
                                                                                        BitRateList = new int[]{AEC.BitRate},
                                                                                        EncodingType = AEC.AudioEncoding,
                                                                                        SampleRateList = new int[] {AEC.SampleRate}
                                                                                    }
                                                                        }
                    });
                }
            }
        }
        

        /// <summary>
        /// Like the audio options: each encoder allows only its own encoding, bit rate, frame rate,
        /// quality and GOP, with the fixed list of resolutions.
        /// </summary>
        private void InitVideoOptions()
        {
            if (VideoEncoderConfigurations != null)
            {
                foreach (var VEC in VideoEncoderConfigurations)
                {
                    this.VideoOptionsDic.Add(VEC.Token, new VideoEncoderConfigurationOptions()
                    {
                        Options = new EncodingOptions[]
                        {
                            new EncodingOptions()
                            {
                                Encoding = VEC.VideoEncoding,
                                ResolutionsAvailable = CreateVideoResolutionOptions(),
                                BitrateRange = new IntRange { Min = VEC.Bitrate, Max = VEC.Bitrate },
                                GovLengthRange = new IntRange { Min = VEC.GopSize, Max = VEC.GopSize },
                                QualityRange = new FloatRange(VEC.Quality, VEC.Quality),
                                FrameRates = new float[] { VEC.FPS }
                            }
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Builds a new 30-entry array on each call; the list is the same for every encoder and
        /// does not depend on what the stream reported.
        /// </summary>
        private  VideoResolution[] CreateVideoResolutionOptions()
        {
            return new VideoResolution[]
                          {
                              new VideoResolution { Width=1920,Height=1080 },
                              new VideoResolution { Width=1600,Height=1200 },
                              new VideoResolution { Width=1500,Height=1400 },
                              new VideoResolution { Width=768,Height=576 },
                              new VideoResolution { Width=720,Height=576 },
                              new VideoResolution { Width=704,Height=576 },
                              new VideoResolution { Width=704,Height=480 },
                              new VideoResolution { Width=704,Height=288 },
                              new VideoResolution { Width=704,Height=240 },
                              new VideoResolution { Width=640,Height=480 },
                              new VideoResolution { Width=640,Height=400 },
                              new VideoResolution { Width=640,Height=360 },
                              new VideoResolution { Width=480,Height=360 },
                              new VideoResolution { Width=480,Height=300 },
                              new VideoResolution { Width=480,Height=270 },
                              new VideoResolution { Width=384,Height=288 },
                              new VideoResolution { Width=352,Height=288 },
                              new VideoResolution { Width=352,Height=240 },
                              new VideoResolution { Width=320,Height=240 },
                              new VideoResolution { Width=320,Height=200 },
                              new VideoResolution { Width=320,Height=180 },
                              new VideoResolution { Width=240,Height=180 },
                              new VideoResolution { Width=240,Height=135 },
                              new VideoResolution { Width=192,Height=144 },
                              new VideoResolution { Width=176,Height=144 },
                              new VideoResolution { Width=176,Height=120 },
                              new VideoResolution { Width=160,Height=120 },
                              new VideoResolution { Width=160,Height=100 },
                              new VideoResolution { Width=160,Height=90 },
                              new VideoResolution { Width=80,Height=50 }
                          };
        }

        /// <summary>
        /// Makes one profile per stream URI. Each profile gets its own source configuration and
        /// encoder, numbered in order across all sources. Example: sources with 2 and 1 streams and
        /// existingSources 0 give VidConfig_1..3 and JALNOBEX_Video1..3.
        /// </summary>
        private Profile[] InitVideoProfiles(GenericSource[] genericVideoSources, int existingSources, int existingProfiles)
        {
            var profs = new List<Profile>();
            var videosourceConfs = new List<VideoSourceConfiguration>();
            var videoEncoders = new List<VideoEncoderConfiguration>();

            int count = genericVideoSources.Length;
            for (int i = 0; i < count; i++)
            {
                var inSource = genericVideoSources[i];

                // Throwing here or below leaves VideoSourceConfigurations and
                // VideoEncoderConfigurations as they were, because they are only replaced at the
                // end. VideoSorces has already been replaced by InitVideoSources.
                if (inSource == null)
                {
                    throw new ArgumentNullException("source");
                }

                if (inSource.StreamsUri == null || !inSource.StreamsUri.Any())
                {
                    throw new ArgumentException("GenericDeviceData - InitProfiles, VideoSource does not contains streams");
                }

                for (int j = 0; j < inSource.StreamsUri.Length; j++)
                {
                    var currStream = inSource.StreamsUri[j];
                    
                    if ( string.IsNullOrEmpty(currStream)) 
                    {
                        throw new ArgumentException("GenericDeviceData - InitProfiles, VideoSource contains empty stream uri");
                    }
                    
                    // Checked before CreateVideoEncoder, so a URI whose host or port differs from
                    // the device endpoint fails before any gateway session is opened.
                    ValidateStream(currStream, this.dnsEndPoint, DevInfo.Id);

                    // The number counts configurations made so far in this call, plus
                    // existingSources. VideoSorces[i] ties every stream of source i to the same
                    // source token.
                    var vSource = this.CreateVideoSourceConfig(videosourceConfs.Count + 1 + existingSources, this.VideoSorces[i].Token);
                    videosourceConfs.Add(vSource);

                    // Numbered the same way as the source configuration, so VidConfig_n and
                    // VidEncoder_n pair up; this call probes the device through GetStreamData.
                    var video = this.CreateVideoEncoder(videoEncoders.Count + 1 + existingSources, currStream);
                    videoEncoders.Add(video);

                    var profile = new Profile
                                     {
                                         Uris = this.BuildStream(currStream),
                                         Name = string.Format("JALNOBEX_Video{0}", j + 1), // Profile name
                                         Token = string.Format("JALNOBEX_Video{0}", profs.Count + 1 + existingProfiles),
                                         AsProfile = true, // profile can manage
                                         Fixed = true, // profile could not book nor delete
                                         VideoSourceConfiguration = vSource,
                                         VideoEncoderConfiguration = video,
                                         VideoStreamId = Guid.NewGuid()
                                     };
                    profs.Add(profile);
                }
            }

            // Replaces rather than appends, so after a call with non-zero offsets only that call's
            // configurations are held here.
            this.VideoSourceConfigurations = videosourceConfs.ToArray();
            this.VideoEncoderConfigurations = videoEncoders.ToArray();

            return profs.ToArray();
        }

        /// <summary>
        /// Same per-stream scheme as InitVideoProfiles, producing AudConfig_n, AudEncoder_n and
        /// JALNOBEX_Audio tokens offset by existingSources and existingProfiles.
        /// </summary>
        private Profile[] InitAudioProfiles(GenericSource[] genericAudioSources, int existingSources, int existingProfiles)
        {
            var profs = new List<Profile>();
            var audiosourceConfs = new List<AudioSourceConfiguration>();
            var audioEncoders = new List<AudioEncoderConfiguration>();

            int count = genericAudioSources.Length;
            for (int i = 0; i < count; i++)
            {
                var inSource = genericAudioSources[i];

                if (inSource == null)
                {
                    throw new ArgumentNullException("source");
                }

                if (inSource.StreamsUri == null || !inSource.StreamsUri.Any())
                {
                    throw new ArgumentException("GenericDeviceData - InitProfiles, AudioSource does not contains streams");
                }

                for (int j = 0; j < inSource.StreamsUri.Length; j++)
                {
                    var currStream = inSource.StreamsUri[j];

                    if (string.IsNullOrEmpty(currStream))
                    {
                        throw new ArgumentException("GenericDeviceData - InitProfiles, AudioSource contains empty stream uri");
                    }

                    ValidateStream(currStream, this.dnsEndPoint, DevInfo.Id);

                    // AudioSorces[i] must exist, so InitAudioSources has to run on the same array
                    // first.
                    var audioSource = this.CreateAudioSourceConfig(audiosourceConfs.Count + 1 + existingSources, this.AudioSorces[i].Token);
                    audiosourceConfs.Add(audioSource);

                    var audio = this.CreateAudioEncoder(audioEncoders.Count + 1 + existingSources, currStream);
                    audioEncoders.Add(audio);

                    var profile = new Profile
                    {
                        Uris = this.BuildStream(currStream),
                        Name = string.Format("JALNOBEX_Audio{0}", j + 1), // Profile name
                        Token = string.Format("JALNOBEX_Audio{0}", profs.Count + 1 + existingProfiles),
                        AsProfile = true, // profile can manage
                        Fixed = true, // profile could not book nor delete
                        AudioSourceConfiguration = audioSource,
                        AudioEncoderConfiguration = audio,
                        AudioStreamId = Guid.NewGuid()
                    };
                    profs.Add(profile);
                }
            }

            // Like the video case, this replaces the stored arrays, and an exception earlier in
            // the loop leaves them untouched.
            this.AudioSourceConfiguration = audiosourceConfs.ToArray();
            this.AudioEncoderConfigurations = audioEncoders.ToArray();

            return profs.ToArray();
        }

        /// <summary>
        /// rtspUri and udpUri always carry the stream itself. An https URI goes only into httpsUri,
        /// and any other URI goes into httpUri, so one of those two is parsed from an empty string.
        /// </summary>
        private StreamingUris BuildStream(string currStream)
        {
            var streams = new StreamingUris();
            var udpAndHTTP = string.Empty;
            var httpsStream = string.Empty;
            // https media source
            if (currStream.IsHttps())
            {
                httpsStream = currStream;
            }
            else
            {
                udpAndHTTP = currStream;
            }
            
            streams.udpUri = currStream.Parse();
            streams.rtspUri = currStream.Parse();
            streams.httpUri = udpAndHTTP.Parse();
            streams.httpsUri = httpsStream.Parse();
            return streams;
        }

        private AudioEncoderConfiguration CreateAudioEncoder(int streamNumber, string currStream)
        {
            // The session token is "AudioEncoder" plus the stream number, e.g. AudioEncoder3, so
            // each probe uses its own token.
            ControlSessionInfo streamInfo = GetStreamData(this.user, "AudioEncoder" + streamNumber, currStream, MediaType.InAudio, providerStrategyId);
            if(streamInfo == null || streamInfo.audioMediaInfo == null)
            {
                 throw ErrorException.DeviceError("GenericDeviceData - CreateAudioEncoder, Error device didn't return AudioMediaInfo");
            }

            var audioEncoder = new AudioEncoderConfiguration()
            {
                 Token = string.Format("AudEncoder_{0}", streamNumber),
                 Name = string.Format("AudEncoder_{0}", streamNumber),
                 AudioEncoding = (AudioEncodingType)streamInfo.audioMediaInfo.encoding,
                 SampleRate =  streamInfo.audioMediaInfo.sampleRate,
                 BitRate = streamInfo.audioMediaInfo.bitRate,
            };

            return audioEncoder;
        }

        private AudioSourceConfiguration CreateAudioSourceConfig(int streamNumber, string sourceToken)
        {
            return new AudioSourceConfiguration()
            {
                SourceToken = sourceToken,
                Token = string.Format("AudConfig_{0}", streamNumber),
                Name = string.Format("AudConfig_{0}", streamNumber)
            };
        }

        /// <summary>
        /// Validate that endpoint matches the stream
        /// </summary>
        public static void ValidateStream(string currStream,EndPoint endPoint, Guid deviceId)
        {
            // Constructing Uri throws UriFormatException for a string that is not an absolute URI.
            // The host must equal the endpoint host as an exact string.
            var streamUri = new Uri(currStream);
            if (streamUri.Host != endPoint.Host)
            {
                throw ErrorException.GenericDeviceHostError(deviceId, streamUri.Host, endPoint.Host);    
            }

            int port = streamUri.IsDefaultPort ? (streamUri.Scheme.ToLower() == "http" ? 80 : (streamUri.Scheme.ToLower() == "rtsp" ? 554 : streamUri.Port)) : streamUri.Port;
            // -1 means neither the URI nor the scheme gives a port, which is reported as a
            // protocol error rather than a port mismatch.
            if (port == -1)
            {
                throw ErrorException.GenericDeviceProtocolError(deviceId, streamUri.ToString(), streamUri.Scheme);    
            }
            
            if (port != endPoint.Port)
            {
                throw ErrorException.GenericDevicePortError(deviceId, port, endPoint.Port);    
            }
        }

        private VideoEncoderConfiguration CreateVideoEncoder(int streamNumber, string currStream)
        {
            ControlSessionInfo streamInfo = GetStreamData(this.user, "VideoEncoder"+streamNumber, currStream, MediaType.InVideo, providerStrategyId);
            if (streamInfo == null || streamInfo.videoMediaInfo == null)
            {
                throw ErrorException.DeviceError("GenericDeviceData - CreateVideoEncoder, Error device didn't return VideoMediaInfo");
            }

            // Only the encoding and bit rate come from the device. The cast again relies on
            // matching enum numbers.
            var encoding = (VideoEncodingType)streamInfo.videoMediaInfo.encoding;
            var width = Width;
            var height = Height;

            // The stream number is counted across all sources plus existingSources, so this is the
            // second configuration overall. With existingSources 1, the very first stream already
            // gets 700x750; any other number gets 1400x1500.
            if (streamNumber == Second_Stream)
            {
                width = 700;
                height = 750;
            }

            var videoResolution = new VideoResolution() { Height = height, Width = width };

            // Frame rate and GOP are fixed at 30, quality at 100 and compression profile at 1,
            // whatever the stream actually carries.
            var videoEncoder = new VideoEncoderConfiguration()
            {
                Bitrate = streamInfo.videoMediaInfo.bitRate,
                CompressionProfile = 1,
                FPS = Fps,
                GopSize = Fps, // pb help says that is getting from stream 
                Quality = 100,
                VideoEncoding = encoding,
                VideoResolution = videoResolution,
                Name = string.Format("VidEncoder_{0}", streamNumber),
                Token = string.Format("VidEncoder_{0}", streamNumber)
            };

            return videoEncoder;
        }

        private VideoSourceConfiguration CreateVideoSourceConfig(int streamNumber, string sourceToken)
        {
            var width = Width;
            var height = Height;

            // Uses the same size rule as CreateVideoEncoder so a configuration's bounds match its
            // paired encoder's resolution.
            if (streamNumber == Second_Stream)
            {
                width = 700;
                height = 750;
            }

            var videoSource = new VideoSourceConfiguration()
            {
                Bounds = new IntRectangle(0, 0, width, height),
                Name = string.Format("VidConfig_{0}", streamNumber),
                SourceToken = sourceToken,
                Token = string.Format("VidConfig_{0}", streamNumber)
            };

            return videoSource;
        }

        private void InitVideoSources(GenericSource[] genericVideoSources, int existingSources)
        {
            int count = genericVideoSources.Length;

            this.VideoSorces = new VideoSource[count];

            for (int i = 0; i < count; i++)
            {
                // Every source gets the fixed 1400x1500 at 30 fps. SourceNum is the index within
                // this call, while the token number is offset by existingSources.
                this.VideoSorces[i] = new VideoSource { Framerate = Fps, Height = Height, Width = Width, IsEanbled = 1, SourceNum = i, Token = string.Format("VideoSource_{0}", i + 1 + existingSources) };
            }
        }

        private void InitAudioSources(GenericSource[] genericAudioSources, int existingSources)
        {
            int count = genericAudioSources.Length;

            this.AudioSorces = new AudioSource[count];

            for (int i = 0; i < count; i++)
            {
                // Audio sources are all mono. SourceNum is the index within this call and the
                // token number is offset by existingSources.
                this.AudioSorces[i] = new AudioSource {  SourceNum = i, Channels = 1, Token = string.Format("AudioSource_{0}", i + 1 + existingSources) };
            }
        }

        /// <summary>
        /// Returns only what the constructors stored, so with the DeviceInfo constructor this
        /// echoes that object's vendor and model, and MacAddress is always null.
        /// </summary>
        public override Task<DeviceInfo> CreateDeviceInfo()
        {
            return Task.FromResult(new DeviceInfo()
            {
                MacAddress = null,
                VendorName = vendor,
                ModelName = model
            });
        }

        /// <summary>
        /// Opens a gateway stream on the URI only long enough to read its session parameters. It
        /// returns that ControlSessionInfo and removes the stream in finally, on success or
        /// failure.
        /// </summary>
        public static ControlSessionInfo GetStreamData(User user, string token, string uri, MediaType mediaType, Guid providerStrategyId)
        {
            ControlSessionInfo streamInfo;
            string result = null;
            var nvrGateway = TenantLocator.Resolve<BaseGateway>();
            try
            {
                //request for device media info
                var receiver = DBProfile.CreateReceiver(mediaType, JALNOBEX.Common.Net.CommunicationProtocol.Unknown, null, null, user, token, new JALNOBEX.Common.StreamingUris() 
                {
                    udpUri = uri.Parse(),
                    httpUri = uri.Parse(),
                    rtspUri = uri.Parse()
                }, TenantLocator.Resolve<SystemGeneralData>().StreamPortRange, null);

                // AddStream returns the session id that both GetSessionParameters and the cleanup
                // in finally use.
                result = nvrGateway.AddStream(receiver, mediaType, null, providerStrategyId: providerStrategyId);
                streamInfo = nvrGateway.GetSessionParameters(result);
                return streamInfo;
            }
            catch (ErrorException)
            {
                throw;
            }
            catch (OperationFaultException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw ErrorException.DeviceError(String.Format("GenericDeviceData - GetStreamData, Error get data from device uri:{0} ex:{1}", uri, ex.Message));
            }
            finally
            {
                // Runs after return or throw. If AddStream itself failed, result is still null
                // here.
                nvrGateway.RemoveStream(result, null);
            }
        }

    }
}
