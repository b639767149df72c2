/*
 * Serializes any object to an XML string, using the shared cached serializer for its runtime type.
 */
using System.IO;
using System.Xml;
using System.Text;

namespace Raldero.bamf.inge
{
    public class Serialization
    {

        public string GetString<T>(T Dataobject)
        {
            using (System.IO.Stream stream = new MemoryStream())
            {
                var serializer = Helper.GetXmlSerializer(Dataobject.GetType());
                XmlTextWriter writer = new XmlTextWriter(stream, System.Text.Encoding.UTF8);
                // Locks the serializer because the cached instance is shared by all callers.
                lock(serializer)
                {
                    serializer.Serialize(writer, Dataobject);
                    // Flushing before the rewind is needed; otherwise buffered output would be
                    // missing from the read.
                    writer.Flush();
                }
                stream.Seek(0, SeekOrigin.Begin);
                var xmlReader = new StreamReader(stream, Encoding.UTF8);
                return new StringBuilder(xmlReader.ReadToEnd()).ToString();
            }
        }
    }

}
