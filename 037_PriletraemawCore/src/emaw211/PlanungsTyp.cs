namespace Priletra.emaw.Core.emaw211
{
    /// <summary>
    /// Written for this project: named by the XmlInclude lists of EreignisTyp and
    /// EreignisOhneReaktionTyp; its one member is the planned months that the history import reads.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class PlanungsTyp : EreignisOhneReaktionTyp
    {
        /// <summary>The planned days, month by month (read by Priletra.life's history import).</summary>
        [System.Xml.Serialization.XmlElementAttribute("kalendermonat", Order=0)]
        public KalenderMonatBasisTyp[] kalendermonat { get; set; }
    }
}
