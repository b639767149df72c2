/*
 * A StringWriter that reports the encoding passed in, while its text still goes into the given
 * StringBuilder.
 */
using System.Text;
using System.IO;

namespace Raldero.Infrastructure.Text {
    public class EncodingStringWriter : StringWriter {
        private Encoding encoding;

        public EncodingStringWriter(StringBuilder SB, Encoding Enc) : base(SB) {
            this.encoding = Enc;
        }

        public override Encoding Encoding {
            get { return encoding; }
        }
    }
}
