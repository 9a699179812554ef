namespace JALNOBEX.Onvif.Contract.Events
{
  using JALNOBEX.Common.Events;
  using System.Threading.Tasks;
  using System.ServiceModel;
  using JALNOBEX.WCF.Common.Dispatch;

  /// <summary>
  /// This interface implements the capability and service contract for the ONVIF event service extensions.
  /// </summary>
  [ServiceContract(Namespace = "http://www.vendor.example/ver1/event/wsdl", ConfigurationName = "IEventServiceExtension")]
  [DispatchBySoapBody]
  public interface IEventServiceExtension
  {
    /// <summary>
    /// Get the available event options for all sources.
    /// </summary>
    /// <returns></returns>
    [OperationContract(
      Action = "http://www.vendor.example/ver1/event/wsdl/GetSourcesEventOptionsAsync",
      ReplyAction = "")]    
    Task<SourcesEventTypes[]> GetSourcesEventOptionsAsync();
  }
}
