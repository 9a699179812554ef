namespace JALNOBEX.Onvif.Contract.Discovery
{
  using JALNOBEX.Onvif.Contract.Types;
  using System;
  using System.ServiceModel;
  using System.Xml.Serialization;
  using Wcf=System.ServiceModel.Channels;
  using WcfUtilities=JALNOBEX.WCF.Common.Dispatch;
  using Common = JALNOBEX.NVR.Types;

  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
  [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.onvif.org/ver10/network/wsdl", ConfigurationName="DiscoveryLookupPort")]
  public interface DiscoveryLookupPortContract
  {
    [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/network/wsdl/Probe")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
    JALNOBEX.Onvif.Contract.Types.ProbeResponse Probe(JALNOBEX.Onvif.Contract.Types.ProbeRequest request);
  }
}

namespace JALNOBEX.Onvif.Contract.Discovery
{
  using JALNOBEX.Onvif.Contract.Types;
  using System;
  using System.ServiceModel;
  using System.Xml.Serialization;
  using Wcf=System.ServiceModel.Channels;
  using WcfUtilities=JALNOBEX.WCF.Common.Dispatch;
  using Common = JALNOBEX.NVR.Types;

  [WcfUtilities::DispatchBySoapBody]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
  [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.onvif.org/ver10/network/wsdl", ConfigurationName="RemoteDiscoveryPort")]
  public interface RemoteDiscoveryPortContract
  {
    [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/network/wsdl/Hello")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
    JALNOBEX.Onvif.Contract.Types.HelloResponse Hello(JALNOBEX.Onvif.Contract.Types.HelloRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/network/wsdl/Bye")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
    JALNOBEX.Onvif.Contract.Types.ByeResponse Bye(JALNOBEX.Onvif.Contract.Types.ByeRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="*")]
    Wcf::Message UnrecognizedMessageHandler(Wcf::Message msg);
  }
}
