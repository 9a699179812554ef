using System;

namespace JALNOBEX.Onvif.Contract.DeviceIO
{
	[System.Serializable()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.17929")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(TypeName = "Capabilities", Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl")]
	public class Capabilities
	{

		private System.Xml.XmlElement[] anyField;

		private int videoSourcesField;

		private int videoOutputsField;

		private int audioSourcesField;

		private int audioOutputsField;

		private int relayOutputsField;

		private int serialPortsField;

		private int digitalInputsField;

		private bool digitalInputOptionsField;

		private System.Xml.XmlAttribute[] anyAttrField;

		public Capabilities()
		{
			this.videoSourcesField = 0;
			this.videoOutputsField = 0;
			this.audioSourcesField = 0;
			this.audioOutputsField = 0;
			this.relayOutputsField = 0;
			this.serialPortsField = 0;
			this.digitalInputsField = 0;
			this.digitalInputOptionsField = false;
		}

		/// <remarks/>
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

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(0)]
		public int VideoSources
		{
			get
			{
				return this.videoSourcesField;
			}
			set
			{
				this.videoSourcesField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(0)]
		public int VideoOutputs
		{
			get
			{
				return this.videoOutputsField;
			}
			set
			{
				this.videoOutputsField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(0)]
		public int AudioSources
		{
			get
			{
				return this.audioSourcesField;
			}
			set
			{
				this.audioSourcesField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(0)]
		public int AudioOutputs
		{
			get
			{
				return this.audioOutputsField;
			}
			set
			{
				this.audioOutputsField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(0)]
		public int RelayOutputs
		{
			get
			{
				return this.relayOutputsField;
			}
			set
			{
				this.relayOutputsField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(0)]
		public int SerialPorts
		{
			get
			{
				return this.serialPortsField;
			}
			set
			{
				this.serialPortsField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(0)]
		public int DigitalInputs
		{
			get
			{
				return this.digitalInputsField;
			}
			set
			{
				this.digitalInputsField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool DigitalInputOptions
		{
			get
			{
				return this.digitalInputOptionsField;
			}
			set
			{
				this.digitalInputOptionsField = value;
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
