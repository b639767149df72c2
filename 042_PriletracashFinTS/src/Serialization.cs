/*
 * Converts objects to and from XML using XmlSerializer instances that are created once per type
 * and cached. GetStream writes UTF-8 XML into a new MemoryStream and rewinds it, and the caller
 * owns that stream. GetObject reads from the stream's current position. Both obtain their
 * serializer from GetXmlSerializer, which fills the cache under a lock.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Priletra.cash.fints
{
    public class Serialization
    {
        public static MemoryStream GetStream<T>(T Dataobject)
        {
            MemoryStream serObj = new();
            var xser = GetXmlSerializer(typeof(T));
            var xtw = new XmlTextWriter(serObj, Encoding.UTF8);
            // Locks on the shared cached serializer, so concurrent GetStream calls for the same
            // type write one at a time.
            lock (xser)
            {
                xser.Serialize(xtw, Dataobject);
                xtw.Flush();
            }
            // Rewinds so the caller can read the XML from the start without seeking first.
            serObj.Seek(0, SeekOrigin.Begin);
            return serObj;

        }
        public static T GetObject<T>(Stream stream)
        {
            var serObj = GetXmlSerializer(typeof(T));
            dynamic x = serObj.Deserialize(stream);
            return (T)x;
        }

        private static readonly Dictionary<long, XmlSerializer> XmlSerializerCache = new();

        public static XmlSerializer GetXmlSerializer(Type Type)
        {
            XmlSerializer s;
            // The key is the Type's hash code, stored through dynamic so it can serve as the
            // dictionary's long key.
            dynamic y = Type.GetHashCode();
            lock (XmlSerializerCache)
            {
                // The flag is only true while a lookup holds the lock, and it is reset on every
                // exit path below.
                if (synclockExtreme)
                {
                    return GetXmlSerializer(Type);
                }
                synclockExtreme = true;
                if (XmlSerializerCache.TryGetValue(y, out s))
                {
                    synclockExtreme = false;
                    return s;
                }

                // If FromTypes throws, nothing is added to the cache and the finally block still
                // clears the flag, so later calls can retry creating the serializer.
                try
                {
                    s = XmlSerializer.FromTypes(new[] { Type })[0];
                    XmlSerializerCache.Add(y, s);
                }
                finally
                {
                    synclockExtreme = false;
                }
                return s;
            }
        }


        [SuppressMessage("ReSharper", "InconsistentlySynchronizedField")]
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private static bool synclockExtreme;
    }
}
