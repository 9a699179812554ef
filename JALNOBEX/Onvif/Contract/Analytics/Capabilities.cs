using System;
using System.ComponentModel;

namespace JALNOBEX.Onvif.Contract.Analytics
{
	[System.Serializable()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.17929")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(TypeName = "Capabilities", Namespace = "http://www.onvif.org/ver20/analytics/wsdl")]
	public class Capabilities
	{

		private System.Xml.XmlElement[] anyField;

		private bool ruleSupportField;

		private bool ruleSupportFieldSpecified;

		private bool analyticsModuleSupportField;

		private bool analyticsModuleSupportFieldSpecified;

		private bool cellBasedSceneDescriptionSupportedField;

		private bool cellBasedSceneDescriptionSupportedFieldSpecified;

		private bool ruleOptionsSupportedField;

		private bool ruleOptionsSupportedFieldSpecified;

		private System.Xml.XmlAttribute[] anyAttrField;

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
		public bool RuleSupport
		{
			get
			{
				return this.ruleSupportField;
			}
			set
			{
				this.ruleSupportField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool RuleSupportSpecified
		{
			get
			{
				return this.ruleSupportFieldSpecified;
			}
			set
			{
				this.ruleSupportFieldSpecified = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool AnalyticsModuleSupport
		{
			get
			{
				return this.analyticsModuleSupportField;
			}
			set
			{
				this.analyticsModuleSupportField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool AnalyticsModuleSupportSpecified
		{
			get
			{
				return this.analyticsModuleSupportFieldSpecified;
			}
			set
			{
				this.analyticsModuleSupportFieldSpecified = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool CellBasedSceneDescriptionSupported
		{
			get
			{
				return this.cellBasedSceneDescriptionSupportedField;
			}
			set
			{
				this.cellBasedSceneDescriptionSupportedField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool CellBasedSceneDescriptionSupportedSpecified
		{
			get
			{
				return this.cellBasedSceneDescriptionSupportedFieldSpecified;
			}
			set
			{
				this.cellBasedSceneDescriptionSupportedFieldSpecified = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool RuleOptionsSupported
		{
			get
			{
				return this.ruleOptionsSupportedField;
			}
			set
			{
				this.ruleOptionsSupportedField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool RuleOptionsSupportedSpecified
		{
			get
			{
				return this.ruleOptionsSupportedFieldSpecified;
			}
			set
			{
				this.ruleOptionsSupportedFieldSpecified = value;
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

		public Capabilities()
		{
		}
	}
}
