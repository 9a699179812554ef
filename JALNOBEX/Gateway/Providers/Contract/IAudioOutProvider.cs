/*
 * Contract for sending audio to a device output: check whether the output exists, start a stream
 * with transport details, push raw buffers or whole frames, then stop.
 */
using System;
using System.Threading.Tasks;
using JALNOBEX.Common.Net;
using JALNOBEX.Common.Types;
using JALNOBEX.Log;
using JALNOBEX.NVR;

namespace JALNOBEX.Gateway.Providers.Contract
{
    public interface IAudioOutProvider
    {
        ILogger log { set; }

        Task<bool> CheckIfAudioOutExists(Uri uri, User user);

        Task<bool> StartStream(Uri uri, User user, TransportInfo transportInfo);

        void DispatchBuffer(byte[] buffer, int size);

        void DispatchFrame(Frame frame);

        Task<bool> StopStream();
    }
}
