/*
 * StringDictionary that binary serialization stores as a semicolon-joined key list plus one entry
 * per key, and XmlSerializer as item elements with a key attribute. StringDictionary compares keys
 * without regard to case and keeps them in lower case, so keys come back lower-cased after either
 * round trip.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Priletra.common
{
    [Serializable]
    public class SerializableStringDictionary : StringDictionary, ISerializable, IXmlSerializable
    {
        public SerializableStringDictionary()
            : base()
        {
        }

        /// <summary>
        /// A key containing ';' is split into several names here, and an empty key is dropped by
        /// RemoveEmptyEntries, so neither kind of entry is restored.
        /// </summary>
        protected SerializableStringDictionary(SerializationInfo info, StreamingContext Context)
        {
            string[] keys = info.GetString("Keys").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var key in keys)
                this.Add(key, info.GetString(key));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Keys", string.Join(";", this.Keys.Cast<string>()));
            foreach (string key in this.Keys)
                info.AddValue(key.ToString(), this[key]);
        }

        /// <summary>
        /// A missing key attribute passes null to Add, which throws, and a key already present in
        /// any casing makes Add throw too.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }

            reader.Read();
            while (reader.NodeType != XmlNodeType.EndElement && reader.NodeType != XmlNodeType.None)
            {
                string key = reader.GetAttribute("key");
                reader.ReadStartElement("item");
                string tst = reader.ReadString();
                this.Add(key, tst);
                reader.ReadEndElement();
            }
            // Consumes the wrapper's end tag, so the reader stands after this element.
            reader.ReadEndElement();
        }

        /// <summary>
        /// Writes only the items, with keys in the lower case StringDictionary keeps; the caller
        /// writes the surrounding element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            foreach (string key in this.Keys)
            {
                writer.WriteStartElement("item");
                writer.WriteAttributeString("key", key.ToString());
                writer.WriteString(this[key]);
                writer.WriteEndElement();
            }
        }

        public XmlSchema GetSchema() => null;
    }
}
