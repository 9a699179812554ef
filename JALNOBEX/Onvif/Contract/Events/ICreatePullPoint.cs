namespace JALNOBEX.Onvif.Contract.Events
{
  using JALNOBEX.Onvif.Contract.Types;
  using Wcf=System.ServiceModel;
  using System;
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
  [System.ServiceModel.ServiceContractAttribute(Namespace="http://docs.oasis-open.org/wsn/bw-2", ConfigurationName="ICreatePullPoint")]
  public interface ICreatePullPoint
  {
    [System.ServiceModel.OperationContractAttribute(Action="http://docs.oasis-open.org/wsn/bw-2/CreatePullPoint/CreatePullPointRequest", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(JALNOBEX.Onvif.Contract.Events.docs.oasisopen.org.wsn.b2.UnableToCreatePullPointFaultType), Action="http://docs.oasis-open.org/wsn/bw-2/CreatePullPoint/CreatePullPointRequest", Name="UnableToCreatePullPointFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
    [Wcf::XmlSerializerFormat]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExtensibleDocumented))]
    System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Events.CreatePullPointResponse1> CreatePullPointAsync(JALNOBEX.Onvif.Contract.Events.CreatePullPointRequest request);
  }
}
