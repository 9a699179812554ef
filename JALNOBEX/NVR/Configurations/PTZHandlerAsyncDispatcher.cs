/*
 * Runs PTZ commands for a video source through a keyed queue. A command is handed in with
 * AsyncQueueDispatcher under its source id, and the dispatcher calls back CommandQueue_onDispatch.
 * That callback finds the source's first PTZ profile in the database, gets a provider for it
 * through the injected factory, and calls the provider method that matches the command type.
 */
using System;
using System.Threading.Tasks;
using JALNOBEX.Common.Types;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Types;
using Profile = JALNOBEX.NVR.Types.Profile;

namespace JALNOBEX.NVR.Configurations
{
    public class PTZHandlerAsyncDispatcher
    {
        /// <summary>
        /// Supplied by the owner; called once for every dispatched command with the profile that
        /// command targets.
        /// </summary>
        private Func<Profile, Task<IPTZProvider>> getPtzProvider;
        private readonly JALNOBEX.Common.Dispatch.AsyncKeyValueAsyncDispatcher<Guid, QueueCommand> commandQueue = new JALNOBEX.Common.Dispatch.AsyncKeyValueAsyncDispatcher<Guid, QueueCommand>();

        public PTZHandlerAsyncDispatcher(Func<Profile, Task<IPTZProvider>> getPtzProvider)
        {
            this.getPtzProvider = getPtzProvider;
            commandQueue.onDispatch += CommandQueue_onDispatch;
        }

        /// <summary>
        /// The profile and provider are looked up again for each command. A missing profile throws
        /// ArgumentException, and a command type not listed in the switch does nothing.
        /// </summary>
        private async Task CommandQueue_onDispatch(Guid sourceId, QueueCommand requests)
        {
            var profile = this.GetFirstPtzProfile(sourceId);
            var ptzProvider = await getPtzProvider(profile);

            switch (requests.cmdType)
            {
                case QueueCommandType.ContinuousMove:
                    await ptzProvider.Move(requests.PtzBaseCmd as PtzContinuesCommand, profile.Token);
                    break;

                case QueueCommandType.Stop:
                    await ptzProvider.Stop(profile.Token);
                    break;

                case QueueCommandType.AbsoluteMove:
                    await ptzProvider.AbsoluteMove(requests.PtzBaseCmd as PtzAbsoluteCommand, profile.Token);
                    break;

                case QueueCommandType.RelativeMove:
                    await ptzProvider.RelativeMove(requests.PtzBaseCmd as PtzRelativeCommand, profile.Token);
                    break;

                case QueueCommandType.GoToPreset:
                    // PtzBaseCmd must be a PTZPresetCommand here (and a PTZPresetTourCommand
                    // below), or the cast gives null and reading its token throws.
                    var ptzPresetCmd = requests.PtzBaseCmd as PTZPresetCommand;
                    await ptzProvider.GotoPreset(ptzPresetCmd.PresetToken, profile.Token);
                    break;

                case QueueCommandType.GotoHomePosition:
                    await ptzProvider.GotoHomePosition(profile.Token);
                    break;

                case QueueCommandType.OperatePresetTour:
                    var oPTZPresetTourCmd = requests.PtzBaseCmd as PTZPresetTourCommand;
                    await ptzProvider.OperatePresetTour(profile.Token, oPTZPresetTourCmd.PresetTourToken, oPTZPresetTourCmd.PTZPresetTourOperation);
                    break;
            }
        }

        /// <summary>
        /// Loads the profile by id and returns its PTZ node configuration id. It throws
        /// ArgumentException when the profile, its PTZ configuration or its node configuration is
        /// absent.
        /// </summary>
        private Guid GetNodeId(Guid profileId)
        {
            var dbProfile = new DBProfile();
            var profile = dbProfile.GetProfile(profileId);

            if (profile == null)
            {
                throw new ArgumentException("PTZManager - GetPTZHandler, Error cannot find profile id:" + profileId);
            }

            if (profile.PTZConfiguration == null || profile.PTZConfiguration.NodeConfig == null)
            {
                throw new ArgumentException("PTZManager - GetNodeToken, Error profile dose not have PTZ profile Id:" + profileId);
            }

            return profile.PTZConfiguration.NodeConfig.Id;
        }

        /// <summary>
        /// The command's own sourceId is the queue key, which is the id the callback later uses to
        /// find the profile.
        /// </summary>
        public void AsyncQueueDispatcher(QueueCommand newRequests)
        {
            this.commandQueue.Dispatch(newRequests.sourceId, newRequests);
        }

        /// <summary>
        /// Creates a fresh DBProfile for each lookup and throws rather than returning null when the
        /// source has no PTZ profile.
        /// </summary>
        public Profile GetFirstPtzProfile(Guid sourceId)
        {
            var dbProfile = new DBProfile();
            var profile = dbProfile.GetFirstPtzProfile(sourceId);

            if (profile == null)
            {
                throw new ArgumentException("PTZManager - GetProfile, Error cannot find profile for source id:" + sourceId);
            }

            return profile;
        }
    }
}
