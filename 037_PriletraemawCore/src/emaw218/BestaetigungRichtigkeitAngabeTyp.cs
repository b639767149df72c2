// Written for this project: the declaration of complete and correct data that an AGH report (three
// elements) and an AGH monthly billing (four elements: also the notice of the billing declaration)
// carry, with the signer; from Priletra.life's eM@w wizard, which fills them in.
using System.Xml.Serialization;

namespace Priletra.emaw.Core.emaw218
{
    [XmlType(Namespace = "http://ba.emaw.types")]
    public class BestaetigungRichtigkeitAngabe3ElementeTyp
    {
        public BooleanStringTyp ich_bestaetige_die_vollstaendigkeit_und_richtigkeit_der_angaben { get; set; }
        public string signaturberechtigter_name { get; set; }
        public string signaturberechtigter_vorname { get; set; }
    }

    [XmlType(Namespace = "http://ba.emaw.types")]
    public class BestaetigungRichtigkeitAngabe4ElementeTyp
    {
        public BooleanStringTyp ich_bestaetige_die_vollstaendigkeit_und_richtigkeit_der_angaben { get; set; }
        public BooleanStringTyp kenntnisnahme_erklaerung_zur_uebermittlung_der_monatsabrechnung { get; set; }
        public string signaturberechtigter_name { get; set; }
        public string signaturberechtigter_vorname { get; set; }
    }

    public partial class AGHMassnahmeberichtTyp
    {
        public BestaetigungRichtigkeitAngabe3ElementeTyp bestaetigungrichtigkeit3elemente { get; set; }
    }

    public abstract partial class AbrechnungAGHTyp
    {
        public BestaetigungRichtigkeitAngabe4ElementeTyp bestaetigungrichtigkeit4elemente { get; set; }
    }
}
