using Raldero.emaw.dyn.xmlDocument;

namespace BelveNor.EmawSim;

/// <summary>Reading of event XML the view models share.</summary>
internal static class XmlElementExtensions
{
    /// <summary>
    /// The participant reference (CoSachID, lower case) an entry names: below section where the entry has that
    /// part, else on the entry itself; null when it names none.
    /// </summary>
    public static string GetReference(this XmlElement element, string section)
    {
        var part = section is null || element[section].IsNull() ? element : element[section];
        return part["cosachid"].GetString()?.ToLower();
    }
}
