using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using JALNOBEX.Common.Errors;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Types;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Events
{
	/// <summary>
	/// Event holding object
	/// </summary>
	[JsonConverter(typeof(WebApiConverter))]
	[DataContract]
	public struct SystemEvent
	{
		/// <summary>
		/// These key strings are matched verbatim against KeyValue.Key. Changing a value breaks
		/// lookups in ExtraData that was already built.
		/// </summary>
		public const string ErrorCodeKey = "ErrorCode";
		public const string DescriptionKey = "Description";
		public const string PriotiryKey = "Priotiry";
		public const string UsernameKey = "Username";
		public const string NvrIdKey = "NvrId";
		public const string VolumeKey = "Volume";
		public const string XmlKey = "Xml";
		public const string TextKey = "Text";

		#region jalnoBex system event

		public const string JALNOBEX_SYSTEM_EVENT = "JALNOBEX-SystemEvent";

		// eventObject
		public const string EVENT_OBJECT_KEY = "Object";

		//------------------------
		// BatchRequestId
		//------------------------
		public const string BATCH_REQUEST_KEY = "RequestId";

		//------------------------
		// VERSION
		//------------------------
		public const string VERSION_KEY = "Version";

		//------------------------
		// RedundantNvrId
		//------------------------
		public const string RNVR_ID = "RNVRId";

		//------------------------
		// RNVRCluster Id
		//------------------------
		public const string RNVRCLUSTER_ID = "RNVRClusterId";

		//------------------------
		// EXTERNAL_EVENT_ID
		//------------------------
		public const string EXTERNAL_EVENT_ID = "ExternalEventId";

		//------------------------
		// EXTERNAL_SENSOR_ID
		//------------------------
		public const string EXTERNAL_SENSOR_ID = "ExternalSensorId";

		#endregion jalnoBex system event


		private static XmlSerializer serializer;
		private static XmlWriterSettings xmlWriterSettings;
		private static XmlSerializerNamespaces xmlSerializerNamespaces;


		/// <summary>
		/// Built once. The XmlSerializer(Type, Type[]) constructor generates an assembly per
		/// instance and does not reuse it, so creating one per call would keep loading new
		/// assemblies.
		/// </summary>
		static SystemEvent()
		{
			// Every public property is written except Targets and AggrigateEvents, which carry
			// XmlIgnore. Scope and KeepLastState are written here even though JSON omits them.
			serializer = new XmlSerializer(typeof(SystemEvent),
				new Type[] { typeof(EventOperation), typeof(EventType), typeof(EventState),
				typeof(SourceType), typeof(EventMode) }
			);
			// The empty namespace entry keeps the xmlns:xsi and xmlns:xsd attributes off the root.
			// With OmitXmlDeclaration the output starts directly at the element.
			xmlSerializerNamespaces = new XmlSerializerNamespaces(new[]
			{
				XmlQualifiedName.Empty
			});
			xmlWriterSettings = new XmlWriterSettings
			{
				OmitXmlDeclaration = true
			};

		}


		/// <summary>
		/// Gets or sets the operation.
		/// </summary>
		[DataMember]
		public EventOperation Operation { get; set; }


		/// <summary>
		/// Gets or sets the type of the event.
		/// </summary>
		[DataMember]
		public EventType EventType { get; set; }


		/// <summary>
		/// Gets or sets the type of the event mode.
		/// </summary>
		[DataMember]
		public EventMode EventMode { get; set; }


		/// <summary>
		/// Gets or sets the type of the source.
		/// </summary>
		[DataMember]
		public SourceType SourceType { get; set; }


		/// <summary>
		/// Gets or sets the source identifier.
		/// </summary>
		[DataMember]
		public Guid SourceId { get; set; }


		/// <summary>
		/// Gets or sets the state of the event.
		/// </summary>
		[DataMember]
		public EventState EventState { get; set; }


		/// <summary>
		/// Gets or sets the time.
		/// </summary>
		[DataMember]
		public DateTime Time { get; set; }


		/// <summary>
		/// Gets or sets the type of the origin.
		/// </summary>
		[DataMember]
		public OriginType OriginType { get; set; }


		/// <summary>
		/// Gets or sets the origin identifier.
		/// </summary>
		[DataMember]
		public Guid OriginId { get; set; }


		/// <summary>
		/// Gets or sets the extra data.
		/// </summary>
		[DataMember]
		public KeyValue[] ExtraData { get; set; }


		/// <summary>
		/// Gets or sets the event scope.
		/// </summary>
		[RequestIgnore]
		[ResponseIgnore]
		[JsonIgnore]
		[DataMember]
		public EventScope Scope { get; set; }


		/// <summary>
		/// Gets or sets a value indicating whether [keep last state].
		/// </summary>
		[RequestIgnore]
		[ResponseIgnore]
		[JsonIgnore]
		[DataMember]
		public bool KeepLastState { get; set; }


		/// <summary>
		/// Gets or sets the targets.
		/// </summary>
		[RequestIgnore]
		[ResponseIgnore]
		[JsonIgnore]
		[XmlIgnore]
		public EventTarget[] Targets { get; set; }


		/// <summary>
		/// Gets or sets the event aggrigators.
		/// </summary>
		[RequestIgnore]
		[ResponseIgnore]
		[JsonIgnore]
		[XmlIgnore]
		public IEnumerable<SystemEvent> AggrigateEvents { get; set; }

		/// <summary>
		/// Extract extended data as xml.
		/// </summary>
		public string ExtraDataXml
		{
			get
			{
				// Null ExtraData gives null, but an empty array gives "<root></root>".
				if (ExtraData == null)
					return null;

				// A non-empty Xml entry is returned as it is, and all other entries are ignored.
				var xmlData = ExtraData.FirstOrDefault(k => k.Key == XmlKey);
				if (!String.IsNullOrEmpty(xmlData.Value))
					return xmlData.Value;
				
				// Example: {Volume=3, Text=a} gives
				// "<root><Volume>3</Volume><Text>a</Text></root>".
				var sb = new StringBuilder("<root>");
				ExtraData.ForEach(i => sb.Append($"<{i.Key}>{System.Security.SecurityElement.Escape(i.Value)}</{i.Key}>"));
				sb.Append("</root>");
				return sb.ToString();
			}
		}


		/// <summary>
		/// Convert an object to xml string
		/// </summary>
		/// <returns></returns>
		public string ToXml()
		{
			using (var stringWriter = new StringWriter()) {
				using (var xmlTextWriter = XmlWriter.Create(stringWriter, xmlWriterSettings))
				{
					serializer.Serialize(xmlTextWriter, this, xmlSerializerNamespaces);
					return stringWriter.ToString();
				}
			}
		}



		/// <summary>
		/// Convert an xml string to object
		/// </summary>
		/// <param name="xml">The XML.</param>
		/// <returns></returns>
		public static SystemEvent FromXml(string xml)
		{
			// The input must have the root element ToXml writes. Otherwise Deserialize throws
			// InvalidOperationException.
			using (var stringReader = new StringReader(xml))
			{
				return (SystemEvent)serializer.Deserialize(stringReader);
			}
		}


		/// <summary>
		/// Attempts to extract a value from xml format by xpath
		/// </summary>
		/// <param name="xml"></param>
		/// <param name="xpath"></param>
		/// <returns></returns>
		public static string ExtractValue(string xml, string xpath)
		{
			// Malformed XML, a bad xpath or no matching node all end in the catch and return an
			// empty string. An element yields its InnerText, so nested markup is flattened.
			// Example: "/root/Volume" on "<root><Volume>3</Volume></root>" gives "3".
			try
			{
				var doc = new XmlDocument();
				doc.LoadXml(xml);

				var node = doc.SelectSingleNode(xpath);
				return node is XmlElement ? node.InnerText : node.Value;
			}
			catch
			{
				//ignofre, unable to parse xml
			}

			return string.Empty;
		}


		/// <summary>
		/// Returns a string representation of this object
		/// </summary>
		/// <param name="format">
		/// 's' showing the event is short format, meanings must be c lear to understand that
		/// this method can show less valueable properties than the default methods..
		/// </param>
		/// <returns></returns>
		public string ToString(string format)
		{
			// A null format throws. "s" is matched case-insensitively, and every other value gives
			// JSON. The short form reads "Scope. Operation. EventType. [EventState]. SourceType.
			// SourceId. EventMode. k=v;k=v".
			switch (format.ToLower())
			{
				case "s":
					return string.Format("{0}. {1}. {2}. [{3}]. {4}. {5}. {6}. {7}",
					    Scope, Operation, EventType, EventState, SourceType, SourceId, EventMode, this.ExtraDataAsString());
				case "v":
				default:
					return this.ToJson();
			}
		}


		/// <summary>
		/// The default string form is the JSON one.
		/// </summary>
		public override string ToString()
		{
            return ToString("v");
		}
	}
}
