namespace JALNOBEX.Gateway.NVR
{
    using System;
    using JALNOBEX.NVR;

    /// <summary>
    /// Hands every frame of one stream to the listeners subscribed to it, on the submitting
    /// thread, and tells them when the stream ends.
    /// </summary>
    public class FramePubSub
    {
        public event Action<Frame> onFrame;
        public event Action onTerminate;

        public void SubmitItem(Frame frame)
        {
            onFrame?.Invoke(frame);
        }

        public void Terminate()
        {
            onTerminate?.Invoke();
        }
    }
}
