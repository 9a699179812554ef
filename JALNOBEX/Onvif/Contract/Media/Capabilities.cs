namespace JALNOBEX.Onvif.Contract.Media {
    using System.Xml.Serialization;
    using JALNOBEX.Onvif.Contract.Types;

    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Capabilities", Namespace="http://www.onvif.org/ver10/media/wsdl")]
    public class Capabilities
    {
        
        private ProfileCapabilities1 profileCapabilitiesField;
        
        private StreamingCapabilities streamingCapabilitiesField;
        
        private System.Xml.XmlElement[] anyField;
        
        private bool snapshotUriField;
        
        private bool snapshotUriFieldSpecified;
        
        private bool rotationField;
        
        private bool rotationFieldSpecified;
        
        private bool videoSourceModeField;
        
        private bool videoSourceModeFieldSpecified;
        
        private bool oSDField;
        
        private bool oSDFieldSpecified;
        
        private bool eXICompressionField;
        
        private bool eXICompressionFieldSpecified;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ProfileCapabilities1 ProfileCapabilities
        {
            get
            {
                return this.profileCapabilitiesField;
            }
            set
            {
                this.profileCapabilitiesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public StreamingCapabilities StreamingCapabilities
        {
            get
            {
                return this.streamingCapabilitiesField;
            }
            set
            {
                this.streamingCapabilitiesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool SnapshotUri
        {
            get
            {
                return this.snapshotUriField;
            }
            set
            {
                this.snapshotUriField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SnapshotUriSpecified
        {
            get
            {
                return this.snapshotUriFieldSpecified;
            }
            set
            {
                this.snapshotUriFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Rotation
        {
            get
            {
                return this.rotationField;
            }
            set
            {
                this.rotationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RotationSpecified
        {
            get
            {
                return this.rotationFieldSpecified;
            }
            set
            {
                this.rotationFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool VideoSourceMode
        {
            get
            {
                return this.videoSourceModeField;
            }
            set
            {
                this.videoSourceModeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VideoSourceModeSpecified
        {
            get
            {
                return this.videoSourceModeFieldSpecified;
            }
            set
            {
                this.videoSourceModeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool OSD
        {
            get
            {
                return this.oSDField;
            }
            set
            {
                this.oSDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OSDSpecified
        {
            get
            {
                return this.oSDFieldSpecified;
            }
            set
            {
                this.oSDFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool EXICompression
        {
            get
            {
                return this.eXICompressionField;
            }
            set
            {
                this.eXICompressionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EXICompressionSpecified
        {
            get
            {
                return this.eXICompressionFieldSpecified;
            }
            set
            {
                this.eXICompressionFieldSpecified = value;
            }
        }
        
        /// <remarks/>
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
