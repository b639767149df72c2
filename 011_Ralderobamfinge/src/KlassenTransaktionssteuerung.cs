/*
 * Plain XML-serializable containers for a service reply: a transaction identifier plus a list of
 * numbered messages, each with identifier, text and description.
 */
using System.Xml.Serialization;

namespace Raldero.bamf.inge;

public class Meldung
{
    private string kennungField;

    private string meldungField;

    private string beschreibungField;

    private long sequenzField;

    [XmlElement(Order = 0)]
    public string kennung
    {
        get => kennungField;
        set => kennungField = value;
    }

    [XmlElement(Order = 1)]
    public string meldung
    {
        get => meldungField;
        set => meldungField = value;
    }

    [XmlElement(Order = 2)]
    public string beschreibung
    {
        get => beschreibungField;
        set => beschreibungField = value;
    }

    [XmlElement(Order = 3)]
    public long sequenz
    {
        get => sequenzField;
        set => sequenzField = value;
    }
}

public class Transaktionsdaten
{
    private string kennungField;

    private Meldung[] meldungField;

    [XmlElement(Order = 0)]
    public string kennung
    {
        get => kennungField;
        set => kennungField = value;
    }

    /// <summary>
    /// The array is written as repeated meldung elements directly inside the parent, without a
    /// wrapping element; a null array writes no element.
    /// </summary>
    [XmlElement("meldung", Order = 1)]
    public Meldung[] meldung
    {
        get => meldungField;
        set => meldungField = value;
    }
}
