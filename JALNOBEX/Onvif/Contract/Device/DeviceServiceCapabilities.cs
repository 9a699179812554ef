using System;

namespace JALNOBEX.Onvif.Contract.Device
{
	[System.Serializable()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.17929")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(TypeName = "Capabilities", Namespace = "http://www.onvif.org/ver10/device/wsdl")]
	public class DeviceServiceCapabilities
	{

		private JALNOBEX.Onvif.Contract.Types.NetworkCapabilities networkField;

		private JALNOBEX.Onvif.Contract.Types.SecurityCapabilities securityField;

		private JALNOBEX.Onvif.Contract.Types.SystemCapabilities systemField;

		private JALNOBEX.Onvif.Contract.Types.MiscCapabilities miscField;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 0)]
		public JALNOBEX.Onvif.Contract.Types.NetworkCapabilities Network
		{
			get
			{
				return this.networkField;
			}
			set
			{
				this.networkField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 1)]
		public JALNOBEX.Onvif.Contract.Types.SecurityCapabilities Security
		{
			get
			{
				return this.securityField;
			}
			set
			{
				this.securityField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 2)]
		public JALNOBEX.Onvif.Contract.Types.SystemCapabilities System
		{
			get
			{
				return this.systemField;
			}
			set
			{
				this.systemField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order = 3)]
		public JALNOBEX.Onvif.Contract.Types.MiscCapabilities Misc
		{
			get
			{
				return this.miscField;
			}
			set
			{
				this.miscField = value;
			}
		}


		#region "Constructors"

		public DeviceServiceCapabilities() : base()
		{
		}

		#endregion
	}
}
