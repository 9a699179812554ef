using System;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.Types;
using JALNOBEX.Gateway.NVR;
using JALNOBEX.Log;

namespace JALNOBEX.NVR.Configurations.Devices
{
  /// <summary>
  /// Way to get intra pictures of the video for other class
  /// </summary>
  public class StreamIntraGrabber : IDisposable
  {
    /// <summary>
    /// One session per grabber; it is released with the grabber.
    /// </summary>
    readonly IntraLocatorSession session;

    /// <summary>
    /// Stream intra grabber c'tor
    /// </summary>
    /// <param name="profileId">the profile id of the intra request</param>
    /// <param name="providerId">the device provider type of the selected profile</param>
    public StreamIntraGrabber(Guid profileId, Guid providerId, ILogger log)
    {
      var gateway = TenantLocator.Resolve<BaseGateway>();
      // The gateway is resolved once here, so the session keeps the tenant's gateway of
      // construction time.
      session = new IntraLocatorSession(profileId, gateway, providerId, log);
    }
    /// <summary>
    /// The main function to get the frame
    /// </summary>
    /// <returns>composed frame (raw data) with type and size</returns>
    public async Task<ComposedFrameInfo> GetStreamIntra()
    {
      return await session.GetIntra();
    }

    /// <summary>
    /// Simple disposing pattern to free the intra locator session.
    /// </summary>
    public void Dispose()
    {
      // Null check covers disposal after a failed constructor.
      session?.Dispose();
    }
  }
  /// <summary>
  /// Frame details class, in order to return with more details regarding encoding & size 
  /// </summary>
  public class ComposedFrameInfo
  {
    public VideoEncodingType EncodingType;
    public int Size;
    public byte[] Buffer;
  }

}
