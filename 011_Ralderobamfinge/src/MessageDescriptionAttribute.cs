using System.Linq;
using System.Reflection;
using System.Runtime.Versioning;

namespace Raldero.bamf.inge;


/// <summary>
/// Attribut das die Beschreibungen der einzelnen Meldungen kapselt, sowie des BAMF-Datentypes der diversen Messages.
/// </summary>
[SupportedOSPlatform("windows")]
public class MessageDescriptionAttribute(string Name, BamfDatentypen Type) : Attribute
{
    public string Name { get; set; } = Name;

    public BamfDatentypen Type { get; set; } = Type;

    /// <summary>
    /// Holt das MessageDescription-Attribut der Meldung.
    /// </summary>
    public static MessageDescriptionAttribute GetAttribute(InputMessages.InputMessageBase Data)
    {
        // First() throws when the message type has no MessageDescriptionAttribute, including
        // through inheritance, so every message class must declare one.
        return (MessageDescriptionAttribute)Data.GetType().GetCustomAttributes(typeof(MessageDescriptionAttribute), true).First();
    }
}
