/*
 * Shared helpers: a lock-guarded cache of XmlSerializer instances keyed by a type's hash code, and
 * a converter that turns any communication failure into BamfConnectionException. That exception
 * carries a German user-facing message containing HTML line breaks.
 */
using System;
using System.Xml.Schema;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ServiceModel.Channels;

namespace Priletra.bamf
{
    public static class Helper
    {

        /// <summary>
        /// Keys are Type.GetHashCode values, not the types themselves.
        /// </summary>
        private static Dictionary<long, XmlSerializer> XmlSerializerCache = new Dictionary<long, XmlSerializer>();

        public static XmlSerializer GetXmlSerializer(Type Type)
        {
            var typeHash = Type.GetHashCode();
            lock (XmlSerializerCache)
            {
                if (synclockExtreme)
                    return GetXmlSerializer(Type);
                synclockExtreme = true;

                if (XmlSerializerCache.ContainsKey(typeHash))
                {
                    synclockExtreme = false;
                    return XmlSerializerCache[typeHash];
                }

                XmlSerializer serializer;
                try
                {
                    // FromTypes does not reuse generated serializer assemblies on its own, so the
                    // cache avoids generating a new one on each call.
                    serializer = XmlSerializer.FromTypes(new[] { Type })[0];

                    XmlSerializerCache.Add(typeHash, serializer);
                }
                finally
                {
                    // Clears the flag even when FromTypes throws, so later calls take the normal
                    // path.
                    synclockExtreme = false;
                }
                return serializer;
            }
        }

        private static bool synclockExtreme;

        /// <summary>
        /// Never returns normally, and the original exception is kept as InnerException.
        /// </summary>
        public static void HandleWebRequestException(Exception Exception)
        {
            throw new BamfConnectionException(@"Es trat ein Fehler bei der Kommunikation mit dem BAMF-Server auf.<br /><br />Dies kommt vor, wenn der Server nicht erreichbar ist oder die Antwort nicht erwartet wurde. Prüfen Sie, ob auf Ihrem Gerät das Internet zur Verfügung steht. Wenn dies der Fall ist kann es sein, dass der Server des BAMF für Wartungsarbeiten zeitweise außer Betrieb genommen wurde.<br />Versuchen Sie die Datenübertragung später noch einmal.<br/>Sollte sich dieser Zustand nach spätestens zwei Werktagen nicht ändern, wenden Sie sich an den Support.",
                Exception);
        }
    }
}
