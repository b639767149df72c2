namespace Priletra.emaw.Core.emaw211 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum AAAbsageGrundTyp {
        
        [System.Xml.Serialization.XmlEnumAttribute("fuer die vorgesehene DKZ-Teilnahme steht kein TN-Platz zur Verfuegung")]
        fuerdievorgeseheneDKZTeilnahmestehtkeinTNPlatzzurVerfuegung,
        
        [System.Xml.Serialization.XmlEnumAttribute("die mitgeteilten veraenderten Beginn- und Endedaten koennen nicht akzeptiert werden")]
        diemitgeteiltenveraendertenBeginnundEndedatenkoennennichtakzeptiertwerden,
        
        [System.Xml.Serialization.XmlEnumAttribute("die von Ihnen mitgeteilten Angaben zur individuellen woechentlichen Teilnahmezeit koennen nicht akzeptiert werden")]
        dievonIhnenmitgeteiltenAngabenzurindividuellenwoechentlichenTeilnahmezeitkoennennichtakzeptiertwerden,
        
        [System.Xml.Serialization.XmlEnumAttribute("die von Ihnen mitgeteilten Angaben zur individuellen Zeitverteilung koennen nicht akzeptiert werden")]
        dievonIhnenmitgeteiltenAngabenzurindividuellenZeitverteilungkoennennichtakzeptiertwerden,
        
        [System.Xml.Serialization.XmlEnumAttribute("die von Ihnen mitgeteilte veraenderte Arbeitszeitform kann nicht akzeptiert werden")]
        dievonIhnenmitgeteilteveraenderteArbeitszeitformkannnichtakzeptiertwerden,
        
        [System.Xml.Serialization.XmlEnumAttribute("die von Ihnen mitgeteilte veraenderte regelmaessige Arbeitszeit kann nicht akzeptiert werden")]
        dievonIhnenmitgeteilteveraenderteregelmaessigeArbeitszeitkannnichtakzeptiertwerden,
        
        [System.Xml.Serialization.XmlEnumAttribute("die von Ihnen mitgeteilten veraenderten regelmaessigen Arbeitstage koennen nicht akzeptiert werden")]
        dievonIhnenmitgeteiltenveraendertenregelmaessigenArbeitstagekoennennichtakzeptiertwerden,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum AGHAblehnungGrundTyp {
        
        [System.Xml.Serialization.XmlEnumAttribute("fuer jeweiligen Monat wurde bereits eine Monatsabrechnung verschickt")]
        fuerjeweiligenMonatwurdebereitseineMonatsabrechnungverschickt,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum AGHBerichtTyp {
        
        [System.Xml.Serialization.XmlEnumAttribute("Zwischenbericht - nach der Haelfte der bewilligten Foerderzeit")]
        ZwischenberichtnachderHaelftederbewilligtenFoerderzeit,
        
        [System.Xml.Serialization.XmlEnumAttribute("Ergebnisbericht - zum Ende der Massnahme")]
        ErgebnisberichtzumEndederMassnahme,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum AGHProgrammTyp {
        
        [System.Xml.Serialization.XmlEnumAttribute("0")]
        Item0,
        
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1,
        
        [System.Xml.Serialization.XmlEnumAttribute("2")]
        Item2,
        
        [System.Xml.Serialization.XmlEnumAttribute("3")]
        Item3,
        
        [System.Xml.Serialization.XmlEnumAttribute("4")]
        Item4,
        
        [System.Xml.Serialization.XmlEnumAttribute("5")]
        Item5,
        
        [System.Xml.Serialization.XmlEnumAttribute("6")]
        Item6,
        
        [System.Xml.Serialization.XmlEnumAttribute("7")]
        Item7,
        
        [System.Xml.Serialization.XmlEnumAttribute("8")]
        Item8,
        
        [System.Xml.Serialization.XmlEnumAttribute("9")]
        Item9,
        
        [System.Xml.Serialization.XmlEnumAttribute("10")]
        Item10,
        
        [System.Xml.Serialization.XmlEnumAttribute("11")]
        Item11,
        
        [System.Xml.Serialization.XmlEnumAttribute("12")]
        Item12,
    }

}
