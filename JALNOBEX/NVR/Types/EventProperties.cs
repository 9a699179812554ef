/*
 * Keeps the event topics a device reports. SetTopics parses each XML topic element with
 * TopicsParser, appends the topics it yields in element order, and collects the namespace prefixes
 * it returns.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace JALNOBEX.NVR.Types
{   
    /// <summary>
    /// Event properties.
    /// more info: http://www.onvif.org/onvif/ver20/events/wsdl/event.wsdl#op.GetEventProperties
    /// </summary>
    public class EventProperties
    {
        #region Constructors

        public EventProperties()
        {
        }

        public EventProperties(String[] topics)
        {
            this.Topics = topics;
        }

        #endregion

        #region Properties

        private Dictionary<String, String> nameSpaces;

        public String[] Topics { get; private set; }

        #endregion

        #region Public methods

        /// <param name="topics">List of the supported topics</param>        
        public void SetTopics(XmlElement[] topics)
        {
            // A null array leaves Topics unchanged; an empty array replaces it with an empty
            // array.
            if (topics == null) return;
            var tops = new List<String>();
            var tp = new TopicsParser();
            foreach (var ste in topics)
            {
                Dictionary<String, String> ns;
                var tpcs = tp.GetTopics(ste, out ns);
                // Elements for which the parser returns null topics add nothing, but their
                // namespaces are still read.
                if (tpcs != null)
                    tops.AddRange(tpcs);

                if (ns == null) continue;

                this.nameSpaces = new Dictionary<string, string>();
                foreach (var keyValuePair in ns)
                {
                    if (!this.nameSpaces.ContainsKey(keyValuePair.Key))
                        this.nameSpaces.Add(keyValuePair.Key, keyValuePair.Value);
                }
            }

            // Topics is replaced, not merged, so topics from an earlier call are dropped.
            this.Topics = tops.ToArray();
        }

        #endregion
    }
}
