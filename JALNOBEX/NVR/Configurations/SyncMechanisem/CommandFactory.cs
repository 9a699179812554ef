/*
 * Turns a queued OperationInfo into an executable ICommand for one device, choosing the command
 * class by the operation's type. Most create, add and remove commands get a UriUpdateCommandBase
 * as their NextCommand, built from the same device id, operation and state. The four Set
 * operations instead look up the stored profiles that use the changed configuration and chain a
 * ResetStreamsCommand for those profiles. Every command except the two PTZ ones gets a logger from
 * GetLog, and nothing here runs a command or its follow-up.
 */
using System;
using System.Linq;
using JALNOBEX.Common.Types;
using JALNOBEX.Gateways.Providers;
using JALNOBEX.Gateway.NVR;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Types;
using JALNOBEX.SyncManager;
using JALNOBEX.Log;
using JALNOBEX.Common;

namespace JALNOBEX.NVR.Configurations.SyncMechanisem
{
    public static class CommandFactory
    {
        /// <summary>
        /// Maps each OperationType to a new command and passes the three inputs unchanged to every
        /// constructor. Any OperationType value without a case throws ArgumentException naming that
        /// type, so the caller must be ready to handle that exception.
        /// </summary>
        public static ICommand CreateCommand(Guid deviecId, OperationInfo operation, DeviceState deviceState)
        {
            switch (operation.OperationType)
            {
                case OperationType.CreateProfile:
                    // CreateProfile is chained to the URI updater as its follow-up, while
                    // DeleteProfile below gets no follow-up at all.
                    return new CreateProfileCommand(deviecId, operation, deviceState) { log = GetLog(), NextCommand = createUriProfileUpdaterInDBCommand(deviecId, operation, deviceState) };
                case OperationType.DeleteProfile:
                    return new DeleteProfileCommand(deviecId, operation, deviceState) { log = GetLog() };
                case OperationType.AddVideoEncoderConfiguration:
                    return new AddVideoEncoderConfigCommand(deviecId, operation, deviceState) { log = GetLog(), NextCommand = createUriProfileUpdaterInDBCommand(deviecId, operation, deviceState) };
                case OperationType.AddVideoSourceConfiguration:
                    return new AddVideoSourceConfigCommand(deviecId, operation, deviceState) { log = GetLog(), NextCommand = createUriProfileUpdaterInDBCommand(deviecId, operation, deviceState) };
                case OperationType.AddAudioSourceConfiguration:
                    return new AddAudioSourceConfigCommand(deviecId, operation, deviceState) { log = GetLog(), NextCommand = createUriProfileUpdaterInDBCommand(deviecId, operation, deviceState) };
                case OperationType.AddAudioEncoderConfiguration:
                    return new AddAudioEncoderConfigCommand(deviecId, operation, deviceState) { log = GetLog(), NextCommand = createUriProfileUpdaterInDBCommand(deviecId, operation, deviceState) };
                case OperationType.AddAudioOutputConfiguration:
                    return new AddAudioOutputConfigCommand(deviecId, operation, deviceState) { log = GetLog(), NextCommand = createUriProfileUpdaterInDBCommand(deviecId, operation, deviceState) };
                case OperationType.AddAudioDecoderConfiguration:
                    return new AddAudioDecoderConfigCommand(deviecId, operation, deviceState) { log = GetLog(), NextCommand = createUriProfileUpdaterInDBCommand(deviecId, operation, deviceState) };
                case OperationType.AddPTZConfiguration:
                    // The PTZ add command, like the PTZ remove command, is created without a
                    // logger or a follow-up command, so no log is assigned to it here.
                    return new AddPTZConfigurationCommand(deviecId, operation, deviceState);
                case OperationType.RemoveVideoEncoderConfiguration:
                    return new RemoveVideoEncoderConfigCommand(deviecId, operation, deviceState) { log = GetLog(), NextCommand = createUriProfileUpdaterInDBCommand(deviecId, operation, deviceState) };
                case OperationType.RemoveVideoSourceConfiguration:
                    return new RemoveVideoSourceConfigCommand(deviecId, operation, deviceState) { log = GetLog(), NextCommand = createUriProfileUpdaterInDBCommand(deviecId, operation, deviceState) };
                case OperationType.RemoveAudioEncoderConfiguration:
                    return new RemoveAudioEncoderConfigCommand(deviecId, operation, deviceState) { log = GetLog(), NextCommand = createUriProfileUpdaterInDBCommand(deviecId, operation, deviceState) };
                case OperationType.RemoveAudioSourceConfiguration:
                    return new RemoveAudioSourceConfigCommand(deviecId, operation, deviceState) { log = GetLog(), NextCommand = createUriProfileUpdaterInDBCommand(deviecId, operation, deviceState) };
                case OperationType.RemoveAudioOutputConfiguration:
                    return new RemoveAudioOutputConfigCommand(deviecId, operation, deviceState) { log = GetLog(), NextCommand = createUriProfileUpdaterInDBCommand(deviecId, operation, deviceState) };
                case OperationType.RemoveAudioDecoderConfiguration:
                    return new RemoveAudioDecoderConfigCommand(deviecId, operation, deviceState) { log = GetLog(), NextCommand = createUriProfileUpdaterInDBCommand(deviecId, operation, deviceState) };
                case OperationType.RemovePTZConfiguration:
                    return new RemovePTZConfigurationCommand(deviecId, operation, deviceState);
                case OperationType.SetVideoEncoderConfiguration:
                    // The Set cases go through helper methods because their follow-up depends on a
                    // database query rather than on the operation alone.
                    return SetVideoEncoderConfiguration(deviecId, operation, deviceState);
                case OperationType.SetAudioEncoderConfiguration:
                    return SetAudioEncoderConfiguration(deviecId, operation, deviceState);
                case OperationType.SetVideoSourceConfiguration:
                    return SetVideoSourceConfiguration(deviecId, operation, deviceState);
                case OperationType.SetAudioSourceConfiguration:
                    return SetAudioSourceConfiguration(deviecId, operation, deviceState);
                default:
                    throw new ArgumentException("DeviceOperation - CreateCommand, operation type don't exist:" + operation.OperationType);
            }

        }

        /// <summary>
        /// Finds every stored profile whose audio encoder configuration id equals the operation's
        /// TargetId. If at least one matches, the command is chained to a ResetStreamsCommand for
        /// those profile ids with MediaType.InAudio; otherwise NextCommand stays null. Example: if
        /// profiles P1 and P3 use target T, the reset covers {P1, P3}.
        /// </summary>
        public static ICommand SetAudioEncoderConfiguration(Guid deviecId, OperationInfo operation, DeviceState deviceState)
        {
            var dbProfile = new DBProfile();
            // The filtered sequence is lazy, so it is enumerated once by Any and again by ToArray.
            // Profiles with no audio encoder configuration are skipped by the null check.
            var profilesIds = dbProfile.GetProfiles().Where(p => p.AudioEncoderConfiguration != null && p.AudioEncoderConfiguration.Id == operation.TargetId).Select(p => p.Id);
            return new SetAudioEncoderCommand(deviecId, operation, deviceState) { log = GetLog(), NextCommand = profilesIds.Any() ? new ResetStreamsCommand(deviecId, profilesIds.ToArray(), MediaType.InAudio) : null };
        }

        /// <summary>
        /// Uses the same lookup as the audio encoder case but matches on the audio source
        /// configuration id, and the reset still uses MediaType.InAudio.
        /// </summary>
        public static ICommand SetAudioSourceConfiguration(Guid deviecId, OperationInfo operation, DeviceState deviceState)
        {
            var dbProfile = new DBProfile();
            var profilesIds = dbProfile.GetProfiles().Where(p => p.AudioSourceConfiguration != null && p.AudioSourceConfiguration.Id == operation.TargetId).Select(p => p.Id);
            return new SetAudioSourceConfigCommand(deviecId, operation, deviceState) { log = GetLog(), NextCommand = profilesIds.Any() ? new ResetStreamsCommand(deviecId, profilesIds.ToArray(), MediaType.InAudio) : null };
        }

        /// <summary>
        /// Matches profiles by video source configuration id and resets them as MediaType.InVideo.
        /// Unlike the other three Set helpers, this one always sets NextCommand, so when no profile
        /// matches, the reset command receives an empty id array.
        /// </summary>
        public static ICommand SetVideoSourceConfiguration(Guid deviecId, OperationInfo operation, DeviceState deviceState)
        {
            var dbProfile = new DBProfile();
            var profilesIds = dbProfile.GetProfiles().Where(p => p.VideoSourceConfiguration != null && p.VideoSourceConfiguration.Id == operation.TargetId).Select(p => p.Id);
            return new SetVideoSourceConfigCommand(deviecId, operation, deviceState) { NextCommand = new ResetStreamsCommand(deviecId, profilesIds.ToArray(), MediaType.InVideo), log = GetLog() };
        }

        /// <summary>
        /// Matches profiles by video encoder configuration id and chains a MediaType.InVideo reset
        /// only when at least one profile matches.
        /// </summary>
        public static ICommand SetVideoEncoderConfiguration(Guid deviecId, OperationInfo operation, DeviceState deviceState)
        {
            var dbProfile = new DBProfile();
            var profilesIds = dbProfile.GetProfiles().Where(p => p.VideoEncoderConfiguration != null && p.VideoEncoderConfiguration.Id == operation.TargetId).Select(p => p.Id);
            return new SetVideoEncoderConfigCommand(deviecId, operation, deviceState) { log = GetLog(), NextCommand = profilesIds.Any() ? new ResetStreamsCommand(deviecId, profilesIds.ToArray(), MediaType.InVideo) : null };
        }

        /// <summary>
        /// Builds the follow-up shared by the profile and add/remove cases: a UriUpdateCommandBase
        /// over the same device, operation and state, with its own logger.
        /// </summary>
        static ICommand createUriProfileUpdaterInDBCommand(Guid deviecId, OperationInfo operation, DeviceState deviceState)
        {
            return new UriUpdateCommandBase(deviecId, operation, deviceState) { log = GetLog() };
        }

        /// <summary>
        /// Resolves the logger through TenantLocator under a fixed category name on every call
        /// instead of caching it in a field.
        /// </summary>
        static ILogger GetLog()
        {
            return TenantLocator.ResolveLog("NVR.Configuration.CommandFactory");
        }
    }
}
