namespace JALNOBEX.Onvif.Contract.Imaging
{
	using JALNOBEX.Onvif.Contract.Types;
	using System;
	using System.Threading.Tasks;
	using System.CodeDom.Compiler;
	using System.ServiceModel;
	using JALNOBEX.WCF.Common.Dispatch;
	[System.ServiceModel.ServiceContractAttribute(Namespace = "http://www.onvif.org/ver20/imaging/wsdl", ConfigurationName = "ImagingPort")]
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	public interface AsyncImagingPortContract
	{
		[OperationContract(Action = "http://www.onvif.org/ver20/imaging/wsdl/GetServiceCapabilities")]
		[return: MessageParameter(Name = "Capabilities")]
		[ServiceKnownType(typeof(MessageDescription))]
		[ServiceKnownType(typeof(ConfigurationEntity))]
		[ServiceKnownType(typeof(DeviceEntity))]
		[XmlSerializerFormat]
		Task<Capabilities> GetServiceCapabilities();

		[OperationContract(Action = "http://www.onvif.org/ver20/imaging/wsdl/GetImagingSettings")]
		[return: MessageParameter(Name = "ImagingSettings")]
		[ServiceKnownType(typeof(MessageDescription))]
		[ServiceKnownType(typeof(ConfigurationEntity))]
		[ServiceKnownType(typeof(DeviceEntity))]
		[XmlSerializerFormat]
		Task<ImagingSettings20> GetImagingSettings(string VideoSourceToken);

		[OperationContract(Action = "http://www.onvif.org/ver20/imaging/wsdl/SetImagingSettings")]
		[ServiceKnownType(typeof(MessageDescription))]
		[ServiceKnownType(typeof(ConfigurationEntity))]
		[ServiceKnownType(typeof(DeviceEntity))]
		[XmlSerializerFormat]
		Task SetImagingSettings(string VideoSourceToken, ImagingSettings20 ImagingSettings, bool ForcePersistence);

		[OperationContract(Action = "http://www.onvif.org/ver20/imaging/wsdl/GetOptions")]
		[return: MessageParameter(Name = "ImagingOptions")]
		[ServiceKnownType(typeof(MessageDescription))]
		[ServiceKnownType(typeof(ConfigurationEntity))]
		[ServiceKnownType(typeof(DeviceEntity))]
		[XmlSerializerFormat]
		Task<ImagingOptions20> GetOptions(string VideoSourceToken);

		[OperationContract(Action = "http://www.onvif.org/ver20/imaging/wsdl/Move")]
		[ServiceKnownType(typeof(MessageDescription))]
		[ServiceKnownType(typeof(ConfigurationEntity))]
		[ServiceKnownType(typeof(DeviceEntity))]
		[XmlSerializerFormat]
		Task Move(string VideoSourceToken, FocusMove Focus);

		[OperationContract(Action = "http://www.onvif.org/ver20/imaging/wsdl/GetMoveOptions")]
		[return: MessageParameter(Name = "MoveOptions")]
		[ServiceKnownType(typeof(MessageDescription))]
		[ServiceKnownType(typeof(ConfigurationEntity))]
		[ServiceKnownType(typeof(DeviceEntity))]
		[XmlSerializerFormat]
		Task<MoveOptions20> GetMoveOptions(string VideoSourceToken);

		[OperationContract(Action = "http://www.onvif.org/ver20/imaging/wsdl/FocusStop")]
		[ServiceKnownType(typeof(MessageDescription))]
		[ServiceKnownType(typeof(ConfigurationEntity))]
		[ServiceKnownType(typeof(DeviceEntity))]
		[XmlSerializerFormat]
		Task Stop(string VideoSourceToken);

		[OperationContract(Action = "http://www.onvif.org/ver20/imaging/wsdl/GetStatus")]
		[return: MessageParameter(Name = "Status")]
		[ServiceKnownType(typeof(MessageDescription))]
		[ServiceKnownType(typeof(ConfigurationEntity))]
		[ServiceKnownType(typeof(DeviceEntity))]
		[XmlSerializerFormat]
		Task<ImagingStatus20> GetStatus(string VideoSourceToken);

		[OperationContract(Action = "http://www.onvif.org/ver20/imaging/wsdl/GetPresets")]
		[return: MessageParameter(Name = "Preset")]
		[ServiceKnownType(typeof(MessageDescription))]
		[ServiceKnownType(typeof(ConfigurationEntity))]
		[ServiceKnownType(typeof(DeviceEntity))]
		[XmlSerializerFormat]
		Task<GetPresetsResponse> GetPresets(GetPresetsRequest request);

		[OperationContract(Action = "http://www.onvif.org/ver20/imaging/wsdl/GetCurrentPreset")]
		[return: MessageParameter(Name = "Preset")]
		[ServiceKnownType(typeof(MessageDescription))]
		[ServiceKnownType(typeof(ConfigurationEntity))]
		[ServiceKnownType(typeof(DeviceEntity))]
		[XmlSerializerFormat]
		Task<ImagingPreset> GetCurrentPreset(string VideoSourceToken);

		[OperationContract(Action = "http://www.onvif.org/ver20/imaging/wsdl/SetCurrentPreset")]
		[ServiceKnownType(typeof(MessageDescription))]
		[ServiceKnownType(typeof(ConfigurationEntity))]
		[ServiceKnownType(typeof(DeviceEntity))]
		[XmlSerializerFormat]
		Task SetCurrentPreset(string VideoSourceToken, string PresetToken);
	}
}
