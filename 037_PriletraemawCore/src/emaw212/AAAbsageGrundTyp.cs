namespace Priletra.emaw.Core.emaw212
{
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum AAAbsageGrundTyp {
        
        /// <remarks/>
        [XmlEnumAttribute("fuer die vorgesehene DKZ-Teilnahme steht kein TN-Platz zur Verfuegung")]
        fuerdievorgeseheneDKZTeilnahmestehtkeinTNPlatzzurVerfuegung,
        
        /// <remarks/>
        [XmlEnumAttribute("die mitgeteilten veraenderten Beginn- und Endedaten koennen nicht akzeptier" +
            "t werden")]
        diemitgeteiltenveraendertenBeginnundEndedatenkoennennichtakzeptiertwerden,
        
        /// <remarks/>
        [XmlEnumAttribute("die von Ihnen mitgeteilten Angaben zur individuellen woechentlichen Teilnah" +
            "mezeit koennen nicht akzeptiert werden")]
        dievonIhnenmitgeteiltenAngabenzurindividuellenwoechentlichenTeilnahmezeitkoennennichtakzeptiertwerden,
        
        /// <remarks/>
        [XmlEnumAttribute("die von Ihnen mitgeteilten Angaben zur individuellen Zeitverteilung koenne" +
            "n nicht akzeptiert werden")]
        dievonIhnenmitgeteiltenAngabenzurindividuellenZeitverteilungkoennennichtakzeptiertwerden,
        
        /// <remarks/>
        [XmlEnumAttribute("die von Ihnen mitgeteilte veraenderte Arbeitszeitform kann nicht akzeptiert" +
            " werden")]
        dievonIhnenmitgeteilteveraenderteArbeitszeitformkannnichtakzeptiertwerden,
        
        /// <remarks/>
        [XmlEnumAttribute("die von Ihnen mitgeteilte veraenderte regelmaessige Arbeitszeit kann nicht" +
            " akzeptiert werden")]
        dievonIhnenmitgeteilteveraenderteregelmaessigeArbeitszeitkannnichtakzeptiertwerden,
        
        /// <remarks/>
        [XmlEnumAttribute("die von Ihnen mitgeteilten veraenderten regelmaessigen Arbeitstage koennen" +
            " nicht akzeptiert werden")]
        dievonIhnenmitgeteiltenveraendertenregelmaessigenArbeitstagekoennennichtakzeptiertwerden,
    }
}
