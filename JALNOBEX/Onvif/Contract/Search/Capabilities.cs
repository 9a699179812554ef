namespace JALNOBEX.Onvif.Contract.Search
{
    using System.Xml.Serialization;
    using System;

    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Capabilities", Namespace="http://www.onvif.org/ver10/search/wsdl")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.17929")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Capabilities {
        
        private System.Xml.XmlElement[] anyField;
        
        private bool metadataSearchField;
        
        private bool metadataSearchFieldSpecified;
        
        private bool generalStartEventsField;
        
        private bool generalStartEventsFieldSpecified;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool MetadataSearch {
            get {
                return this.metadataSearchField;
            }
            set {
                this.metadataSearchField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MetadataSearchSpecified {
            get {
                return this.metadataSearchFieldSpecified;
            }
            set {
                this.metadataSearchFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool GeneralStartEvents {
            get {
                return this.generalStartEventsField;
            }
            set {
                this.generalStartEventsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GeneralStartEventsSpecified {
            get {
                return this.generalStartEventsFieldSpecified;
            }
            set {
                this.generalStartEventsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
    }
}
