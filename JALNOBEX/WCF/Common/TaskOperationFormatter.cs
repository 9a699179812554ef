/*
 * Formats the request and parses the reply of one client operation whose method returns a Task,
 * working out by reflection the body layout from the method and its attributes. The constructor
 * builds a BodyDescription for the request and, when there is a result, one for the reply. Each
 * comes either from a message contract or from the method's parameters and result. Each
 * description then prepares its serializers: a single XmlSerializer for the whole body, or one
 * DataContractSerializer per part. SerializeRequest turns the arguments into part values written
 * by PartsBodyWriter. DeserializeReply reads the part values back, rebuilds the result and wraps
 * it in a completed Task of the result type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;

namespace JALNOBEX.WCF.Common
{
    /// <summary>
    /// Client message formatter for one Task-returning operation: the request and reply bodies
    /// follow the .NET WCF rules (operation name without "Async", message contracts wrapped or
    /// not, XmlSerializer or DataContractSerializer parts) and the reply is returned as a
    /// completed Task.
    /// </summary>
    public class TaskOperationFormatter : IClientMessageFormatter
    {
        private readonly string action;
        private readonly BodyDescription request;
        private readonly BodyDescription reply;
        private readonly Type resultType;

        public TaskOperationFormatter(ContractDescription contract, OperationDescription operation, MethodInfo method)
        {
            // Example: GetProfilesAsync gives GetProfiles, so the request wrapper is GetProfiles
            // and the reply wrapper is GetProfilesResponse. A name without the suffix is used as
            // it is.
            var name = method.Name.EndsWith("Async", StringComparison.Ordinal) ? method.Name.Substring(0, method.Name.Length - 5) : method.Name;
            // The attribute on either the method or its declaring type switches every part of both
            // bodies to XmlSerializer.
            var useXmlSerializer = method.GetCustomAttributes(typeof(XmlSerializerFormatAttribute), true).Length > 0 ||
                method.DeclaringType.GetCustomAttributes(typeof(XmlSerializerFormatAttribute), true).Length > 0;
            // Known types from both levels are passed to whichever serializer is used, so derived
            // types in parts can be written and read.
            var knownTypes = method.GetCustomAttributes(typeof(ServiceKnownTypeAttribute), true)
                .Concat(method.DeclaringType.GetCustomAttributes(typeof(ServiceKnownTypeAttribute), true))
                .Cast<ServiceKnownTypeAttribute>().Where(k => k.Type != null).Select(k => k.Type).ToArray();

            // The action is taken from the operation's first message.
            this.action = operation.Messages[0].Action;
            // Task<T> gives T. A non-generic Task gives null, which means no reply body is built
            // or read.
            this.resultType = method.ReturnType.IsGenericType ? method.ReturnType.GetGenericArguments()[0] : null;

            var parameters = method.GetParameters();
            // A single message-contract parameter defines the whole body. Any other parameter list
            // becomes parts inside a wrapper named after the operation, each part named by
            // MessageParameter or else by the parameter name.
            if (parameters.Length == 1 && IsMessageContract(parameters[0].ParameterType))
            {
                this.request = BodyDescription.FromMessageContract(parameters[0].ParameterType, contract.Namespace);
            }
            else
            {
                this.request = new BodyDescription(name, contract.Namespace, true, null,
                    parameters.Select(p => new PartDescription(MessageParameterName(p, p.Name), contract.Namespace, p.ParameterType, p, null)));
            }

            if (this.resultType == null)
            {
                this.reply = null;
            }
            else if (IsMessageContract(this.resultType))
            {
                this.reply = BodyDescription.FromMessageContract(this.resultType, contract.Namespace);
            }
            else
            {
                // A plain result becomes the single part NameResult inside NameResponse, unless
                // MessageParameter on the return value renames it.
                this.reply = new BodyDescription(name + "Response", contract.Namespace, true, null, new[]
                {
                    new PartDescription(MessageParameterName(method.ReturnParameter, name + "Result"), contract.Namespace, this.resultType, method.ReturnParameter, null)
                });
            }

            // Serializers are built once here, so each call only writes or reads.
            this.request.Prepare(useXmlSerializer, knownTypes);
            this.reply?.Prepare(useXmlSerializer, knownTypes);
        }

        public Message SerializeRequest(MessageVersion messageVersion, object[] parameters)
        {
            // For a message contract, the part values are read from its members. Otherwise the
            // arguments are the part values, in order.
            return Message.CreateMessage(messageVersion, this.action, new PartsBodyWriter(this.request, this.request.ToValues(parameters)));
        }

        public object DeserializeReply(Message message, object[] parameters)
        {
            if (this.reply == null)
            {
                // A Task without a result completes with null, and the reply body is not read.
                return Task.FromResult<object>(null);
            }
            object[] values;
            if (message.IsEmpty)
            {
                // An empty reply leaves every part null, so the result is null or a message
                // contract whose members are null or default.
                values = new object[this.reply.Parts.Count];
            }
            else
            {
                using (var reader = message.GetReaderAtBodyContents())
                {
                    values = this.reply.Read(reader);
                }
            }
            var result = this.reply.FromValues(values);
            // Task.FromResult is generic, so it is closed over resultType by reflection to give a
            // Task<T> of the method's own result type.
            return typeof(Task).GetMethod("FromResult").MakeGenericMethod(this.resultType).Invoke(null, new[] { result });
        }

        private static bool IsMessageContract(Type type)
        {
            return type.GetCustomAttributes(typeof(MessageContractAttribute), true).Length > 0;
        }

        private static string MessageParameterName(ICustomAttributeProvider provider, string defaultName)
        {
            // A missing attribute, or one without a Name, falls back to defaultName.
            var attribute = provider.GetCustomAttributes(typeof(MessageParameterAttribute), true).Cast<MessageParameterAttribute>().FirstOrDefault();
            return attribute?.Name ?? defaultName;
        }

        /// <summary>
        /// One body part: its element name and namespace, type, the attributes that shape it and,
        /// for a message contract, the member that holds it.
        /// </summary>
        private class PartDescription
        {
            public PartDescription(string name, string ns, Type type, ICustomAttributeProvider attributes, MemberInfo member)
            {
                this.Name = name;
                this.Namespace = ns;
                this.Type = type;
                this.Attributes = attributes;
                this.Member = member;
            }

            public string Name { get; }
            public string Namespace { get; }
            public Type Type { get; }
            public ICustomAttributeProvider Attributes { get; }
            public MemberInfo Member { get; }
        }

        /// <summary>
        /// A request or reply body: wrapper element (if any), parts, and the serializer for them.
        /// </summary>
        private class BodyDescription
        {
            private XmlSerializer xmlSerializer;
            private DataContractSerializer[] dataContractSerializers;

            public BodyDescription(string wrapperName, string wrapperNamespace, bool isWrapped, Type messageContractType, IEnumerable<PartDescription> parts)
            {
                this.WrapperName = wrapperName;
                this.WrapperNamespace = wrapperNamespace;
                this.IsWrapped = isWrapped;
                this.MessageContractType = messageContractType;
                this.Parts = parts.ToList();
            }

            public string WrapperName { get; }
            public string WrapperNamespace { get; }
            public bool IsWrapped { get; }
            public Type MessageContractType { get; }
            public List<PartDescription> Parts { get; }

            public static BodyDescription FromMessageContract(Type type, string defaultNamespace)
            {
                // Both public and non-public members are considered. Only those marked
                // MessageBodyMember become parts, ordered by Order and then by element name in
                // ordinal order. Members without that attribute, such as headers, are left out.
                var contract = (MessageContractAttribute)type.GetCustomAttributes(typeof(MessageContractAttribute), true)[0];
                var parts = type.GetMembers(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                    .Where(m => m is FieldInfo || m is PropertyInfo)
                    .Select(m => new { Member = m, Body = (MessageBodyMemberAttribute)m.GetCustomAttributes(typeof(MessageBodyMemberAttribute), true).FirstOrDefault() })
                    .Where(m => m.Body != null)
                    .OrderBy(m => m.Body.Order).ThenBy(m => m.Body.Name ?? m.Member.Name, StringComparer.Ordinal)
                    .Select(m => new PartDescription(m.Body.Name ?? m.Member.Name, m.Body.Namespace ?? defaultNamespace,
                        m.Member is FieldInfo ? ((FieldInfo)m.Member).FieldType : ((PropertyInfo)m.Member).PropertyType, m.Member, m.Member));
                // Without explicit names, the wrapper is named after the type and placed in the
                // contract namespace.
                return new BodyDescription(contract.WrapperName ?? type.Name, contract.WrapperNamespace ?? defaultNamespace, contract.IsWrapped, type, parts);
            }

            public void Prepare(bool useXmlSerializer, Type[] knownTypes)
            {
                if (!useXmlSerializer)
                {
                    // Each part gets its own DataContractSerializer with the part's element name
                    // and namespace, so Write and Read handle the parts one after another.
                    this.dataContractSerializers = this.Parts.Select(p => new DataContractSerializer(p.Type, p.Name, p.Namespace, knownTypes)).ToArray();
                    return;
                }
                var importer = new XmlReflectionImporter();
                foreach (var knownType in knownTypes)
                {
                    importer.IncludeType(knownType);
                }
                var members = this.Parts.Select(ToXmlMember).ToArray();
                // One members mapping covers all parts, and IsWrapped decides whether the wrapper
                // element encloses them.
                var mapping = importer.ImportMembersMapping(this.WrapperName ?? "Body", this.WrapperNamespace, members, this.IsWrapped);
                this.xmlSerializer = XmlSerializer.FromMappings(new XmlMapping[] { mapping })[0];
            }

            private static XmlReflectionMember ToXmlMember(PartDescription part)
            {
                // XmlAttributes read from the parameter or member pick up its XmlElement, XmlArray
                // and XmlAnyElement attributes.
                var attributes = part.Attributes != null ? new XmlAttributes(part.Attributes) : new XmlAttributes();
                foreach (XmlElementAttribute element in attributes.XmlElements)
                {
                    // Element and array attributes without a namespace of their own take the
                    // part's namespace, so parts are qualified like the contract.
                    if (element.Namespace == null)
                    {
                        element.Namespace = part.Namespace;
                    }
                }
                if (attributes.XmlArray != null && attributes.XmlArray.Namespace == null)
                {
                    attributes.XmlArray.Namespace = part.Namespace;
                }
                // A part with none of these attributes gets a plain element named after the part.
                if (attributes.XmlElements.Count == 0 && attributes.XmlAnyElements.Count == 0 && attributes.XmlArray == null)
                {
                    attributes.XmlElements.Add(new XmlElementAttribute(part.Name) { Namespace = part.Namespace });
                }
                return new XmlReflectionMember { MemberName = part.Name, MemberType = part.Type, XmlAttributes = attributes };
            }

            public object[] ToValues(object[] parameters)
            {
                if (this.MessageContractType == null)
                {
                    return parameters;
                }
                var message = parameters[0];
                // A null message contract gives null for every part value.
                return this.Parts.Select(p => message == null ? null : p.Member is FieldInfo ? ((FieldInfo)p.Member).GetValue(message) : ((PropertyInfo)p.Member).GetValue(message)).ToArray();
            }

            public object FromValues(object[] values)
            {
                if (this.MessageContractType == null)
                {
                    // Without a message contract, the only part is the result.
                    return values.Length > 0 ? values[0] : null;
                }
                // Passing true allows a non-public parameterless constructor. Extra values or
                // extra parts beyond the shorter list are ignored.
                var message = Activator.CreateInstance(this.MessageContractType, true);
                for (var i = 0; i < this.Parts.Count && i < values.Length; i++)
                {
                    var field = this.Parts[i].Member as FieldInfo;
                    if (field != null)
                    {
                        field.SetValue(message, values[i]);
                    }
                    else
                    {
                        ((PropertyInfo)this.Parts[i].Member).SetValue(message, values[i]);
                    }
                }
                return message;
            }

            public void Write(XmlDictionaryWriter writer, object[] values)
            {
                if (this.xmlSerializer != null)
                {
                    // XmlSerializer writes the wrapper, if any, and all parts itself from the
                    // value array.
                    this.xmlSerializer.Serialize(writer, values);
                    return;
                }
                if (this.IsWrapped)
                {
                    writer.WriteStartElement(this.WrapperName, this.WrapperNamespace);
                }
                for (var i = 0; i < this.Parts.Count; i++)
                {
                    // Values line up by index with Parts and with the serializers from Prepare, so
                    // values must hold at least as many entries as Parts.
                    this.dataContractSerializers[i].WriteObject(writer, values[i]);
                }
                if (this.IsWrapped)
                {
                    writer.WriteEndElement();
                }
            }

            public object[] Read(XmlDictionaryReader reader)
            {
                if (this.xmlSerializer != null)
                {
                    return (object[])this.xmlSerializer.Deserialize(reader);
                }
                var values = new object[this.Parts.Count];
                if (this.IsWrapped)
                {
                    // ReadStartElement throws when the first element is not the wrapper.
                    reader.ReadStartElement(this.WrapperName, this.WrapperNamespace);
                }
                for (var i = 0; i < this.Parts.Count; i++)
                {
                    reader.MoveToContent();
                    // A part whose element is not next stays null, and nothing is skipped, so the
                    // following parts are checked against the same element. Example: a reply
                    // holding only the second of two parts leaves values[0] null and reads
                    // values[1].
                    if (reader.IsStartElement(this.Parts[i].Name, this.Parts[i].Namespace))
                    {
                        values[i] = this.dataContractSerializers[i].ReadObject(reader);
                    }
                }
                return values;
            }
        }

        /// <summary>
        /// Writes a body's parts when the message is written.
        /// </summary>
        private class PartsBodyWriter : BodyWriter
        {
            private readonly BodyDescription body;
            private readonly object[] values;

            /// <summary>
            /// Passing true marks the writer as buffered, so the body can be written more than
            /// once.
            /// </summary>
            public PartsBodyWriter(BodyDescription body, object[] values)
                : base(true)
            {
                this.body = body;
                this.values = values;
            }

            protected override void OnWriteBodyContents(XmlDictionaryWriter writer)
            {
                this.body.Write(writer, this.values);
            }
        }
    }
}
