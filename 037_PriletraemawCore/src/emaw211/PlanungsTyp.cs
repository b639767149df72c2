namespace Priletra.emaw.Core.emaw211
{
    /// <summary>
    /// Written for this project: named by the XmlInclude lists of EreignisTyp and
    /// EreignisOhneReaktionTyp; nothing reads or sets members of it, so it has none of its own.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class PlanungsTyp : EreignisOhneReaktionTyp
    {
    }
}
