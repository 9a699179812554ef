namespace JALNOBEX.Onvif.Contract.Recording
{
    using System.Xml.Serialization;
    using System;

    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "Capabilities", Namespace = "http://www.onvif.org/ver10/recording/wsdl")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.17929")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Capabilities
    {

        private System.Xml.XmlElement[] anyField;

        private bool dynamicRecordingsField;

        private bool dynamicRecordingsFieldSpecified;

        private bool dynamicTracksField;

        private bool dynamicTracksFieldSpecified;

        private string[] encodingField;

        private float maxRateField;

        private bool maxRateFieldSpecified;

        private float maxTotalRateField;

        private bool maxTotalRateFieldSpecified;

        private float maxRecordingsField;

        private bool maxRecordingsFieldSpecified;

        private int maxRecordingJobsField;

        private bool maxRecordingJobsFieldSpecified;

        private bool optionsField;

        private bool optionsFieldSpecified;

        private bool metadataRecordingField;

        private bool metadataRecordingFieldSpecified;

        private string[] supportedExportFileFormatsField;

        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlAnyElementAttribute(Order = 0)]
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
        public bool DynamicRecordings
        {
            get
            {
                return this.dynamicRecordingsField;
            }
            set
            {
                this.dynamicRecordingsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DynamicRecordingsSpecified
        {
            get
            {
                return this.dynamicRecordingsFieldSpecified;
            }
            set
            {
                this.dynamicRecordingsFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool DynamicTracks
        {
            get
            {
                return this.dynamicTracksField;
            }
            set
            {
                this.dynamicTracksField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DynamicTracksSpecified
        {
            get
            {
                return this.dynamicTracksFieldSpecified;
            }
            set
            {
                this.dynamicTracksFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string[] Encoding
        {
            get
            {
                return this.encodingField;
            }
            set
            {
                this.encodingField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float MaxRate
        {
            get
            {
                return this.maxRateField;
            }
            set
            {
                this.maxRateField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxRateSpecified
        {
            get
            {
                return this.maxRateFieldSpecified;
            }
            set
            {
                this.maxRateFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float MaxTotalRate
        {
            get
            {
                return this.maxTotalRateField;
            }
            set
            {
                this.maxTotalRateField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxTotalRateSpecified
        {
            get
            {
                return this.maxTotalRateFieldSpecified;
            }
            set
            {
                this.maxTotalRateFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float MaxRecordings
        {
            get
            {
                return this.maxRecordingsField;
            }
            set
            {
                this.maxRecordingsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxRecordingsSpecified
        {
            get
            {
                return this.maxRecordingsFieldSpecified;
            }
            set
            {
                this.maxRecordingsFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int MaxRecordingJobs
        {
            get
            {
                return this.maxRecordingJobsField;
            }
            set
            {
                this.maxRecordingJobsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxRecordingJobsSpecified
        {
            get
            {
                return this.maxRecordingJobsFieldSpecified;
            }
            set
            {
                this.maxRecordingJobsFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Options
        {
            get
            {
                return this.optionsField;
            }
            set
            {
                this.optionsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OptionsSpecified
        {
            get
            {
                return this.optionsFieldSpecified;
            }
            set
            {
                this.optionsFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool MetadataRecording
        {
            get
            {
                return this.metadataRecordingField;
            }
            set
            {
                this.metadataRecordingField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MetadataRecordingSpecified
        {
            get
            {
                return this.metadataRecordingFieldSpecified;
            }
            set
            {
                this.metadataRecordingFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string[] SupportedExportFileFormats
        {
            get
            {
                return this.supportedExportFileFormatsField;
            }
            set
            {
                this.supportedExportFileFormatsField = value;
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
