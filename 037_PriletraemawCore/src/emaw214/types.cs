namespace Priletra.emaw.Core.emaw214 {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum AGHAblehnungGrundTyp {
        
        [System.Xml.Serialization.XmlEnumAttribute("fuer jeweiligen Monat wurde bereits eine Monatsabrechnung verschickt")]
        fuerjeweiligenMonatwurdebereitseineMonatsabrechnungverschickt,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum AGHBerichtTyp {
        
        [System.Xml.Serialization.XmlEnumAttribute("Zwischenbericht - nach der Haelfte der bewilligten Foerderzeit")]
        ZwischenberichtnachderHaelftederbewilligtenFoerderzeit,
        
        [System.Xml.Serialization.XmlEnumAttribute("Ergebnisbericht - zum Ende der Massnahme")]
        ErgebnisberichtzumEndederMassnahme,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum AnforderungsArtTyp {
        
        Erstaufforderung,
        
        Nachmeldung,
        
        Erinnerung,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum AnlassTyp {
        
        [System.Xml.Serialization.XmlEnumAttribute("zum Ende der EA")]
        zumEndederEA,
        
        [System.Xml.Serialization.XmlEnumAttribute("zum Ende der GS")]
        zumEndederGS,
        
        [System.Xml.Serialization.XmlEnumAttribute("zum Ende der FS")]
        zumEndederFS,
        
        Zwischenpruefung,
        
        Abschlusspruefung,
        
        [System.Xml.Serialization.XmlEnumAttribute("Sonstiger Anlass")]
        SonstigerAnlass,
        
        [System.Xml.Serialization.XmlEnumAttribute("Massnahmeaustritt/-ende")]
        Massnahmeaustrittende,
        
        Massnahmeverlaengerung,

        [System.Xml.Serialization.XmlEnumAttribute("nach Abschluss 1. Ausbildungsjahr")]
        nachAbschluss1Ausbildungsjahr,
        
        [System.Xml.Serialization.XmlEnumAttribute("nach Abschluss 2. Ausbildungsjahr")]
        nachAbschluss2Ausbildungsjahr,
        
        [System.Xml.Serialization.XmlEnumAttribute("nach Abschluss 3. Ausbildungsjahr")]
        nachAbschluss3Ausbildungsjahr,
        
        [System.Xml.Serialization.XmlEnumAttribute("Ende der Vorabgangsklasse")]
        EndederVorabgangsklasse,
        
        [System.Xml.Serialization.XmlEnumAttribute("Ende des ersten Schulhalbjahres Abgangsklasse")]
        EndedeserstenSchulhalbjahresAbgangsklasse,
        
        [System.Xml.Serialization.XmlEnumAttribute("Beendigung der Schulzeit / Schulabschluss")]
        BeendigungderSchulzeitSchulabschluss,
        
        [System.Xml.Serialization.XmlEnumAttribute("6 Monate nach Aufnahme der Ausbildung")]
        Item6MonatenachAufnahmederAusbildung,
        
        [System.Xml.Serialization.XmlEnumAttribute("12 Monate nach Beendigung der Schulzeit")]
        Item12MonatenachBeendigungderSchulzeit,
        
        [System.Xml.Serialization.XmlEnumAttribute("Ende Einstiegsphase")]
        EndeEinstiegsphase,
        
        [System.Xml.Serialization.XmlEnumAttribute("4 Wochen vor Ende")]
        Item4WochenvorEnde,
        
        Entscheidungsvorschlag,
        
        [System.Xml.Serialization.XmlEnumAttribute("Start-LuV")]
        StartLuV,
        
        [System.Xml.Serialization.XmlEnumAttribute("Verlaufs-LuV")]
        VerlaufsLuV,
        
        [System.Xml.Serialization.XmlEnumAttribute("Abschluss-LuV")]
        AbschlussLuV,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum AnredeTyp {
        
        ohne,
        
        Herr,
        
        Frau,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum AnwesenheitAuspraegungTyp {
        
        [System.Xml.Serialization.XmlEnumAttribute("kein Termin")]
        keinTermin,
        
        Anwesenheit,
        
        [System.Xml.Serialization.XmlEnumAttribute("Anwesenheit - Praesenz")]
        AnwesenheitPraesenz,
        
        [System.Xml.Serialization.XmlEnumAttribute("Anwesenheit - Online")]
        AnwesenheitOnline,
        
        Ferien,
        
        Berufsschule,
        
        Praktikum,
        
        Pruefungstag,
        
        [System.Xml.Serialization.XmlEnumAttribute("Bekanntgabe Pruefungsergebnis")]
        BekanntgabePruefungsergebnis,
        
        [System.Xml.Serialization.XmlEnumAttribute("Fehlzeit - krank - Erstbescheinigung")]
        FehlzeitkrankErstbescheinigung,
        
        [System.Xml.Serialization.XmlEnumAttribute("Fehlzeit - krank - Folgebescheinigung")]
        FehlzeitkrankFolgebescheinigung,
        
        [System.Xml.Serialization.XmlEnumAttribute("Fehlzeit - krank - Kind krank")]
        FehlzeitkrankKindkrank,
        
        [System.Xml.Serialization.XmlEnumAttribute("Fehlzeit - entschuldigtes Fehlen - ohne AU")]
        FehlzeitentschuldigtesFehlenohneAU,
        
        [System.Xml.Serialization.XmlEnumAttribute("Fehlzeit - unentschuldigtes Fehlen - Sachverhaltsaufklaerung den Grundsaetzen des §20 SGB X entsprechend erfolgt")]
        FehlzeitunentschuldigtesFehlenSachverhaltsaufklaerungdenGrundsaetzendes20SGBXentsprechenderfolgt,
        
        [System.Xml.Serialization.XmlEnumAttribute("Fehlzeit - unentschuldigtes Fehlen - Sachverhaltsaufklaerung den Grundsaetzen des §20 SGB X entsprechend nicht erfolgt")]
        FehlzeitunentschuldigtesFehlenSachverhaltsaufklaerungdenGrundsaetzendes20SGBXentsprechendnichterfolgt,
        
        [System.Xml.Serialization.XmlEnumAttribute("MuSchG / Elternzeit")]
        MuSchGElternzeit,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum ArbeitszeitFormTyp {
        
        Vollzeit,
        
        [System.Xml.Serialization.XmlEnumAttribute("Teilzeit - Vormittags")]
        TeilzeitVormittags,
        
        [System.Xml.Serialization.XmlEnumAttribute("Teilzeit - Nachmittags")]
        TeilzeitNachmittags,
        
        [System.Xml.Serialization.XmlEnumAttribute("Teilzeit - Abend")]
        TeilzeitAbend,
        
        [System.Xml.Serialization.XmlEnumAttribute("Teilzeit Schicht")]
        TeilzeitSchicht,
        
        Wochenende,
        
        Nachtarbeit,
        
        Schicht,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum ArtDurchfuehrendeStelleTyp {
        
        TR,
        
        ES,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum AufstockungReduzierungTyp {
        
        Aufstockung,
        
        Reduzierung,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum AusbildungsformTyp {
        
        Integrativ,
        
        Kooperativ,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum AusbildungsformV2Typ {
        
        Integrativ,
        
        Kooperativ,
        
        [System.Xml.Serialization.XmlEnumAttribute("VAmB/betriebsnah")]
        VAmBbetriebsnah,
        
        [System.Xml.Serialization.XmlEnumAttribute("Betrieblich begleitet")]
        Betrieblichbegleitet,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum AusbildungsvertragVonDokumentArtTyp {
        
        [System.ComponentModel.DataAnnotations.Display(Name="Ausbildungsvertrag")]
        Ausbildungsvertrag,

        [System.ComponentModel.DataAnnotations.Display(Name="eingetragener Ausbildungsvertrag/Kammernachweis")]
        [System.Xml.Serialization.XmlEnumAttribute("eingetragener Ausbildungsvertrag/Kammernachweis")]
        eingetragenerAusbildungsvertragKammernachweis,
        
        Kooperationsvertrag,
        
        [System.ComponentModel.DataAnnotations.Display(Name="Bescheinigung Ausbildereignung")]
        [System.Xml.Serialization.XmlEnumAttribute("Bescheinigung Ausbildereignung")]
        BescheinigungAusbildereignung,

        [System.ComponentModel.DataAnnotations.Display(Name="Umschulungsvertrag")]
        Umschulungsvertrag,
        
        [System.ComponentModel.DataAnnotations.Display(Name="Erklärung des Ausbildungsbetriebes")]
        [System.Xml.Serialization.XmlEnumAttribute("Erklaerung des Ausbildungsbetriebes")]
        ErklaerungdesAusbildungsbetriebes,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum AustrittAblehnungAGHTyp {
        
        [System.Xml.Serialization.XmlEnumAttribute("das Austrittsdatum liegt nicht im Teilnahmezeitraum")]
        dasAustrittsdatumliegtnichtimTeilnahmezeitraum,
        
        [System.Xml.Serialization.XmlEnumAttribute("fuer jeweiligen Monat wurde bereits eine Monatsabrechnung verschickt")]
        fuerjeweiligenMonatwurdebereitseineMonatsabrechnungverschickt,
    }
}
