namespace JALNOBEX.Onvif.Contract.Events
{
  using System;
  using System.CodeDom.Compiler;
  using System.Threading.Tasks;
  using System.ServiceModel;
  using System.Xml.Schema;
  using System.Xml.Serialization;
  using JALNOBEX.Onvif.Contract.Types;

  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
  [ServiceContract(Namespace="http://docs.oasis-open.org/wsn/bw-2", ConfigurationName="INotificationConsumer")]
  public interface INotificationConsumer
  {
    [OperationContract(IsOneWay=true, Action="http://docs.oasis-open.org/wsn/bw-2/NotificationConsumer/Notify")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExtensibleDocumented))]
    Task NotifyAsync(JALNOBEX.Onvif.Contract.Events.Notify1 request);
  }
}
