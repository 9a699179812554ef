/*
 * Stores the event topic map as an XML file and reads it back. The constructor takes the file path
 * from configuration. If none is set, it falls back to EventMapping\EventMapper.xml under the web
 * root or the calling assembly's folder. WriteTopics turns TopicMapItem records into the
 * attribute-only TopicMapXml form, sorts them by model name and overwrites the file; ReadTopics
 * reverses this. Both methods log any exception and return without rethrowing, so a failure shows
 * only in the log and, for reads, in a short or empty list.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using JALNOBEX.Configurations;
using JALNOBEX.Log;
using System.Xml.Serialization;

namespace JALNOBEX.Common.Events
{
    public class EventTopicsMapFile
    {
        public string FilePath { get; private set; }
        ILogger log;
        /// <summary>
        /// Both the serializer and the deserializer use this root element name, so they must match
        /// or reading fails.
        /// </summary>
        string ELEMENT_NAME = "TopicsMap";

        public EventTopicsMapFile()
        {
            log = TenantLocator.ResolveLog("Common.Events.Topics"); 
            FilePath = Configuration.Get<string>(@"Configuration/NVR/Events/MapperFile", null);

            // The fallback applies only when the configured value is missing or empty.
            if (string.IsNullOrEmpty(FilePath))
            {
                string basePath;

                //Get web or host path...
                if (HttpContext.Current != null)
                {
                    // Within an ASP.NET request, the base path comes from MapPath; outside one, it
                    // is the folder of the assembly that called this constructor.
                    basePath = HttpContext.Current.Server.MapPath(string.Empty);
                }
                else
                {
                    basePath = Path.GetDirectoryName(Assembly.GetCallingAssembly().Location);
                }

                // For example, a base path of C:\app gives C:\app\EventMapping\EventMapper.xml.
                FilePath = Path.Combine(basePath, @"EventMapping\EventMapper.xml");

                log.Write(LogLevel.Warn, "EventTopicsMapper: Path to mapper file in the configuration.reposity was not found. Path: Configuration/NVR/Events/MapperFile.{0}Using fallback file path: {1}", System.Environment.NewLine, FilePath);

                if (!File.Exists(FilePath))
                {
                    // A missing fallback file is only logged; construction still completes, and
                    // ReadTopics later returns an empty list.
                    log.Write(LogLevel.Fatal, "EventTopicsMapper: Fallback mapper file: '{1}' was not found.", System.Environment.NewLine, FilePath);
                }
            }
        }

        public void WriteTopics(TopicMapItem[] newTopics)
        {
            ILogger log = TenantLocator.ResolveLog("Common.Events.Topics"); 

            log.Write(LogLevel.Info, string.Format("Writing event topics map to file '{0}'...", FilePath));

            try
            {
                string folder = Path.GetDirectoryName(FilePath);
                // Creates the folder first so that StreamWriter can open the file inside it.
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }

                XmlSerializer serializer = new XmlSerializer(typeof(TopicMapXml[]), new XmlRootAttribute
                {
                    ElementName = ELEMENT_NAME
                });

                // StreamWriter replaces any existing file content.
                using (StreamWriter streamWriter = new StreamWriter(FilePath))
                {
                    // OrderBy is a stable sort, so entries with equal model names keep their input
                    // order. A null array throws here, and the catch below handles it.
                    var topics = newTopics.OrderBy(kv => kv.modelName).Select(kv => new TopicMapXml()
                        {
                            ModelName = kv.modelName,
                            Topic = kv.topic,
                            SourceName = kv.sourceName,
                            KeyName = kv.keyName,
                            DataName = kv.dataName,
                            IncludeData = kv.includeData,
                            StateOnValue = kv.stateOnValue,
                            StateOffValue = kv.stateOffValue,
                            EventMode = kv.eventMode,
                            EventType = kv.eventType,
                            SourceType = kv.sourceType
                        });

                    serializer.Serialize(streamWriter, topics.ToArray());
                    streamWriter.Flush();
                }

                log.Write(LogLevel.Info, string.Format("Writing event topics map to file '{0}'. Done.", FilePath));
            }
            catch (System.Exception ex)
            {
                // The error is logged at Info level and not rethrown, so the caller gets no sign
                // that the write failed.
                log.Info(string.Format("Writing event topics map to file '{0}'. Failed. ", FilePath), ex);
            }
        }

        public System.Collections.Generic.List<TopicMapItem> ReadTopics()
        {
            System.Collections.Generic.List<TopicMapItem> items = new System.Collections.Generic.List<TopicMapItem>();
            ILogger log = TenantLocator.ResolveLog("Common.Events.Topics"); 

            log.Write(LogLevel.Info, string.Format("Loaindg event topics from file '{0}'...", FilePath));

            try
            {
                // A missing file is logged as Fatal, but the method returns an empty list instead
                // of throwing.
                if (!File.Exists(FilePath))
                {
                    log.Write(LogLevel.Fatal, string.Format("Loaindg event topics. File not found: '{0}'.", FilePath));
                    return items;
                }

                // Create an instance of the XmlSerializer class;
                // specify the type of object to be deserialized
                TopicMapXml[] topicMapsXml = null; 
                var serializer = new XmlSerializer(typeof(TopicMapXml[]), new XmlRootAttribute() 
                { 
                    ElementName = ELEMENT_NAME 
                }); 


                using (StreamReader streamReader = new StreamReader(FilePath))
                {
                    // A file whose root element is not TopicsMap makes Deserialize throw, which
                    // the catch below handles.
                    topicMapsXml = ((TopicMapXml[])serializer.Deserialize(streamReader)).ToArray();
                }

                // The TopicMapItem constructor takes EventMode before IncludeData, which differs
                // from the field order of TopicMapXml.
                items.AddRange(topicMapsXml.Select(keyVal => new TopicMapItem(keyVal.ModelName, keyVal.Topic, keyVal.SourceName, keyVal.KeyName, keyVal.DataName, keyVal.StateOnValue, keyVal.StateOffValue, keyVal.EventMode, 
                    keyVal.IncludeData, keyVal.EventType, keyVal.SourceType)));

                log.Write(LogLevel.Info, "Loaindg event topics from file. Done.");
            }
            catch (System.Exception ex)
            {
                log.Info(string.Format("Loaindg event topics from file '{0}' failed. ", FilePath), ex);
            }

            return items;
        }

        /// <summary>
        /// Flat file shape: each field is an XML attribute, and enums are written by name, giving
        /// one element per map entry under the TopicsMap root.
        /// </summary>
        public class TopicMapXml
        {
            [XmlAttribute]
            public string ModelName;
            [XmlAttribute]
            public string Topic;
            [XmlAttribute]
            public string SourceName;
            [XmlAttribute]
            public string DataName;
            [XmlAttribute]
            public string KeyName;
            [XmlAttribute]
            public string StateOnValue;
            [XmlAttribute]
            public string StateOffValue;
            [XmlAttribute]
            public EventMode EventMode;
            [XmlAttribute]
            public bool IncludeData;
            [XmlAttribute]
            public EventType EventType;
            [XmlAttribute]
            public SourceType SourceType;
        }
    }
}
