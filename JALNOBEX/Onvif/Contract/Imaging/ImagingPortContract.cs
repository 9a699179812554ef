namespace JALNOBEX.Onvif.Contract.Imaging
{
	using JALNOBEX.Onvif.Contract.Types;
	using System;
	using System.CodeDom.Compiler;
	using System.ServiceModel;
	using JALNOBEX.WCF.Common.Dispatch;
	[System.ServiceModel.ServiceContractAttribute(Namespace = "http://www.onvif.org/ver20/imaging/wsdl", ConfigurationName="ImagingPort")]
	[JALNOBEX.WCF.Common.Dispatch.DispatchBySoapBodyAttribute()]
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	public interface ImagingPortContract
	{

		[OperationContract(Action="*")]
		System.ServiceModel.Channels.Message UnrecognizedMessageHandler(System.ServiceModel.Channels.Message msg);

		[OperationContract(Action="http://www.onvif.org/ver20/imaging/wsdl/GetServiceCapabilities")]
		[ServiceKnownType(typeof(MessageDescription))]
		[ServiceKnownType(typeof(ConfigurationEntity))]
		[ServiceKnownType(typeof(DeviceEntity))]
		[XmlSerializerFormat]
		[return: System.ServiceModel.MessageParameterAttribute(Name="Capabilities")]
		Capabilities GetServiceCapabilities();

		[OperationContract(Action="http://www.onvif.org/ver20/imaging/wsdl/GetImagingSettings")]
		[ServiceKnownType(typeof(MessageDescription))]
		[ServiceKnownType(typeof(ConfigurationEntity))]
		[ServiceKnownType(typeof(DeviceEntity))]
		[XmlSerializerFormat]
		[return: System.ServiceModel.MessageParameterAttribute(Name="ImagingSettings")]
		ImagingSettings20 GetImagingSettings(string VideoSourceToken);

		[OperationContract(Action="http://www.onvif.org/ver20/imaging/wsdl/SetImagingSettings")]
		[ServiceKnownType(typeof(MessageDescription))]
		[ServiceKnownType(typeof(ConfigurationEntity))]
		[ServiceKnownType(typeof(DeviceEntity))]
		[XmlSerializerFormat]
		void SetImagingSettings(string VideoSourceToken, ImagingSettings20 ImagingSettings, bool ForcePersistence);

		[OperationContract(Action="http://www.onvif.org/ver20/imaging/wsdl/GetOptions")]
		[ServiceKnownType(typeof(MessageDescription))]
		[ServiceKnownType(typeof(ConfigurationEntity))]
		[ServiceKnownType(typeof(DeviceEntity))]
		[XmlSerializerFormat]
		[return: System.ServiceModel.MessageParameterAttribute(Name="ImagingOptions")]
		ImagingOptions20 GetOptions(string VideoSourceToken);

		[OperationContract(Action="http://www.onvif.org/ver20/imaging/wsdl/Move")]
		[ServiceKnownType(typeof(MessageDescription))]
		[ServiceKnownType(typeof(ConfigurationEntity))]
		[ServiceKnownType(typeof(DeviceEntity))]
		[XmlSerializerFormat]
		void Move(string VideoSourceToken, FocusMove Focus);

		[OperationContract(Action="http://www.onvif.org/ver20/imaging/wsdl/GetMoveOptions")]
		[ServiceKnownType(typeof(MessageDescription))]
		[ServiceKnownType(typeof(ConfigurationEntity))]
		[ServiceKnownType(typeof(DeviceEntity))]
		[XmlSerializerFormat]
		[return: System.ServiceModel.MessageParameterAttribute(Name="MoveOptions")]
		MoveOptions20 GetMoveOptions(string VideoSourceToken);

		[OperationContract(Action="http://www.onvif.org/ver20/imaging/wsdl/FocusStop")]
		[ServiceKnownType(typeof(MessageDescription))]
		[ServiceKnownType(typeof(ConfigurationEntity))]
		[ServiceKnownType(typeof(DeviceEntity))]
		[XmlSerializerFormat]
		void Stop(string VideoSourceToken);

		[OperationContract(Action="http://www.onvif.org/ver20/imaging/wsdl/GetStatus")]
		[ServiceKnownType(typeof(MessageDescription))]
		[ServiceKnownType(typeof(ConfigurationEntity))]
		[ServiceKnownType(typeof(DeviceEntity))]
		[XmlSerializerFormat]
		[return: System.ServiceModel.MessageParameterAttribute(Name="Status")]
		ImagingStatus20 GetStatus(string VideoSourceToken);

		[OperationContract(Action="http://www.onvif.org/ver20/imaging/wsdl/GetPresets")]
		[ServiceKnownType(typeof(MessageDescription))]
		[ServiceKnownType(typeof(ConfigurationEntity))]
		[ServiceKnownType(typeof(DeviceEntity))]
		[XmlSerializerFormat]
		[return: System.ServiceModel.MessageParameterAttribute(Name="Preset")]
		GetPresetsResponse GetPresets(GetPresetsRequest request);

		[OperationContract(Action="http://www.onvif.org/ver20/imaging/wsdl/GetCurrentPreset")]
		[ServiceKnownType(typeof(MessageDescription))]
		[ServiceKnownType(typeof(ConfigurationEntity))]
		[ServiceKnownType(typeof(DeviceEntity))]
		[XmlSerializerFormat]
		[return: System.ServiceModel.MessageParameterAttribute(Name="Preset")]
		ImagingPreset GetCurrentPreset(string VideoSourceToken);

		[OperationContract(Action="http://www.onvif.org/ver20/imaging/wsdl/SetCurrentPreset")]
		[ServiceKnownType(typeof(MessageDescription))]
		[ServiceKnownType(typeof(ConfigurationEntity))]
		[ServiceKnownType(typeof(DeviceEntity))]
		[XmlSerializerFormat]
		void SetCurrentPreset(string VideoSourceToken, string PresetToken);
	}
}
