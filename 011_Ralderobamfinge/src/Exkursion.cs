/*
 * XML-serializable excursion record holding a date and a destination, written as two ordered
 * elements under its own namespace.
 */
using System.Diagnostics;
using System.Xml.Serialization;

namespace Raldero.bamf.inge;

[Serializable]
[DebuggerStepThrough]
[XmlType(Namespace = "http://bamf.bund.de/InGeOnline/Exkursion/2.3")]
public class Exkursion
{

    private System.DateTime datumField;

    private string zielField;

    /// <summary>
    /// Only the date part is written; any time of day is dropped.
    /// </summary>
    [XmlElement(DataType = "date", Order = 0)]
    public System.DateTime datum
    {
        get => datumField;
        set => datumField = value;
    }

    [XmlElement(Order = 1)]
    public string ziel
    {
        get => zielField;
        set => zielField = value;
    }
}
