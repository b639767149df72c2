/*
 * Keeps one XmlSerializer per type in a shared dictionary, because XmlSerializer.FromTypes
 * generates a new serializer on each call. The serializer is built outside the lock and the
 * dictionary is checked again before inserting. If two threads build one for the same type at
 * once, the one stored first is returned to both.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Priletra.common
{
    public class ManagedXmlSerializer
    {
        private static Dictionary<Type, XmlSerializer> XmlSerializerList = new Dictionary<Type, XmlSerializer>();

        public static XmlSerializer ManagedFromType(System.Type typ)
        {
            XmlSerializer ret;
            lock (XmlSerializerList)
            {
                XmlSerializerList.TryGetValue(typ, out ret);
            }
            if (ret != null)
                return ret;
            else
            {
                ret = XmlSerializer.FromTypes(new Type[] { typ })[0];
                lock (XmlSerializerList)
                {
                    XmlSerializer existing;
                    if (XmlSerializerList.TryGetValue(typ, out existing))
                        ret = existing;
                    else
                        XmlSerializerList.Add(typ, ret);
                }
                return ret;
            }
        }
    }
}
