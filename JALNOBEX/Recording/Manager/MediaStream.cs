/*
 * Wraps one gateway stream for a recording profile. Construction builds a receiver from the
 * profile's database record and its device's credentials, registers it with the gateway to get a
 * stream token, sets the frame pool size and attaches a listener to the stream's frame pub/sub.
 * Frame and termination subscriptions pass through to that listener, while describe data from the
 * gateway is forwarded to onDescription. Start and update rebuild the receiver so the current
 * profile and device data are used, and Dispose detaches the listener, then stops and removes the
 * stream.
 */
namespace JALNOBEX.Recording.Manager
{
    using System;

    using JALNOBEX.Common;
    using JALNOBEX.Gateway.NVR;
    using JALNOBEX.Log;
    using JALNOBEX.NVR;
    using JALNOBEX.NVR.Common;
    using JALNOBEX.NVR.DAL.Configuration;
    using JALNOBEX.NVR.Types;
    using Profile = JALNOBEX.NVR.Types.Profile;

    /// <summary>
    /// Class implements a media stream.
    /// </summary>
    public class MediaStream : IDisposable
    {
        /// <summary>
        /// Both accessors pass straight to the listener; removing after Dispose is ignored because
        /// the listener is null by then.
        /// </summary>
        public event Action<MediaStream, Frame> onFrame
        {
            add { this.listener.onFrame += value; }
            remove { if (this.listener != null) this.listener.onFrame -= value; }
        }
        public event Action<MediaStream> onTerminate
        {
            add { this.listener.onTerminate += value; }
            remove { this.listener.onTerminate -= value; }
        }
        public event Action<JALNOBEX.Common.Types.StreamDescribeData> onDescription;

        /// <summary>
        /// A listener object.
        /// </summary>
        private FramePubSubListener<MediaStream> listener;

        /// <summary>
        /// A stream token.
        /// </summary>
        private string streamToken;

        /// <summary>
        /// A gateway manager.
        /// </summary>
        private BaseGateway gwMgr;

        /// <summary>
        /// A media type.
        /// </summary>
        private JALNOBEX.Common.Types.MediaType mediaType;

        /// <summary>
        /// Gets a profile ID.
        /// </summary>
        public Guid ProfileId { get; private set; }

        /// <summary>
        /// Reads the port range from the tenant's system general data on each call and uses the
        /// media type stored by the constructor.
        /// </summary>
        private Receiver CreateReceiver(Guid profileId)
        {
            var systemGeneralData = JALNOBEX.Common.TenantLocator.Resolve<JALNOBEX.NVR.Common.SystemGeneralData>();

            return CreateReceiver(profileId, this.mediaType, systemGeneralData.StreamPortRange);
        }

        /// <summary>
        /// Creates a receiver.
        /// </summary>
        /// <param name="profileId">A profile ID.</param>
        /// <param name="mediaType">A media type.</param>
        /// <param name="streamPortRange">A stream port range.</param>
        public Receiver CreateReceiver(Guid profileId, JALNOBEX.Common.Types.MediaType mediaType, JALNOBEX.Common.Types.Range<int> streamPortRange)
        {
            // The profile is looked up by ID, then its device by the profile's DeviceId, and the
            // device's user name and password are copied into a new User for the receiver.
            var dbProfile = new DBProfile();
            Profile profile = dbProfile.GetProfile(profileId);
            var dbDevice = new DBDevice();
            var device = dbDevice.GetDevice(profile.DeviceId);
            var user = new JALNOBEX.Common.Types.User() { Name = device.User.Name, Password = device.User.Password };

            return ReciverFactory.CreateReceiver(
                profile,
                mediaType,
                user, streamPortRange);
        }

        /// <summary>
        /// This same method is handed to the gateway in AddStream and again in RemoveStream.
        /// </summary>
        private void OnDescribe(JALNOBEX.Common.Types.StreamDescribeData describeData)
        {
            if (onDescription != null)
                onDescription(describeData);
        }

        /// <summary>
        /// Locker object used to protect this object state.
        /// </summary>
        private object currentLocker = new object();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="gwMgr">A gateway manager</param>
        /// <param name="profileId">A profile ID</param>
        /// <param name="mediaType">A media type</param>
        /// <param name="framePoolSize">A frame recording pool size</param>
        /// <param name="providerId">A provider ID</param>
        public MediaStream(BaseGateway gwMgr, Guid profileId, JALNOBEX.Common.Types.MediaType mediaType, int framePoolSize, Guid providerId)
        {
            this.gwMgr = gwMgr;
            this.mediaType = mediaType;

            // CreateReceiver reads this.mediaType, so the media type must be assigned before this
            // call.
            this.streamToken = this.gwMgr.AddStream(CreateReceiver(profileId), mediaType, OnDescribe, providerId);

            // A null or empty token makes the constructor throw before any listener is created.
            if (string.IsNullOrEmpty(this.streamToken))
                throw new Exception("MediaStream, AddStream return null token.");

            this.gwMgr.SetFrameRecordingPoolSize(this.streamToken, framePoolSize);

            var pubSub = this.gwMgr.GetFrameStreamPubSub(this.streamToken);

            if (pubSub == null)
                throw new Exception("stream framePubSub was not found");

            this.listener = new FramePubSubListener<MediaStream>(this, pubSub);

            // Set last, after the token, pool size and listener are all in place.
            this.ProfileId = profileId;
        }

        /// <summary>
        /// Starts a media stream.
        /// </summary>
        public void StartStream()
        {
            lock (currentLocker)
            {
                // A null listener means Dispose has run, so starting is refused with
                // ObjectDisposedException; otherwise the receiver is rebuilt before the stream
                // starts.
                if (this.listener != null)
                {
                    this.gwMgr.UpdateReceiver(this.streamToken, CreateReceiver(this.ProfileId));
                    this.gwMgr.StartStream(this.streamToken);
                }

                else
                    throw new ObjectDisposedException("listener", "MediaStream - StartStream, Error listener is null");
            }
        }

        /// <summary>
        /// Update a media stream.
        /// </summary>
        public void UpdateStream()
        {
            lock (currentLocker)
            {
                if (this.listener != null)
                {
                    // Same receiver rebuild as StartStream, without starting the stream.
                    this.gwMgr.UpdateReceiver(this.streamToken, CreateReceiver(this.ProfileId));
                }

                else
                    throw new ObjectDisposedException("listener", "MediaStream - StartStream, Error listener is null");
            }
        }

        /// <summary>
        /// Stops a media stream.
        /// </summary>
        public void StopStream()
        {
            lock (currentLocker)
            {
                // Uses only the token and does not check whether the listener was disposed.
                this.gwMgr.StopStream(this.streamToken);
            }
        }

        /// <summary>
        /// Disposes a media stream.
        /// </summary>
        public void Dispose()
        {
            // The listener is released under the lock, so a later StartStream or UpdateStream sees
            // null and throws.
            lock (currentLocker)
            {
                if (this.listener != null)
                {
                    this.listener.Dispose();
                    this.listener = null;
                }
            }

            // Clearing the token makes a second Dispose skip the gateway calls.
            if (this.streamToken != null)
            {
                this.gwMgr.StopStream(this.streamToken);
                this.gwMgr.RemoveStream(this.streamToken, OnDescribe);

                this.streamToken = null;
            }
        }
    }
}
