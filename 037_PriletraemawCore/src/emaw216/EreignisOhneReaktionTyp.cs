using System.Xml.Serialization;

namespace Priletra.emaw.Core.emaw216
{
    /// <summary>
    /// Written for this project: the base of this version's events that ask for no reply, from its
    /// callers (the subclasses, EreignisTyp.BemerkungUntyped/BezugIdUntyped). It cannot be joined to
    /// a sibling version's class, whose base is that version's EreignisTyp; it writes the same
    /// elements as EreignismitBezugTyp beside it.
    /// </summary>
    [XmlType(Namespace="http://ba.emaw.types")]
    public abstract class EreignisOhneReaktionTyp : EreignisTyp
    {
        [XmlElement(Order=0)] public string bezugsid { get; set; }

        [XmlElement(Order=1)] public string bemerkung { get; set; }

        [XmlElement(Order=2)] public NeinTyp erfordertreaktion { get; set; } = NeinTyp.N;

        [XmlIgnore] public bool erfordertreaktionSpecified { get; set; } = true;
    }
}
