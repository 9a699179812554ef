/*
 * Contract for receiving a media stream. StartStream takes a frame factory, URL, user, media type
 * and transport. Results arrive through onDescribe, onFrame and onAbort, and system events come
 * through the inherited onEvent.
 */
using System;
using System.Threading.Tasks;

using JALNOBEX.Log;
using JALNOBEX.NVR;
using JALNOBEX.Common.Net;
using JALNOBEX.Common.Types;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Gateway.Providers.Contract
{
    public delegate void OnDescribe(StreamDescribeData describeData);

    public delegate void OnFrame(Frame frame);

    public delegate void OnAbort(Boolean wasStoped);

    public interface IStreamProvider : IBaseEventProvider
    {
        ILogger log { set; }

        event OnDescribe onDescribe;

        event OnFrame onFrame;

        event OnAbort onAbort;

        Task StartStream(IFrameFactory factory, Uri url, User user, MediaType mediaType, TransportInfo transportInfo);

        Task StopStream();

        ControlSessionInfo GetSessionInfo(Uri url, User user);

        DateTime GetLastReceiveTime();
    }
}
