using System.Xml.Serialization;

namespace Raldero.bamf.inge;

public static class Helper
{

    /// <summary>
    /// Synchronisiert den Zugriff auf die XmlSerializerCache-Eigenschaft während der Ausführung von GetXmlSerializer.<br />
    /// Wenn true, wird der Zugriff blockiert, ansonsten wird er als verfügbar deklariert.
    /// </summary>
    private static bool synclockExtreme;

    /// <summary>
    /// Wrapper-Methode für das Handling der Erstellung der Serializer im Zusammenhang mit der Meldungsserialisierung.
    /// </summary>
    public static XmlSerializer GetXmlSerializer(Type Type)
    {

        // Synchronisiere den Zugriff auf den XmlSerializerCache
        lock (XmlSerializerCache)
        {
            // Prüfe, ob der Zugriff derzeit blockiert ist. Wenn ja, wird die Methode erneut aufgerufen.
            if (synclockExtreme)
            {
                // Inside the lock the flag is always false again before the lock is released, so
                // this recursive branch is never reached in practice.
                return GetXmlSerializer(Type);
            }

            // Blockiere den exklusiven Zugriff auf den XmlSerializerCache während der Ausführung von GetXmlSerializer()
            synclockExtreme = true;

            // Den Serializer im Cache suchen und im Erfolgsfall aus dem Cache beziehen
            var key = Type.GetHashCode();
            // The key is the type's hash code, so two different types with the same hash would
            // share one serializer.
            if (XmlSerializerCache.ContainsKey(key))
            {
                synclockExtreme = false;
                return XmlSerializerCache[key];
            }
            else
            {
                // Den Serializer erstellen und unter dem Key im Cache ablegen
                XmlSerializer t;
                try
                {
                    t = XmlSerializer.FromTypes(new[] { Type })[0];
                    XmlSerializerCache.Add(key, t);
                }
                finally
                {
                    synclockExtreme = false;
                }

                // Blockade auf den exklusiven Zugriff auf den XmlSerializerCache aufheben
                synclockExtreme = false;
                return t;
            }
        }
    }

    /// <summary>
    /// Der XmlCache, welcher die Serializer für die Meldungen hält, um Ressourcen zu sparen.
    /// </summary>
    private static Dictionary<long, XmlSerializer> XmlSerializerCache = [];

    /// <summary>
    /// Generiert Fehlermeldungen für nicht erreichbaren Server.
    /// </summary>
    public static void HandleWebRequestException(Exception Exception)
    {
        // Always throws, so statements after a call to this method are never executed.
        throw new BamfConnectionException("Es trat ein Fehler bei der Kommunikation mit dem BAMF-Server auf.<br /><br />Dies kommt vor, wenn der Server nicht erreichbar ist oder die Antwort nicht erwartet wurde. Prüfen Sie, ob auf Ihrem Gerät das Internet zur Verfügung steht. Wenn dies der Fall ist kann es sein, dass der Server des BAMF für Wartungsarbeiten zeitweise außer Betrieb genommen wurde.<br />Versuchen Sie die Datenübertragung später noch einmal.<br/>Sollte sich dieser Zustand nach spätestens zwei Werktagen nicht ändern, wenden Sie sich an den Support.", Exception);
    }
}
