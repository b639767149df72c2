/*
 * Caches one XmlSerializer per type in a static dictionary shared by all callers.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Raldero.Infrastructure.Xml {
    public class ManagedXmlSerializer {
        private static Dictionary<Type, XmlSerializer> XmlSerializerList = new Dictionary<Type, XmlSerializer>();

        public static XmlSerializer Create<TType>() {
            return Create(typeof(TType));
        }
        public static XmlSerializer Create(Type typ) {
            // The lock makes the lookup and the add one step, so two threads asking for a new type
            // cannot both add it.
            lock (XmlSerializerList) {
                XmlSerializer ser;
                XmlSerializerList.TryGetValue(typ, out ser);
                if(ser == null) {
                    ser = XmlSerializer.FromTypes(new Type[]{typ})[0];
                    XmlSerializerList.Add(typ, ser);
                }
                return ser;
            }
        }
    }
}
