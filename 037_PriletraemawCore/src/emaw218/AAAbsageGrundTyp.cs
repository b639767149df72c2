using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Priletra.emaw.Core.emaw218;

[GeneratedCode("xsd", "4.8.3928.0")]
[Serializable]
[XmlType(Namespace = "http://ba.emaw.types")]
public enum AAAbsageGrundTyp
{
    [XmlEnum("fuer die vorgesehene DKZ-Teilnahme steht kein TN-Platz zur Verfuegung")]
    fuerdievorgeseheneDKZTeilnahmestehtkeinTNPlatzzurVerfuegung,

    [XmlEnum("die mitgeteilten veraenderten Beginn- und Endedaten koennen nicht akzeptiert werden")]
    diemitgeteiltenveraendertenBeginnundEndedatenkoennennichtakzeptiertwerden,

    [XmlEnum("die von Ihnen mitgeteilten Angaben zur individuellen woechentlichen Teilnahmezeit koennen nicht akzeptiert werden")]
    dievonIhnenmitgeteiltenAngabenzurindividuellenwoechentlichenTeilnahmezeitkoennennichtakzeptiertwerden,

    [XmlEnum("die von Ihnen mitgeteilten Angaben zur individuellen Zeitverteilung koennen nicht akzeptiert werden")]
    dievonIhnenmitgeteiltenAngabenzurindividuellenZeitverteilungkoennennichtakzeptiertwerden,

    [XmlEnum("die von Ihnen mitgeteilte veraenderte Arbeitszeitform kann nicht akzeptiert werden")]
    dievonIhnenmitgeteilteveraenderteArbeitszeitformkannnichtakzeptiertwerden,

    [XmlEnum("die von Ihnen mitgeteilte veraenderte regelmaessige Arbeitszeit kann nicht akzeptiert werden")]
    dievonIhnenmitgeteilteveraenderteregelmaessigeArbeitszeitkannnichtakzeptiertwerden,

    [XmlEnum("die von Ihnen mitgeteilten veraenderten regelmaessigen Arbeitstage koennen nicht akzeptiert werden")]
    dievonIhnenmitgeteiltenveraendertenregelmaessigenArbeitstagekoennennichtakzeptiertwerden
}
