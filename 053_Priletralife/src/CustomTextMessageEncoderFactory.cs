/*
 * Supplies a WCF custom binding with a text message encoder whose outgoing character set and media
 * type come from configuration. The binding element stores the charset name, media type and
 * message version, and on each request it creates a new CustomTextMessageEncoderFactory from them.
 * That factory builds a single CustomTextMessageEncoder, which reads those values back from it.
 * Outgoing messages are serialized through an XmlWriter in the configured encoding, while incoming
 * bytes are decoded with the charset named in the reply's own Content-Type header.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.ServiceModel.Channels;

namespace Priletra.life
{
    public class CustomTextMessageEncoderFactory : MessageEncoderFactory
    {
        private MessageEncoder encoder;
        private MessageVersion version;
        private string mediaType;
        private string charSet;

        /// <summary>
        /// The encoder is created last because its constructor reads MediaType and CharSet back
        /// from this factory; built earlier, it would pass a null name to Encoding.GetEncoding.
        /// </summary>
        internal CustomTextMessageEncoderFactory(string mediaType, string charSet, MessageVersion version)
        {
            this.version = version;
            this.mediaType = mediaType;
            this.charSet = charSet;
            this.encoder = new CustomTextMessageEncoder(this);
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
            get { return this.mediaType;  }
        }

        internal string CharSet
        {
            get { return this.charSet; }
        }
    }

    /// <summary>
    /// Text encoder that writes the SOAP message in the factory's character set without a byte
    /// order mark (the eXTra receiver refuses a UTF-8 signature) and reads replies of its media
    /// type in whatever character set they name.
    /// </summary>
    public class CustomTextMessageEncoder : MessageEncoder
    {
        private readonly CustomTextMessageEncoderFactory factory;
        private readonly XmlWriterSettings writerSettings;
        private readonly string contentType;

        public CustomTextMessageEncoder(CustomTextMessageEncoderFactory factory)
        {
            this.factory = factory;
            // An unknown charset name makes Encoding.GetEncoding throw here, so a misconfigured
            // binding fails when the encoder factory is created rather than on the first send.
            writerSettings = new XmlWriterSettings { Encoding = Encoding.GetEncoding(factory.CharSet) };
            // HeaderName is the registered name of the encoding; for media type
            // application/soap+xml and charset utf-8 the header becomes "application/soap+xml;
            // charset=utf-8".
            contentType = $"{factory.MediaType}; charset={writerSettings.Encoding.HeaderName}";
        }

        public override string ContentType => contentType;
        public override string MediaType => factory.MediaType;
        public override MessageVersion MessageVersion => factory.MessageVersion;

        /// <summary>A reply of the same media type is read whatever charset it names (the receiver answers in UTF-8).</summary>
        public override bool IsContentTypeSupported(string contentType)
        {
            if (base.IsContentTypeSupported(contentType)) return true;
            try
            {
                // Only the media type part is compared, case-insensitively, so "text/xml;
                // charset=ISO-8859-1" is accepted by an encoder configured for text/xml with
                // UTF-8; a header the parser rejects as malformed yields false instead of an
                // exception.
                return string.Equals(new System.Net.Mime.ContentType(contentType).MediaType, MediaType, StringComparison.OrdinalIgnoreCase);
            }
            catch (FormatException)
            {
                return false;
            }
        }

        public override System.ServiceModel.Channels.Message ReadMessage(ArraySegment<byte> buffer, BufferManager bufferManager, string contentType)
        {
            // The bytes are copied out first because ReturnBuffer hands the pooled array back for
            // reuse, after which another message may overwrite it.
            var msgContents = buffer.AsSpan().ToArray();
            bufferManager.ReturnBuffer(buffer.Array);
            return ReadMessage(new MemoryStream(msgContents), int.MaxValue, contentType);
        }

        public override System.ServiceModel.Channels.Message ReadMessage(Stream stream, int maxSizeOfHeaders, string contentType)
        {
            // The charset of the reply's content type decides how its text is read; without one
            // the XML declaration (or UTF-8) does.
            string charSet = null;
            try
            {
                if (!string.IsNullOrEmpty(contentType)) charSet = new System.Net.Mime.ContentType(contentType).CharSet;
            }
            catch (FormatException)
            {
            }
            var reader = string.IsNullOrEmpty(charSet)
                ? XmlReader.Create(stream)
                : XmlReader.Create(new StreamReader(stream, Encoding.GetEncoding(charSet.Trim('"'))));
            return System.ServiceModel.Channels.Message.CreateMessage(reader, maxSizeOfHeaders, MessageVersion);
        }

        public override ArraySegment<byte> WriteMessage(System.ServiceModel.Channels.Message message, int maxMessageSize, BufferManager bufferManager, int messageOffset)
        {
            var stream = new MemoryStream();
            WriteMessage(message, stream);
            int messageLength = (int)stream.Length;
            // Only stream.Length bytes are copied, since GetBuffer() usually returns a larger
            // array; messageOffset bytes stay free in front, so a 500-byte message with offset 8
            // needs at least 508 bytes and its segment covers indexes 8 to 507.
            byte[] totalBytes = bufferManager.TakeBuffer(messageLength + messageOffset);
            Array.Copy(stream.GetBuffer(), 0, totalBytes, messageOffset, messageLength);
            return new ArraySegment<byte>(totalBytes, messageOffset, messageLength);
        }

        public override void WriteMessage(System.ServiceModel.Channels.Message message, Stream stream)
        {
            // Disposing the writer at the end of this scope flushes it into the stream before the
            // buffered overload reads stream.Length; CloseOutput defaults to false, so the stream
            // stays open.
            using var writer = XmlWriter.Create(stream, writerSettings);
            message.WriteMessage(writer);
        }
    }

    /// <summary>
    /// Binding element that puts the CustomTextMessageEncoder into a custom binding in place of the
    /// standard text encoding.
    /// </summary>
    public class CustomTextMessageBindingElement : MessageEncodingBindingElement
    {
        private MessageVersion msgVersion;
        private readonly string mediaType;
        private readonly string encoding;

        public CustomTextMessageBindingElement(string encoding, string mediaType, MessageVersion msgVersion)
        {
            this.encoding = encoding;
            this.mediaType = mediaType;
            this.msgVersion = msgVersion;
        }

        public override MessageVersion MessageVersion { get => msgVersion; set => msgVersion = value; }

        public override MessageEncoderFactory CreateMessageEncoderFactory() => new CustomTextMessageEncoderFactory(mediaType, encoding, msgVersion);

        public override BindingElement Clone() => new CustomTextMessageBindingElement(encoding, mediaType, msgVersion);

        public override IChannelFactory<TChannel> BuildChannelFactory<TChannel>(BindingContext context)
        {
            // Registering itself in BindingParameters lets the transport further down the stack
            // find this element and take its encoder factory.
            context.BindingParameters.Add(this);
            return context.BuildInnerChannelFactory<TChannel>();
        }

        public override bool CanBuildChannelFactory<TChannel>(BindingContext context) => context.CanBuildInnerChannelFactory<TChannel>();
    }
}
