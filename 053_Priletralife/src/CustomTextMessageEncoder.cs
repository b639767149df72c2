using System.IO;
using System.Text;
using System.Xml;
using System.ServiceModel.Channels;
using WcfMessage = System.ServiceModel.Channels.Message;

namespace Priletra.life
{
    /// <summary>
    /// A text encoder that writes the message in the factory's character set (without a byte
    /// order mark) and announces it as "mediaType; charset=...".
    /// </summary>
    public class CustomTextMessageEncoder : MessageEncoder
    {
        private CustomTextMessageEncoderFactory factory;
        private XmlWriterSettings writerSettings;
        private string contentType;

        public CustomTextMessageEncoder(CustomTextMessageEncoderFactory factory)
        {
            this.factory = factory;
            this.writerSettings = new XmlWriterSettings { Encoding = Encoding.GetEncoding(factory.CharSet) };
            this.contentType = string.Format("{0}; charset={1}", this.factory.MediaType, this.writerSettings.Encoding.HeaderName);
        }

        public override string ContentType
        {
            get { return this.contentType; }
        }

        public override string MediaType
        {
            get { return this.factory.MediaType; }
        }

        public override MessageVersion MessageVersion
        {
            get { return this.factory.MessageVersion; }
        }

        public override WcfMessage ReadMessage(ArraySegment<byte> buffer, BufferManager bufferManager, string contentType)
        {
            var msgContents = buffer.ToArray();
            bufferManager.ReturnBuffer(buffer.Array);
            return ReadMessage(new MemoryStream(msgContents), int.MaxValue, contentType);
        }

        public override WcfMessage ReadMessage(Stream stream, int maxSizeOfHeaders, string contentType)
        {
            return WcfMessage.CreateMessage(XmlReader.Create(stream), maxSizeOfHeaders, this.MessageVersion);
        }

        public override ArraySegment<byte> WriteMessage(WcfMessage message, int maxMessageSize, BufferManager bufferManager, int messageOffset)
        {
            var stream = new MemoryStream();
            WriteMessage(message, stream);
            var messageLength = (int)stream.Length;
            var totalBytes = bufferManager.TakeBuffer(messageLength + messageOffset);
            Array.Copy(stream.GetBuffer(), 0, totalBytes, messageOffset, messageLength);
            return new ArraySegment<byte>(totalBytes, messageOffset, messageLength);
        }

        public override void WriteMessage(WcfMessage message, Stream stream)
        {
            using (var writer = XmlWriter.Create(stream, this.writerSettings))
                message.WriteMessage(writer);
        }
    }

    /// <summary>
    /// The binding element that puts the CustomTextMessageEncoder (given character set, media type
    /// and message version) into a custom binding.
    /// </summary>
    public class CustomTextMessageBindingElement : MessageEncodingBindingElement
    {
        private string encoding;
        private string mediaType;

        public CustomTextMessageBindingElement(string encoding, string mediaType, MessageVersion msgVersion)
        {
            this.encoding = encoding;
            this.mediaType = mediaType;
            this.MessageVersion = msgVersion;
        }

        public override MessageVersion MessageVersion { get; set; }

        public override MessageEncoderFactory CreateMessageEncoderFactory()
        {
            return new CustomTextMessageEncoderFactory(this.mediaType, this.encoding, this.MessageVersion);
        }

        public override BindingElement Clone()
        {
            return new CustomTextMessageBindingElement(this.encoding, this.mediaType, this.MessageVersion);
        }

        public override IChannelFactory<TChannel> BuildChannelFactory<TChannel>(BindingContext context)
        {
            context.BindingParameters.Add(this);
            return context.BuildInnerChannelFactory<TChannel>();
        }

        public override bool CanBuildChannelFactory<TChannel>(BindingContext context)
        {
            return context.CanBuildInnerChannelFactory<TChannel>();
        }
    }
}
