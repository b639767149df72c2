/*
 * Keeps an int-to-string dictionary that can be saved both by formatter-based serialization and by
 * XmlSerializer. The formatter path writes every key as one semicolon-joined string and each value
 * under its key's decimal text, and the protected constructor rebuilds entries from that. The XML
 * path writes one "item" element per entry with a "key" attribute and reads them back in the same
 * shape. Two lock-guarded accessors offer get-or-null and add-or-replace.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;


namespace Priletra.common
{
        //for XmlSerializable   like a Dictionary<string,string>  ; where key1 is an Integer/int/long 
        [Serializable]
        public class SerializableIntegerStringDictionary : Dictionary<int, string> , ISerializable, IXmlSerializable
        {
            /// <summary>
            /// The field initializer runs in both constructors, so an instance rebuilt by
            /// deserialization also gets its own lock.
            /// </summary>
            [NonSerialized] // Mark the field as NonSerialized
            private readonly Lock _SecureAccessSync = new Lock();

            public SerializableIntegerStringDictionary()
            {
            }
 
            public string get_SecureAccess1(int key)
            {
                using (System.Threading.Lock.Scope _ = _SecureAccessSync.EnterScope())
                {
                    // An absent key and a key stored with a null value both give null, so callers
                    // cannot tell them apart here.
                    return ContainsKey(key) ? this[key] : null;
                }
            }

            public void set_SecureAccess1(int key, string value)
            {
                using (System.Threading.Lock.Scope _ = _SecureAccessSync.EnterScope())
                {
                    // Replaces the value of an existing key and adds a new one otherwise, so a
                    // repeated key never throws.
                    if (ContainsKey(key))
                        this[key] = value;
                    else
                        Add(key, value);
                }
            }

            protected SerializableIntegerStringDictionary(SerializationInfo info, StreamingContext Context)
            {
                // For keys 3 and 17 the "Keys" entry is "3;17" and the values sit under "3" and
                // "17"; an empty dictionary stores "", which RemoveEmptyEntries turns into no
                // keys.
                string[] keys = info.GetString("Keys").Split(';', StringSplitOptions.RemoveEmptyEntries);
                foreach (string K in keys)
                    Add(int.Parse(K), info.GetString(K));
            }

            [Obsolete("This API supports obsolete formatter-based serialization. It should not be called or extended by application code.", DiagnosticId = "SYSLIB0051", UrlFormat = "https://aka.ms/dotnet-warnings/{0}")]
            public override void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                info.AddValue("Keys", string.Join(";", Keys));
                foreach (int K in Keys)
                    info.AddValue(K.ToString(), this[K]);
            }

            //for IXmlSerializable
            public void ReadXml(XmlReader reader)
            {
                //read of the children ("item" elements)
                if (!reader.IsEmptyElement)
                {
                    if (reader.Read())
                        while (reader.NodeType != XmlNodeType.EndElement
                            && reader.NodeType != XmlNodeType.None)
                        {
                            int key;
                            // A missing or non-numeric key attribute leaves key at 0, so a second
                            // such item makes Add throw for the duplicate key.
                            int.TryParse(reader.GetAttribute("key"), out key);
                            reader.ReadStartElement("item");
                            string value = reader.ReadString();
                            Add(key, value);
                            reader.ReadEndElement(); // from "item"
                        }
                    // Consumes the wrapper element's end tag so the reader is left after this
                    // dictionary.
                    if (reader.NodeType == XmlNodeType.EndElement)
                        reader.ReadEndElement();
                }
                else
                    reader.Read();
            }

            public void WriteXml(XmlWriter writer)
            {
                // Only the item elements are written; the surrounding element is written by the
                // caller.
                foreach (var keyValuePair in this)
                {
                    writer.WriteStartElement("item");
                    writer.WriteAttributeString("key", keyValuePair.Key.ToString());
                    writer.WriteString(keyValuePair.Value);
                    writer.WriteEndElement();
                }
            }

            public XmlSchema GetSchema() => null;

        }
}
