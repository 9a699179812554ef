namespace JALNOBEX.Onvif.Contract.Imaging
{
    using System.Xml.Serialization;
    using System.Threading.Tasks;
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.ComponentModel;

    [DebuggerStepThrough()]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ImagingPortClient : System.ServiceModel.ClientBase<AsyncImagingPortContract>, AsyncImagingPortContract
    {
        public ImagingPortClient()
        {
        }
        
        public ImagingPortClient(string endpointConfigurationName)
            : base(endpointConfigurationName)
        {
        }
        
        public ImagingPortClient(string endpointConfigurationName, string remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public ImagingPortClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public ImagingPortClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }
        
        public Task<Capabilities> GetServiceCapabilities()
        {
            return base.Channel.GetServiceCapabilities();
        }
        
        public Task<Types.ImagingSettings20> GetImagingSettings(string VideoSourceToken)
        {
            return base.Channel.GetImagingSettings(VideoSourceToken);
        }
        
        public Task SetImagingSettings(string VideoSourceToken, JALNOBEX.Onvif.Contract.Types.ImagingSettings20 ImagingSettings, bool ForcePersistence)
        {
            return base.Channel.SetImagingSettings(VideoSourceToken, ImagingSettings, ForcePersistence);
        }
        
        public Task<Types.ImagingOptions20> GetOptions(string VideoSourceToken)
        {
            return base.Channel.GetOptions(VideoSourceToken);
        }
        
        public Task Move(string VideoSourceToken, JALNOBEX.Onvif.Contract.Types.FocusMove Focus)
        {
            return base.Channel.Move(VideoSourceToken, Focus);
        }
        
        public Task<Types.MoveOptions20> GetMoveOptions(string VideoSourceToken)
        {
            return base.Channel.GetMoveOptions(VideoSourceToken);
        }
        
        public Task Stop(string VideoSourceToken)
        {
            return base.Channel.Stop(VideoSourceToken);
        }
        
        public Task<Types.ImagingStatus20> GetStatus(string VideoSourceToken)
        {
            return base.Channel.GetStatus(VideoSourceToken);
        }
        
        public Task<JALNOBEX.Onvif.Contract.Types.GetPresetsResponse> GetPresets(JALNOBEX.Onvif.Contract.Types.GetPresetsRequest request)
        {
            return base.Channel.GetPresets(request);
        }
        
        public Task<Types.ImagingPreset> GetCurrentPreset(string VideoSourceToken)
        {
            return base.Channel.GetCurrentPreset(VideoSourceToken);
        }
        
        public Task SetCurrentPreset(string VideoSourceToken, string PresetToken)
        {
            return base.Channel.SetCurrentPreset(VideoSourceToken, PresetToken);
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Capabilities", Namespace="http://www.onvif.org/ver20/imaging/wsdl")]
    public class Capabilities
    {
        private System.Xml.XmlElement[] anyField;
        
        private bool imageStabilizationField;
        
        private bool imageStabilizationFieldSpecified;
        
        private bool presetsField;
        
        private bool presetsFieldSpecified;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any
        {
            get
            {
                return this.anyField;
            }
            set
            {
                this.anyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ImageStabilization
        {
            get
            {
                return this.imageStabilizationField;
            }
            set
            {
                this.imageStabilizationField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ImageStabilizationSpecified
        {
            get
            {
                return this.imageStabilizationFieldSpecified;
            }
            set
            {
                this.imageStabilizationFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Presets
        {
            get
            {
                return this.presetsField;
            }
            set
            {
                this.presetsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PresetsSpecified
        {
            get
            {
                return this.presetsFieldSpecified;
            }
            set
            {
                this.presetsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr
        {
            get
            {
                return this.anyAttrField;
            }
            set
            {
                this.anyAttrField = value;
            }
        }
    }
}
