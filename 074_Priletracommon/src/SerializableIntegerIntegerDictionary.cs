/*
 * Dictionary from int to int that binary serialization stores as a semicolon-joined key list plus
 * one entry per key, and XmlSerializer as item elements with a key attribute. The get_/set_
 * accessors take a private lock and treat a missing key as null, and the Flag1 pair reads and
 * writes bits of a value on top of them. Only those accessors are locked; plain indexer or Add
 * calls are not.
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
    public class SerializableIntegerIntegerDictionary : Dictionary<int, int>, ISerializable, IXmlSerializable
    {
        [NonSerialized] private object _SecureAccessSync = new object();

        public SerializableIntegerIntegerDictionary()
            : base()
        {
        }

        public int? get_SecureAccess(int key)
        {
            lock (_SecureAccessSync)
            {
                return this.ContainsKey(key) ? base[key] : (int?) null;
            }
        }

        /// <summary>
        /// Null removes the key, a value inserts or overwrites it, and null for a missing key does
        /// nothing.
        /// </summary>
        public void set_SecureAccess(int key, int? value)
        {
            lock (_SecureAccessSync)
            {
                if (this.ContainsKey(key))
                {
                    if (!value.HasValue)
                        this.Remove(key);
                    else
                        base[key] = value.Value;
                }
                else
                {
                    if (value.HasValue)
                        this.Add(key, value.Value);
                }
            }
        }

        /// <summary>
        /// True only when every bit of flag is set; a missing key uses DefaultFlags. With stored
        /// value 5, flag 4 gives true, but flag 6 gives false because 5 &amp; 6 is 4. The lock is
        /// reentrant, so the nested get_SecureAccess call does not block.
        /// </summary>
        public bool get_SecureAccessFlag1(int key, int flag, int DefaultFlags = 0)
        {
            lock (_SecureAccessSync)
            {
                return ((get_SecureAccess(key) ?? DefaultFlags) & flag) == flag;
            }
        }

        /// <summary>
        /// Sets or clears the bits of flag, starting from DefaultFlags for a missing key:
        /// DefaultFlags 1, flag 4 and value true stores 5. Clearing down to 0 stores 0 rather than
        /// removing the key.
        /// </summary>
        public void set_SecureAccessFlag1(int key, int flag, int DefaultFlags = 0, bool value = false)
        {
            lock (_SecureAccessSync)
            {
                var bef = get_SecureAccess(key);
                if (value)
                    set_SecureAccess(key, (bef ?? DefaultFlags) | flag);
                else
                    set_SecureAccess(key, (bef ?? DefaultFlags) & ~flag);
            }
        }

        /// <summary>
        /// Rebuilds from the layout GetObjectData writes: {3:7, 10:2} arrives as Keys "3;10" plus
        /// entries "3"="7" and "10"="2". An empty dictionary has Keys "", which yields no keys.
        /// </summary>
        protected SerializableIntegerIntegerDictionary(SerializationInfo info, StreamingContext Context)
        {
            string[] keys = info.GetString("Keys").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var key in keys)
                this.Add(int.Parse(key), int.Parse(info.GetString(key)));
        }

        /// <summary>
        /// Replaces the base Dictionary data with this plain key list, so only this constructor can
        /// read it back.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Keys", string.Join(";", this.Keys));
            foreach (var key in this.Keys)
                info.AddValue(key.ToString(), this[key].ToString());
        }

        /// <summary>
        /// Expects item elements with a key attribute inside the wrapper. A non-numeric key or
        /// value makes int.Parse throw, and a repeated key makes Add throw.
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
                int key = int.Parse(reader.GetAttribute("key"));
                reader.ReadStartElement("item");
                int tst = int.Parse(reader.ReadString());
                this.Add(key, tst);
                reader.ReadEndElement();
            }
            // Consumes the wrapper's end tag, so the reader stands after this element.
            reader.ReadEndElement();
        }

        /// <summary>
        /// Writes only the items; the surrounding element is written by the caller, such as
        /// XmlSerializer.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            foreach (var key in this.Keys)
            {
                writer.WriteStartElement("item");
                writer.WriteAttributeString("key", key.ToString());
                writer.WriteString(this[key].ToString());
                writer.WriteEndElement();
            }
        }

        public XmlSchema GetSchema() => null;
    }
}
