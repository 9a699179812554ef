/*
 * EventPublisher passes each system event to the tenant's SystemEventPubSub, and writes VMD events
 * to the dump logger first. DeviceEventsTranslator turns device tokens into source Guids using six
 * concurrent maps. The AddSources overloads fill these maps, and TryTranslate reads them through
 * one private lookup per source type. Tokens only resolve after the matching AddSources call has
 * registered them. Each lookup has a fallback: when a map holds exactly one entry, that entry is
 * returned whatever token is asked for.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using JALNOBEX.Common;
using JALNOBEX.Common.Events;
using JALNOBEX.Common.Types;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Gateway.NVR
{
    /// <summary>
    /// System Event Publisher.
    /// </summary>
    public class EventPublisher : IEventPublisher, IDisposable
    {
        /// <summary>
        /// System event Pub Sub.
        /// </summary>
        private SystemEventPubSub pubSub;

        /// <summary>
        /// Resolved in the constructor; Publish uses it only for VMD events.
        /// </summary>
        private DumpLogger dumpLogger;

        /// <summary>
        /// Both collaborators come from TenantLocator, so each instance shares the tenant's pub/sub
        /// and dump logger rather than owning its own.
        /// </summary>
        public EventPublisher()
        {
            pubSub = TenantLocator.Resolve<SystemEventPubSub>();
            dumpLogger = TenantLocator.Resolve<DumpLogger>();
        }

        /// <summary>
        /// Publish an event.
        /// </summary>
        /// <param name="sysEvent">System event.</param>
        public virtual void Publish(SystemEvent sysEvent)
        {
            // VMD events are written to the dump logger before submission, so the log entry comes
            // ahead of any delivery through the pub/sub.
            if (sysEvent.EventType == EventType.VMD)
            {
                dumpLogger.LogVmdEvent(sysEvent.OriginId, nameof(EventPublisher), nameof(Publish), sysEvent.SourceId, sysEvent.EventState);
            }

            // Every event, VMD or not, reaches the pub/sub exactly once per call.
            pubSub.SubmitItem(sysEvent);
        }

        /// <summary>
        /// Dispose this instance.
        /// </summary>
        public virtual void Dispose()
        {
        }
    }

    /// <summary>
    /// Translate events keys from origin type to system type.
    /// </summary>
    public class DeviceEventsTranslator : ISourceTranslator
    {
        /// <summary>
        /// Maps configuration token to source Guid; AddSources stores the same SourceId here and in
        /// videoSources, so both tokens of one configuration resolve to the same source.
        /// </summary>
        private ConcurrentDictionary<string, Guid> videoConfigurations { get; set; }

        private ConcurrentDictionary<string, Guid> audioConfigurations { get; set; }

        private ConcurrentDictionary<string, Guid> videoSources { get; set; }

        private ConcurrentDictionary<string, Guid> audioSources { get; set; }

        private ConcurrentDictionary<string, Guid> digitalInputs { get; set; }

        private ConcurrentDictionary<string, Guid> relays { get; set; }


        public DeviceEventsTranslator()
        {
            videoConfigurations = new ConcurrentDictionary<string, Guid>();
            audioConfigurations = new ConcurrentDictionary<string, Guid>();
            videoSources = new ConcurrentDictionary<string, Guid>();
            audioSources = new ConcurrentDictionary<string, Guid>();
            digitalInputs = new ConcurrentDictionary<string, Guid>();
            relays = new ConcurrentDictionary<string, Guid>();
        }

        /// <summary>
        /// Constant; this translator always reports the Onvif origin.
        /// </summary>
        public OriginType TranslatorOrigin
        {
            get
            {
                return OriginType.Onvif;
            }
        }

        /// <summary>
        /// Dispatches on sourceType to a lookup that returns a nullable key. A null result becomes
        /// false, with translatedkeys set to a default SourceKeys.
        /// </summary>
        public bool TryTranslate(Guid id, OriginType originType, string token, out SourceKeys translatedkeys, SourceType sourceType)
        {
            SourceKeys? keys;

            switch (sourceType)
            {
                // Device needs no map: the caller's id is returned as is and the token is ignored.
                case SourceType.Device:
                    keys = new SourceKeys() { Id = id };
                    break;
                case SourceType.AudioSource:
                    keys = this.GetAudioSourceId(token);
                    break;
                case SourceType.VideoSource:
                    keys = this.GetVideoSourceId(token);
                    break;
                case SourceType.AudioSourceConfiguration:
                    keys = this.GetAudioSourceIdByConfigToken(token);
                    break;
                case SourceType.VideoSourceConfiguration:
                    keys = this.GetVideoSourceIdByConfigToken(token);
                    break;
                case SourceType.DigitalInput:
                    keys = this.GetDigitalInputSourceId(token);
                    break;
                case SourceType.RelayOutput:
                    keys = this.GetRelaySourceId(token);
                    break;
                // Source types without a case throw instead of returning false, so callers can
                // tell "unsupported type" apart from "unknown token".
                default:
                    {
                        throw new NotImplementedException(String.Format("Source translator '{0}' does not support translation for source type {1}.", this.GetType().FullName, sourceType));
                    }
            }

            // A lookup returns null only when there are zero or several entries and the token is
            // not among them.
            if (!keys.HasValue)
            {
                translatedkeys = new SourceKeys();
                return false;
            }

            translatedkeys = keys.Value;
            return true;
        }

        /// <summary>
        /// Call again whenever the device's configurations change; entries are replaced, never
        /// cleared, so tokens from earlier calls stay mapped.
        /// </summary>
        public void AddSources(VideoSourceConfiguration[] sources)
        {
            System.Guid removedId;
            foreach (VideoSourceConfiguration source in sources)
            {
                // TryAdd keeps an existing value, so the old entry is removed first to let the
                // newest SourceId win. If a token appears twice in one array, the later element's
                // id is kept.
                if (this.videoSources.Keys.Contains(source.SourceToken))
                {
                    this.videoSources.TryRemove(source.SourceToken, out removedId);
                }

                if (this.videoConfigurations.Keys.Contains(source.Token))
                {
                    this.videoConfigurations.TryRemove(source.Token, out removedId);
                }

                this.videoSources.TryAdd(source.SourceToken, source.SourceId);
                this.videoConfigurations.TryAdd(source.Token, source.SourceId);
            }
        }

        public void AddSources(AudioSourceConfiguration[] sources)
        {
            System.Guid removedId;
            foreach (AudioSourceConfiguration source in sources)
            {
                if (this.audioSources.Keys.Contains(source.SourceToken))
                {
                    this.audioSources.TryRemove(source.SourceToken, out removedId);
                }

                if (this.audioConfigurations.Keys.Contains(source.Token))
                {
                    this.audioConfigurations.TryRemove(source.Token, out removedId);
                }

                this.audioSources.TryAdd(source.SourceToken, source.SourceId);
                this.audioConfigurations.TryAdd(source.Token, source.SourceId);
            }
        }

        /// <summary>
        /// A null array is ignored. Items whose Type is neither DigitalInput nor Relay are skipped.
        /// As with the other overloads, a repeated token is replaced by the latest Id.
        /// </summary>
        public void AddSources(DigitalIO[] digitalIO)
        {
            if (digitalIO == null) return;

            System.Guid removedId;
            foreach (DigitalIO io in digitalIO)
            {
                if (io.Type == DigitalIOType.DigitalInput)
                {
                    if (this.digitalInputs.Keys.Contains(io.Token))
                    {
                        this.digitalInputs.TryRemove(io.Token, out removedId);
                    }
                    this.digitalInputs.TryAdd(io.Token, io.Id);
                }
                else if (io.Type == DigitalIOType.Relay)
                {
                    if (this.relays.Keys.Contains(io.Token))
                    {
                        this.relays.TryRemove(io.Token, out removedId);
                    }
                    this.relays.TryAdd(io.Token, io.Id);
                }
            }
        }

        /// <summary>
        /// The token is first tried as a source token, then as a configuration token. With exactly
        /// one video source registered, the first step already succeeds for any token, so the
        /// configuration map is consulted only when there are zero or several sources.
        /// </summary>
        private SourceKeys? GetVideoSourceIdByConfigToken(string sourceToken)
        {
            SourceKeys? keyid = GetVideoSourceId(sourceToken);
            if (keyid.HasValue)
            {
                return keyid.Value;
            }

            if (videoConfigurations.Keys.Contains(sourceToken))
            {
                return new SourceKeys() { Id = videoConfigurations[sourceToken] };
            }

            return null;
        }

        /// <summary>
        /// Resolution order matters: the single-entry shortcut comes before the exact match.
        /// Example: with only {"vs1" → G} registered, the token "other" still yields G. With {"vs1"
        /// → G, "vs2" → H}, "other" yields null.
        /// </summary>
        private SourceKeys? GetVideoSourceId(string sourceToken)
        {
            if (videoSources.Count == 1)
            {
                return new SourceKeys() { Id = videoSources.Values.First() };
            }

            if (videoSources.Keys.Contains(sourceToken))
            {
                return new SourceKeys() { Id = videoSources[sourceToken] };
            }

            return null;
        }


        private SourceKeys? GetAudioSourceIdByConfigToken(string sourceToken)
        {
            SourceKeys? keyid = GetAudioSourceId(sourceToken);
            if (keyid.HasValue)
            {
                return keyid.Value;
            }

            if (audioConfigurations.Keys.Contains(sourceToken))
            {
                return new SourceKeys() { Id = audioConfigurations[sourceToken] };
            }

            return null;
        }

        /// <summary>
        /// Same rule as the video lookup: one registered audio source answers every token,
        /// otherwise an exact match is needed.
        /// </summary>
        private SourceKeys? GetAudioSourceId(string sourceToken)
        {
            if (audioSources.Count == 1)
            {
                return new SourceKeys() { Id = audioSources.Values.First() };
            }

            if (audioSources.Keys.Contains(sourceToken))
            {
                return new SourceKeys() { Id = audioSources[sourceToken] };
            }

            return null;
        }

        /// <summary>
        /// With a single input registered, every port token maps to it; with none or several, an
        /// unregistered token gives null.
        /// </summary>
        private SourceKeys? GetDigitalInputSourceId(string portToken)
        {
            if (digitalInputs.Count == 1)
            {
                return new SourceKeys() { Id = digitalInputs.Values.First() };
            }

            if (digitalInputs.Keys.Contains(portToken))
            {
                return new SourceKeys() { Id = digitalInputs[portToken] };
            }

            return null;
        }

        /// <summary>
        /// Same single-entry fallback as the input lookup, applied to relay outputs.
        /// </summary>
        private SourceKeys? GetRelaySourceId(string portToken)
        {
            if (relays.Count == 1)
            {
                return new SourceKeys() { Id = relays.Values.First() };
            }

            if (relays.Keys.Contains(portToken))
            {
                return new SourceKeys() { Id = relays[portToken] };
            }

            return null;
        }
    }
}
