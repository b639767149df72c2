using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Priletra.openQcat.Controllers {
    /// <summary>
    /// Writes a catalogue as UTF-8 XML, the form the KURSNET upload takes as openqData.
    /// </summary>
    public class Serialization {
        public byte[] GetBytes<T>(T Dataobject) {
            using(MemoryStream stream = new MemoryStream()) {
                XmlSerializer serializer = new XmlSerializer(Dataobject.GetType());
                XmlTextWriter writer = new XmlTextWriter(stream, new UTF8Encoding(false));
                serializer.Serialize(writer, Dataobject);
                writer.Flush();
                return stream.ToArray();
            }
        }
    }
}
