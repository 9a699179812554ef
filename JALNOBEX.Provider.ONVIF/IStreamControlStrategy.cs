/*
 * Starts and stops stream control asynchronously and raises onDescribe. Also declares the
 * OnStreamControlReady callback type, which takes session info.
 */
using JALNOBEX.Gateway.Providers.Contract;
using System.Threading.Tasks;

namespace JALNOBEX.Provider.ONVIF
{
    public delegate void OnStreamControlReady(JALNOBEX.NVR.Types.ControlSessionInfo sessinfo);

    interface IStreamControlStrategy
    {
        Task Start();
        Task Stop();

        event OnDescribe onDescribe;
    }
}
