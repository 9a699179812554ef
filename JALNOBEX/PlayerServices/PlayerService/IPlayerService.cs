using System.ServiceModel;
using System.Threading.Tasks;
using JALNOBEX.Common.Types;

namespace JALNOBEX.PlayerServices.PlayerService
{
    /// <summary>
    /// Contract of the PlayerServices process reached over a named pipe: it turns an encoded frame
    /// into an image and calls back the clients registered for notifications.
    /// </summary>
    [ServiceContract(CallbackContract = typeof(IPlayerServiceCallback))]
    public interface IPlayerService
    {
        [OperationContract]
        Task<byte[]> GetImageFromFrameBuffer(byte[] buffer, int actualSize, VideoEncodingType encoding, int width, int height);

        [OperationContract]
        void RegisterForNotifications();
    }

    /// <summary>
    /// Notifications the PlayerServices process sends back to a registered client.
    /// </summary>
    public interface IPlayerServiceCallback
    {
        [OperationContract(IsOneWay = true)]
        void Finished(int code);
    }
}
