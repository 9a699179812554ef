namespace JALNOBEX.Gateway.NVR
{
    using System;
    using System.Threading;
    using JALNOBEX.NVR;

    /// <summary>
    /// Subscribes an owner to a FramePubSub and passes each frame and the end of the stream on
    /// with the owner attached, until disposed.
    /// </summary>
    public class FramePubSubListener<T> : IDisposable
    {
        private readonly T owner;
        private FramePubSub pubSub;

        public event Action<T, Frame> onFrame;
        public event Action<T> onTerminate;

        public FramePubSubListener(T owner, FramePubSub pubSub)
        {
            this.owner = owner;
            this.pubSub = pubSub;
            pubSub.onFrame += OnFrame;
            pubSub.onTerminate += OnTerminate;
        }

        private void OnFrame(Frame frame)
        {
            onFrame?.Invoke(owner, frame);
        }

        private void OnTerminate()
        {
            onTerminate?.Invoke(owner);
        }

        public void Dispose()
        {
            var source = Interlocked.Exchange(ref pubSub, null);
            if (source == null)
                return;
            source.onFrame -= OnFrame;
            source.onTerminate -= OnTerminate;
        }
    }
}
