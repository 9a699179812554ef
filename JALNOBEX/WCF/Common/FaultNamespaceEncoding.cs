/*
 * Wraps another message encoding so that, on Mono, every message read goes through a rewrite that
 * copies the namespace declarations of the Fault element's ancestors onto the Fault element
 * itself. Writing, content types and versions are passed to the inner encoding unchanged. The
 * binding element hands out a factory whose single encoder does the rewrite in both ReadMessage
 * overloads, after first copying the stream or pooled buffer into a plain byte array. ForRuntime
 * is where a binding chooses between the wrapper and the inner element.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceModel.Channels;
using System.Text;
using System.Xml.Linq;

namespace JALNOBEX.WCF.Common
{
    /// <summary>
    /// Message encoding for Mono around another encoding: before a reply holding a SOAP fault is
    /// read, the namespace declarations in scope of the Fault element (usually on the Envelope,
    /// such as xmlns:ter) are repeated on it, since Mono reads fault subcodes like
    /// "ter:NotAuthorized" without the Envelope's declarations and rejects the fault otherwise.
    /// </summary>
    public class FaultNamespaceEncodingBindingElement : MessageEncodingBindingElement
    {
        private readonly MessageEncodingBindingElement inner;

        /// <summary>
        /// The encoding to use on this runtime: inner wrapped under Mono, inner itself elsewhere.
        /// </summary>
        public static MessageEncodingBindingElement ForRuntime(MessageEncodingBindingElement inner)
        {
            // Mono is detected by the presence of the Mono.Runtime type, which only the Mono
            // runtime defines.
            return Type.GetType("Mono.Runtime") != null ? new FaultNamespaceEncodingBindingElement(inner) : inner;
        }

        public FaultNamespaceEncodingBindingElement(MessageEncodingBindingElement inner)
        {
            this.inner = inner;
        }

        public override MessageVersion MessageVersion
        {
            get { return this.inner.MessageVersion; }
            set { this.inner.MessageVersion = value; }
        }

        public override MessageEncoderFactory CreateMessageEncoderFactory()
        {
            return new FaultNamespaceEncoderFactory(this.inner.CreateMessageEncoderFactory());
        }

        public override BindingElement Clone()
        {
            // The inner element is cloned too, so a cloned binding does not share the inner
            // element's settings with this one.
            return new FaultNamespaceEncodingBindingElement((MessageEncodingBindingElement)this.inner.Clone());
        }

        public override IChannelFactory<TChannel> BuildChannelFactory<TChannel>(BindingContext context)
        {
            // Adding this element to the binding parameters lets the transport below find the
            // message encoding there. Building then continues with the rest of the channel stack.
            context.BindingParameters.Add(this);
            return context.BuildInnerChannelFactory<TChannel>();
        }

        public override IChannelListener<TChannel> BuildChannelListener<TChannel>(BindingContext context)
        {
            context.BindingParameters.Add(this);
            return context.BuildInnerChannelListener<TChannel>();
        }

        /// <summary>
        /// The reply with the Fault element carrying the declarations in scope, or the reply as
        /// it is when it holds no fault.
        /// </summary>
        public static byte[] RepeatNamespacesOnFault(byte[] reply)
        {
            // The text search avoids a parse for replies that cannot hold a Fault element. A match
            // anywhere else, such as in element content, still leads to a full parse.
            var text = Encoding.UTF8.GetString(reply);
            if (text.IndexOf("Fault", StringComparison.Ordinal) < 0)
            {
                return reply;
            }
            XDocument document;
            try
            {
                // A reply that is not well-formed XML is passed on unchanged, leaving the error to
                // the inner encoder.
                document = XDocument.Parse(text);
            }
            catch (System.Xml.XmlException)
            {
                return reply;
            }
            // Only a Fault directly under Body counts. Matching is by local name only, so both
            // SOAP 1.1 and SOAP 1.2 envelopes are handled.
            var fault = document.Descendants().FirstOrDefault(e => e.Name.LocalName == "Fault" && e.Parent != null && e.Parent.Name.LocalName == "Body");
            if (fault == null)
            {
                return reply;
            }
            // ToList collects the declarations before Add changes the tree. Ancestors run from the
            // nearest outwards, so when two ancestors declare the same prefix, the nearer one is
            // added and the outer one is skipped by the check below, as XML scoping requires.
            // Example: an Envelope declaring xmlns:ter gives the Fault an xmlns:ter with the same
            // URI, unless the Fault already declares ter.
            foreach (var declaration in fault.Ancestors().SelectMany(a => a.Attributes()).Where(a => a.IsNamespaceDeclaration).ToList())
            {
                if (fault.Attribute(declaration.Name) == null)
                {
                    fault.Add(new XAttribute(declaration.Name, declaration.Value));
                }
            }
            // Formatting is disabled so the rewrite adds no whitespace to the reply.
            return Encoding.UTF8.GetBytes(document.ToString(SaveOptions.DisableFormatting));
        }

        /// <summary>
        /// Factory handing out the wrapping encoder.
        /// </summary>
        private class FaultNamespaceEncoderFactory : MessageEncoderFactory
        {
            private readonly MessageEncoderFactory inner;
            private readonly MessageEncoder encoder;

            public FaultNamespaceEncoderFactory(MessageEncoderFactory inner)
            {
                this.inner = inner;
                // One encoder wraps the inner factory's encoder and is returned every time Encoder
                // is read.
                this.encoder = new FaultNamespaceEncoder(inner.Encoder);
            }

            public override MessageEncoder Encoder
            {
                get { return this.encoder; }
            }

            public override MessageVersion MessageVersion
            {
                get { return this.inner.MessageVersion; }
            }
        }

        /// <summary>
        /// Encoder that fixes fault replies and leaves everything else to the inner encoder.
        /// </summary>
        private class FaultNamespaceEncoder : MessageEncoder
        {
            private readonly MessageEncoder inner;

            public FaultNamespaceEncoder(MessageEncoder inner)
            {
                this.inner = inner;
            }

            public override string ContentType
            {
                get { return this.inner.ContentType; }
            }

            public override string MediaType
            {
                get { return this.inner.MediaType; }
            }

            public override MessageVersion MessageVersion
            {
                get { return this.inner.MessageVersion; }
            }

            public override bool IsContentTypeSupported(string contentType)
            {
                return this.inner.IsContentTypeSupported(contentType);
            }

            public override Message ReadMessage(Stream stream, int maxSizeOfHeaders, string contentType)
            {
                // The whole stream is read into memory, because the rewrite needs the complete
                // reply before the inner encoder sees it.
                var buffer = new MemoryStream();
                stream.CopyTo(buffer);
                return this.inner.ReadMessage(new MemoryStream(RepeatNamespacesOnFault(buffer.ToArray())), maxSizeOfHeaders, contentType);
            }

            public override Message ReadMessage(ArraySegment<byte> buffer, BufferManager bufferManager, string contentType)
            {
                var reply = new byte[buffer.Count];
                Array.Copy(buffer.Array, buffer.Offset, reply, 0, buffer.Count);
                // The incoming pooled buffer is returned once its bytes are copied out. The
                // rewritten reply goes into a fresh pooled buffer, which may be longer than the
                // reply, so the segment is cut to fixedReply.Length.
                bufferManager.ReturnBuffer(buffer.Array);
                var fixedReply = RepeatNamespacesOnFault(reply);
                var pooled = bufferManager.TakeBuffer(fixedReply.Length);
                Array.Copy(fixedReply, pooled, fixedReply.Length);
                return this.inner.ReadMessage(new ArraySegment<byte>(pooled, 0, fixedReply.Length), bufferManager, contentType);
            }

            public override void WriteMessage(Message message, Stream stream)
            {
                // Outgoing messages need no change and are written by the inner encoder as they
                // are.
                this.inner.WriteMessage(message, stream);
            }

            public override ArraySegment<byte> WriteMessage(Message message, int maxMessageSize, BufferManager bufferManager, int messageOffset)
            {
                return this.inner.WriteMessage(message, maxMessageSize, bufferManager, messageOffset);
            }
        }
    }
}
