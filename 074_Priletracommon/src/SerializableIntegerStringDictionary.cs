/*
 * Dictionary from int to string with the same binary and XML layouts as
 * SerializableIntegerIntegerDictionary. The locked get_/set_ accessors return null for a missing
 * key and store any value, null included, so get_SecureAccess1 cannot tell a missing key from a
 * stored null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Priletra.common
{
    [Serializable]
    public class SerializableIntegerStringDictionary : Dictionary<int, string>, ISerializable, IXmlSerializable
    {
        [NonSerialized] private object _SecureAccessSync = new object();

        public SerializableIntegerStringDictionary()
            : base()
        {
        }

        public string get_SecureAccess1(int key)
        {
            lock (_SecureAccessSync)
            {
                return this.ContainsKey(key) ? base[key] : null;
            }
        }

        /// <summary>
        /// Unlike the int variant, null is stored as a value instead of removing the key.
        /// </summary>
        public void set_SecureAccess1(int key, string value)
        {
            lock (_SecureAccessSync)
            {
                if (this.ContainsKey(key))
                    base[key] = value;
                else
                    this.Add(key, value);
            }
        }

        /// <summary>
        /// Keys "3;10" with entries "3" and "10" restore two items; the values are taken as stored,
        /// without parsing.
        /// </summary>
        protected SerializableIntegerStringDictionary(SerializationInfo info, StreamingContext Context)
        {
            string[] keys = info.GetString("Keys").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var key in keys)
                this.Add(int.Parse(key), info.GetString(key));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Keys", string.Join(";", this.Keys));
            foreach (var key in this.Keys)
                info.AddValue(key.ToString(), this[key]);
        }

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
                // A missing or non-numeric key becomes 0 instead of throwing, so a second such
                // item collides with the first and makes Add throw.
                int.TryParse(reader.GetAttribute("key"), out int key);
                reader.ReadStartElement("item");
                string tst = reader.ReadString();
                this.Add(key, tst);
                reader.ReadEndElement();
            }
            // Consumes the wrapper's end tag, so the reader stands after this element.
            reader.ReadEndElement();
        }

        /// <summary>
        /// Writes only the items; the caller writes the surrounding element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            foreach (var key in this.Keys)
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
