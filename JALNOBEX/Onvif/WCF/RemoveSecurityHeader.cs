/*
 * A message encoding that strips WS-Security header text from buffered incoming messages before
 * parsing them and writes outgoing messages unchanged. The binding element creates a factory with
 * media type application/soap+xml and charset utf-8. The factory owns a single encoder, which
 * reads its media type, charset and version back from the factory.
 */
using System;
using System.ServiceModel.Channels;
using System.Text;
using System.Xml;

namespace JALNOBEX.Onvif.WCF
{
    class RemoveSecurityHeaderBindingElement : MessageEncodingBindingElement
    {
        MessageVersion version;
        public override MessageEncoderFactory CreateMessageEncoderFactory()
        {
            return new RemoveSecurityHeaderEncoderFactory("application/soap+xml", "utf-8", this.MessageVersion);
        }

        public override MessageVersion MessageVersion
        {
            // With no version set, SOAP 1.2 is used. Clone copies the raw field, so an unset
            // version stays unset.
            get { return version ?? MessageVersion.Soap12; }
            set { this.version = value; }
        }

        public override BindingElement Clone()
        {
            return new RemoveSecurityHeaderBindingElement() { MessageVersion = this.version };
        }

        public override IChannelFactory<TChannel> BuildChannelFactory<TChannel>(BindingContext context)
        {
            // Adding itself to the binding parameters lets the transport element below find this
            // encoding element when it builds the channel factory or listener.
            context.BindingParameters.Add(this);
            return context.BuildInnerChannelFactory<TChannel>();
        }

        public override IChannelListener<TChannel> BuildChannelListener<TChannel>(BindingContext context)
        {
            context.BindingParameters.Add(this);
            return context.BuildInnerChannelListener<TChannel>();
        }
    }

    public class RemoveSecurityHeaderEncoder : MessageEncoder
    {
        RemoveSecurityHeaderEncoderFactory factory;
        XmlWriterSettings writerSettings;
        string contentType;

        public RemoveSecurityHeaderEncoder(RemoveSecurityHeaderEncoderFactory factory)
        {
            this.factory = factory;
            this.writerSettings = new XmlWriterSettings();
            this.writerSettings.Encoding = Encoding.GetEncoding(factory.CharSet);
            // With the factory's values this gives application/soap+xml; charset=utf-8.
            this.contentType = string.Format("{0}; charset={1}",
                this.factory.MediaType,
                this.writerSettings.Encoding.HeaderName);
        }

        public override string ContentType
        {
            get { return contentType; }
        }

        public override string MediaType
        {
            get { return factory.MediaType; }
        }

        public override MessageVersion MessageVersion
        {
            get { return factory.MessageVersion; }
        }

        public override Message ReadMessage(System.IO.Stream stream, int maxSizeOfHeaders, string contentType)
        {
            // The streamed path parses the input as is and does not strip the security header.
            return Message.CreateMessage(XmlReader.Create(stream), maxSizeOfHeaders, this.MessageVersion);
        }

        /// <summary>
        /// The buffer is copied and then returned to the manager, because the encoder owns it after
        /// reading. The bytes are decoded as UTF-8 whatever the content type says. The
        /// case-insensitive regex removes text from a prefixed tag containing security up to the
        /// next security&gt;, but only if header&gt; follows later. In
        /// &lt;wsse:Security&gt;...&lt;/wsse:Security&gt;&lt;/s:Header&gt;, the whole Security
        /// element goes and &lt;/s:Header&gt; stays.
        /// </summary>
        public override Message ReadMessage(ArraySegment<byte> buffer, BufferManager bufferManager, string contentType)
        {
            byte[] msgContents = new byte[buffer.Count];

            Array.Copy(buffer.Array, buffer.Offset, msgContents, 0, msgContents.Length);
            bufferManager.ReturnBuffer(buffer.Array);

            string sMsg = Encoding.UTF8.GetString(msgContents);

            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("<\\w*[:].*security(?s:.)*?(?:security>)(?=(?s:.)*header>)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            sMsg = regex.Replace(sMsg, "");

            var stream = new System.IO.MemoryStream(Encoding.UTF8.GetBytes(sMsg));

            return base.ReadMessage(stream, int.MaxValue);

        }

        public override ArraySegment<byte> WriteMessage(Message message, int maxMessageSize, BufferManager bufferManager, int messageOffset)
        {
            var stream = new System.IO.MemoryStream();
            System.Xml.XmlWriter writer = XmlWriter.Create(stream, this.writerSettings);
            message.WriteMessage(writer);
            writer.Close();

            // GetBuffer returns the whole backing array, which may be longer than the data, so the
            // length comes from the stream position.
            byte[] messageBytes = stream.GetBuffer();
            int messageLength = (int)stream.Position;
            stream.Close();

            int totalLength = messageLength + messageOffset;
            // The returned segment starts at messageOffset, leaving that many leading bytes for
            // the caller; an offset of 4 with 100 message bytes needs a buffer of at least 104.
            byte[] totalBytes = bufferManager.TakeBuffer(totalLength);
            Array.Copy(messageBytes, 0, totalBytes, messageOffset, messageLength);

            return new ArraySegment<byte>(totalBytes, messageOffset, messageLength);
        }

        public override void WriteMessage(Message message, System.IO.Stream stream)
        {
            XmlWriter writer = XmlWriter.Create(stream, this.writerSettings);
            message.WriteMessage(writer);
            writer.Close();
        }
    }

    public class RemoveSecurityHeaderEncoderFactory : MessageEncoderFactory
    {
        MessageEncoder encoder;
        MessageVersion version;
        string mediaType;
        string charSet;

        internal RemoveSecurityHeaderEncoderFactory(string mediaType, string charSet, MessageVersion version)
        {
            this.version = version;
            this.mediaType = mediaType;
            this.charSet = charSet;
            // Created last because the encoder constructor reads CharSet and MediaType from this
            // factory.
            this.encoder = new RemoveSecurityHeaderEncoder(this);
        }
        public override MessageEncoder Encoder
        {
            get { return this.encoder; }
        }

        public override MessageVersion MessageVersion
        {
            get { return this.version; }
        }

        internal string MediaType
        {
            get { return this.mediaType; }
        }

        /// <summary>
        /// Gets the character encoding of the components of the factory.
        /// </summary>
        internal string CharSet
        {
            get
            {
                return this.charSet;
            }
        }
    }
}
