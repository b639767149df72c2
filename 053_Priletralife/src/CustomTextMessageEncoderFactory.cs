using System.Text;
using System.ServiceModel.Channels;

namespace Priletra.life
{
    /// <summary>
    /// Each factory builds exactly one encoder in its constructor, and the Encoder property always
    /// returns that same instance.
    /// </summary>
    public class CustomTextMessageEncoderFactory : MessageEncoderFactory
    {
        private MessageEncoder encoder;
        private MessageVersion version;
        private string mediaType;
        private string charSet;

        internal CustomTextMessageEncoderFactory(string mediaType, string charSet, MessageVersion version)
        {
            this.version = version;
            this.mediaType = mediaType;
            this.charSet = charSet;
            // Built last so that anything the encoder reads from this factory during construction
            // is already set.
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
}
