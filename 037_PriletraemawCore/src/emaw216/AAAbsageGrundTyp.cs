namespace Priletra.emaw.Core.emaw216
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public enum AAAbsageGrundTyp
    {

        [System.Xml.Serialization.XmlEnumAttribute("fuer die vorgesehene DKZ-Teilnahme steht kein TN-Platz zur Verfuegung")]
        fuerdievorgeseheneDKZTeilnahmestehtkeinTNPlatzzurVerfuegung,

        [System.Xml.Serialization.XmlEnumAttribute("die mitgeteilten veraenderten Beginn- und Endedaten koennen nicht akzeptiert werden")]
        diemitgeteiltenveraendertenBeginnundEndedatenkoennennichtakzeptiertwerden,

        [System.Xml.Serialization.XmlEnumAttribute("die von Ihnen mitgeteilten Angaben zur individuellen woechentlichen Teilnahmezeit koennen ni" +
            "cht akzeptiert werden")]
        dievonIhnenmitgeteiltenAngabenzurindividuellenwoechentlichenTeilnahmezeitkoennennichtakzeptiertwerden,

        [System.Xml.Serialization.XmlEnumAttribute("die von Ihnen mitgeteilten Angaben zur individuellen Zeitverteilung koennen nicht akzeptiert" +
            " werden")]
        dievonIhnenmitgeteiltenAngabenzurindividuellenZeitverteilungkoennennichtakzeptiertwerden,

        [System.Xml.Serialization.XmlEnumAttribute("die von Ihnen mitgeteilte veraenderte Arbeitszeitform kann nicht akzeptiert werden")]
        dievonIhnenmitgeteilteveraenderteArbeitszeitformkannnichtakzeptiertwerden,

        [System.Xml.Serialization.XmlEnumAttribute("die von Ihnen mitgeteilte veraenderte regelmaessige Arbeitszeit kann nicht akzeptiert werden")]
        dievonIhnenmitgeteilteveraenderteregelmaessigeArbeitszeitkannnichtakzeptiertwerden,

        [System.Xml.Serialization.XmlEnumAttribute("die von Ihnen mitgeteilten veraenderten regelmaessigen Arbeitstage koennen nicht akzeptiert " +
            "werden")]
        dievonIhnenmitgeteiltenveraendertenregelmaessigenArbeitstagekoennennichtakzeptiertwerden,
    }
}
