namespace JALNOBEX.NVR.Types
{
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// Parser to parse and return the topics from the xml.
    /// </summary>
    class TopicsParser
    {
        #region Private Fields

        private List<string> topics;

        /// <summary>
        /// The name spaces.
        /// </summary>
        private Dictionary<string, string> nameSpaces;

        #endregion

        #region Private Methods

        /// <summary>
        /// Gets the element.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <returns>The getElement.</returns>
        private XmlElement GetElement(string xml)
        {
            // Unused by the shown methods; LoadXml throws on malformed XML.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc.DocumentElement;
        }

        /// <summary>
        /// Gets the topics.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="nameSpacesDic">The name spaces dic.</param>
        /// <returns>topics.ToArray.</returns>
        public string[] GetTopics(XmlElement element, out Dictionary<string, string> nameSpacesDic)
        {
            // The out value stays null when element is null.
            nameSpacesDic = null;

            if (element == null)
            {
                return null;
            }

            // State is reset on every call, so one parser must not be used from two threads at
            // once.
            this.topics = new List<string>();
            this.nameSpaces = new Dictionary<string, string>();

            string nameString = element.Name;
            if (this.IsTopic(element.Attributes))
            {
                this.topics.Add(nameString);
            }

            // Only the first URI seen for a prefix is kept; later redefinitions are ignored.
            this.AddNameSpace(element.Prefix, element.NamespaceURI);
            this.GetTopicNode(nameString, element.ChildNodes);

            nameSpacesDic = this.nameSpaces;
            return this.topics.ToArray();
        }

        /// <summary>
        /// Adds the name space.
        /// </summary>
        /// <param name="prefix">The prefix.</param>
        /// <param name="nameSpaceUri">The name space URI.</param>
        private void AddNameSpace(string prefix, string nameSpaceUri)
        {
            if (!string.IsNullOrEmpty(prefix) && !string.IsNullOrEmpty(nameSpaceUri))
            {
                if (!this.nameSpaces.ContainsKey(prefix))
                {
                    this.nameSpaces.Add(prefix, nameSpaceUri);
                }
            }
        }

        /// <summary>
        /// Gets the topic nodes under the parent.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="nodes">The nodes.</param>
        private void GetTopicNode(string parent, XmlNodeList nodes)
        {
            if (nodes == null)
            {
                return;
            }
            foreach (XmlNode node in nodes)
            {
                this.GetTopicNodeHelper(parent, node);
            }
        }

        /// <summary>
        /// Gets the topic node helper.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="node">The node.</param>
        private void GetTopicNodeHelper(string parent, XmlNode node)
        {
            if (node == null)
            {
                return;
            }

            this.AddNameSpace(node.Prefix, node.NamespaceURI);
            // Topic path is the slash-joined chain of qualified names from the root, for example
            // "tns1:Device/tt:Trigger".
            string nameWithParent = parent + "/" + node.Name;

            if (this.IsTopic(node.Attributes))
            {
                this.topics.Add(nameWithParent);
            }

            this.GetTopicNode(nameWithParent, node.ChildNodes);
        }

        /// <summary>
        /// Determines whether the specified attributes is topic.
        /// </summary>
        /// <param name="attributes">The attributes.</param>
        /// <returns>isTopic.</returns>
        private bool IsTopic(XmlAttributeCollection attributes)
        {
            bool isTopic = false;
            if (attributes == null)
            {
                return false;
            }

            foreach (XmlAttribute attribute in attributes)
            {
                // Matches the literal prefix "wstop" with the value "true"; another prefix bound
                // to the same namespace does not match.
                if (attribute.Name == "wstop:topic" && attribute.Value == "true")
                {
                    isTopic = true;
                    break;
                }
            }

            return isTopic;
        }

        #endregion

    }
}
