namespace Priletra.emaw.Core.emaw211 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum AnforderungsArtTyp {
        
        Erstaufforderung,
        
        Nachmeldung,
        
        Erinnerung,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum AnredeTyp {
        
        ohne,
        
        Herr,
        
        Frau,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum AnwesenheitAuspraegungTyp {
        
        [System.Xml.Serialization.XmlEnumAttribute("kein Termin")]
        keinTermin,
        
        Anwesenheit,
        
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
        
        [System.Xml.Serialization.XmlEnumAttribute("Fehlzeit - unentschuldigtes Fehlen - Sachverhaltsaufklaerung den Grundsaetze" +
            "n des §20 SGB X entsprechend erfolgt")]
        FehlzeitunentschuldigtesFehlenSachverhaltsaufklaerungdenGrundsaetzendes20SGBXentsprechenderfolgt,
        
        [System.Xml.Serialization.XmlEnumAttribute("Fehlzeit - unentschuldigtes Fehlen - Sachverhaltsaufklaerung den Grundsaetze" +
            "n des §20 SGB X entsprechend nicht erfolgt")]
        FehlzeitunentschuldigtesFehlenSachverhaltsaufklaerungdenGrundsaetzendes20SGBXentsprechendnichterfolgt,
        
        [System.Xml.Serialization.XmlEnumAttribute("MuSchG / Elternzeit")]
        MuSchGElternzeit,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum ArtDurchfuehrendeStelleTyp {
        
        TR,
        
        ES,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum AusbildungsformTyp {
        
        Integrativ,
        
        Kooperativ,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum AustrittAblehnungAGHTyp {
        
        [System.Xml.Serialization.XmlEnumAttribute("das Austrittsdatum liegt nicht im Teilnahmezeitraum")]
        dasAustrittsdatumliegtnichtimTeilnahmezeitraum,
        
        [System.Xml.Serialization.XmlEnumAttribute("fuer jeweiligen Monat wurde bereits eine Monatsabrechnung verschickt")]
        fuerjeweiligenMonatwurdebereitseineMonatsabrechnungverschickt,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum AustrittsgrundAGHTyp {
        
        [System.Xml.Serialization.XmlEnumAttribute("Teilnehmer/in ist unbekannt verblieben")]
        Teilnehmerinistunbekanntverblieben,
        
        [System.Xml.Serialization.XmlEnumAttribute("Teilnehmer/in erscheint nicht mehr beim AGH-Traeger und reagiert auf eine schri" +
            "ftliche oder telefonische Kontaktaufnahme nicht")]
        TeilnehmerinerscheintnichtmehrbeimAGHTraegerundreagiertaufeineschriftlicheodertelefonischeKontaktaufnahmenicht,
        
        [System.Xml.Serialization.XmlEnumAttribute("Teilnehmer/in hat Arbeit aufgenommen")]
        TeilnehmerinhatArbeitaufgenommen,
        
        [System.Xml.Serialization.XmlEnumAttribute("Teilnehmer/in hat Ausbildung aufgenommen")]
        TeilnehmerinhatAusbildungaufgenommen,
        
        [System.Xml.Serialization.XmlEnumAttribute("Teilnehmer/in hat selbststaendige Taetigkeit")]
        TeilnehmerinhatselbststaendigeTaetigkeit,
        
        [System.Xml.Serialization.XmlEnumAttribute("Wechsel der Einsatzstelle")]
        WechselderEinsatzstelle,
        
        [System.Xml.Serialization.XmlEnumAttribute("persoenliche Gruende (z.B. Umzug)")]
        persoenlicheGruendezBUmzug,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum BeendigungTyp {
        
        regulaer,
        
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Arbeit")]
        vorzeitigArbeit,
        
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Berufsvorbereitung")]
        vorzeitigBerufsvorbereitung,
        
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Ausbildung betrieblich")]
        vorzeitigAusbildungbetrieblich,
        
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Ausbildung schulisch")]
        vorzeitigAusbildungschulisch,
        
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Studium")]
        vorzeitigStudium,
        
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - selbstaendige Taetigkeit")]
        vorzeitigselbstaendigeTaetigkeit,
        
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - gesundheitl. Beeintraechtigungen")]
        vorzeitiggesundheitlBeeintraechtigungen,
        
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - vertragswidriges Verhalten")]
        vorzeitigvertragswidrigesVerhalten,
        
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - fehlende Motivation/ Mitwirkung")]
        vorzeitigfehlendeMotivationMitwirkung,
        
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Ueber-/ Unterforderung")]
        vorzeitigUeberUnterforderung,
        
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - persoenliche Gruende (z.B. Umzug, Mutterschutz)")]
        vorzeitigpersoenlicheGruendezBUmzugMutterschutz,
        
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Massnahmeziel aus anderen Gruenden nicht erreicht")]
        vorzeitigMassnahmezielausanderenGruendennichterreicht,
        
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - betriebsbedingte Kuendigung")]
        vorzeitigbetriebsbedingteKuendigung,
        
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Insolvenz des Traegers")]
        vorzeitigInsolvenzdesTraegers,
        
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Sozialvers.pfl. Beschaeft. beim Entleiher")]
        vorzeitigSozialverspflBeschaeftbeimEntleiher,
        
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Sozialvers.pfl. Beschaeft. bei anderem durch PSA vermittelten AG")]
        vorzeitigSozialverspflBeschaeftbeianderemdurchPSAvermitteltenAG,
        
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Sozialvers.pfl. Beschaeft. ohne PSA-Beteilig. - Selbstsuche/andere" +
            "")]
        vorzeitigSozialverspflBeschaeftohnePSABeteiligSelbstsucheandere,
        
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Aufloes. Arbeitsverh./Kuend. durch PSA wegen FbW-Massnahme")]
        vorzeitigAufloesArbeitsverhKuenddurchPSAwegenFbWMassnahme,
        
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Aufloes. Arbeitsverh./Kuend. durch PSA wegen anderer SGB III - Mas" +
            "snahme")]
        vorzeitigAufloesArbeitsverhKuenddurchPSAwegenandererSGBIIIMassnahme,
        
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Kuendigung durch Arbeitnehmer ohne Anschlussbeschaeftigung")]
        vorzeitigKuendigungdurchArbeitnehmerohneAnschlussbeschaeftigung,
        
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Massnahmeziel vorzeitig erreicht")]
        vorzeitigMassnahmezielvorzeitigerreicht,
        
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Werkstatt fuer behinderte Menschen")]
        vorzeitigWerkstattfuerbehinderteMenschen,
        
        ausbildungsbetrieb_vertragsende,
        
        arbeitsverhaeltnis_vertragsende,
    }
    
    public enum BeendigungTypUserFriendly {
        
        [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="regulär", ShortName="regulär")]
        regulaer,
        
        [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - Arbeit")]
        vorzeitigArbeit,
        
        [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - Berufsvorbereitung")]
        vorzeitigBerufsvorbereitung,
        
        [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - Ausbildung betrieblich")]
        vorzeitigAusbildungbetrieblich,
        
        [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - Ausbildung schulisch")]
        vorzeitigAusbildungschulisch,
        
        [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - Studium")]
        vorzeitigStudium,
        
        [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - selbständige Tätigkeit")]
        vorzeitigselbstaendigeTaetigkeit,
        
        [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - gesundheitlich Beeinträchtigungen")]
        vorzeitiggesundheitlBeeintraechtigungen,
        
        [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - vertragswidriges Verhalten")]
        vorzeitigvertragswidrigesVerhalten,
        
        [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - fehlende Motivation/ Mitwirkung")]
        vorzeitigfehlendeMotivationMitwirkung,
        
        [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - Über-/ Unterforderung")]
        vorzeitigUeberUnterforderung,
        
        [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - persönliche Gründe (z.B. Umzug, Mutterschutz)")]
        vorzeitigpersoenlicheGruendezBUmzugMutterschutz,
        
        [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - Maßnahmeziel aus anderen Gründen nicht erreicht")]
        vorzeitigMassnahmezielausanderenGruendennichterreicht,
        
        [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - betriebsbedingte Kündigung")]
        [Raldero.Infrastructure.Attributes.ValidityPeriodAttribute((string)null, "17.08.2015")]
        vorzeitigbetriebsbedingteKuendigung,
        
        [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - Insolvenz des Trägers")]
        [Raldero.Infrastructure.Attributes.ValidityPeriodAttribute((string)null, "17.08.2015")]
        vorzeitigInsolvenzdesTraegers,
        
        [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - Sozialversicherungspflichtige Beschäftigung beim Entleiher")]
        [Raldero.Infrastructure.Attributes.ValidityPeriodAttribute((string)null, "17.08.2015")]
        vorzeitigSozialverspflBeschaeftbeimEntleiher,
        
        [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - Sozialversicherungspflichtige Beschäftigung bei anderem durch PSA vermittelten AG")]
        [Raldero.Infrastructure.Attributes.ValidityPeriodAttribute((string)null, "17.08.2015")]
        vorzeitigSozialverspflBeschaeftbeianderemdurchPSAvermitteltenAG,
        
        [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - Sozialversicherungspflichtige Beschäftigung ohne PSA-Beteiligung - Selbstsuche/andere")]
        [Raldero.Infrastructure.Attributes.ValidityPeriodAttribute((string)null, "17.08.2015")]
        vorzeitigSozialverspflBeschaeftohnePSABeteiligSelbstsucheandere,
        
        [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - Auflösung Arbeitsverhältnis/Kündigung durch PSA wegen FbW-Massnahme")]
        [Raldero.Infrastructure.Attributes.ValidityPeriodAttribute((string)null, "17.08.2015")]
        vorzeitigAufloesArbeitsverhKuenddurchPSAwegenFbWMassnahme,
        
        [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - Auflösung Arbeitsverhältnis/Kündigung durch PSA wegen anderer SGB III-Maßnahme")]
        [Raldero.Infrastructure.Attributes.ValidityPeriodAttribute((string)null, "17.08.2015")]
        vorzeitigAufloesArbeitsverhKuenddurchPSAwegenandererSGBIIIMassnahme,
        
        [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - Kündigung durch Arbeitnehmer ohne Anschlussbeschäftigung")]
        [Raldero.Infrastructure.Attributes.ValidityPeriodAttribute((string)null, "17.08.2015")]
        vorzeitigKuendigungdurchArbeitnehmerohneAnschlussbeschaeftigung,
        
        [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - Maßnahmeziel vorzeitig erreicht")]
        vorzeitigMassnahmezielvorzeitigerreicht,
        
        [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - Werkstatt für behinderte Menschen")]
        vorzeitigWerkstattfuerbehinderteMenschen,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum BooleanStringTyp {
        
        J,
        
        N,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum EreignisArtTyp {
        
        AnmeldungKontakt,
        
        RueckmeldungKontakt,
        
        AnmeldungBAE,
        
        AnmeldungBVB,
        
        AnmeldungABH,
        
        AnmeldungAMP,
        
        AnmeldungREHA,
        
        SVAnmeldung,
        
        FeststellungFoerderbedarfABH,
        
        Eintritt,
        
        Planung,
        
        Nichtantritt,
        
        AnwesenheitMonat,
        
        WochenFehlzeit,
        
        Beurteilung,
        
        PhaseIVerlaengerung,
        
        Verlaengerung,
        
        PhaseIEnde,
        
        Austritt,
        
        AustrittBNF,
        
        AustrittBVB,
        
        AenderungAnsprechpartnerBA,
        
        AenderungTeilnehmerdaten,
        
        MitteilungAufstockungPlatzkapazitaet,
        
        BestaetigungAufstockungPlatzkapazitaet,
        
        KooperationBetrieb,
        
        FragebogenESF,
        
        MitteilungPraktikumsverguetung,
        
        WechselAusbildungsform,
        
        AusbildungsvertragVonTraeger,
        
        Korrektur,
        
        Mitteilung,
        
        Zustimmung,
        
        PhaseIZustimmung,
        
        Ablehnung,
        
        PhaseIAblehnung,
        
        AGHAnmeldung,
        
        AGHAbsageTraeger,
        
        AGHZusageTraeger,
        
        AGHAbsageAA,
        
        AGHZusageAA,
        
        AGHAenderungTeilnehmerdaten,
        
        AGHAenderungAnsprechpartnerTraegerteam,
        
        AGHAenderungAnsprechpartnerBetreuerteam,
        
        AGHAnforderungMassnahmebericht,
        
        AGHMassnahmebericht,
        
        AGHErledigungMassnahmebericht,
        
        AGHVerlaengerungTeilnahme,
        
        AGHAustrittVorzeitigVonJC,
        
        AGHAustrittVorzeitigVonTraeger,
        
        AGHBestaetigungAustritt,
        
        AGHAblehnungAustritt,
        
        AGHAnforderungMonatsabrechnung,
        
        AGHMonatsabrechnung,
        
        AGHBeanstandungMonatsabrechnung,
        
        AGHKorrekturMonatsabrechnung,
        
        [System.Xml.Serialization.XmlEnumAttribute("AGH-Neu-AnforderungMonatsabrechnung")]
        AGHNeuAnforderungMonatsabrechnung,
        
        [System.Xml.Serialization.XmlEnumAttribute("AGH-Neu-Monatsabrechnung")]
        AGHNeuMonatsabrechnung,
        
        [System.Xml.Serialization.XmlEnumAttribute("AGH-Neu-BeanstandungMonatsabrechnung")]
        AGHNeuBeanstandungMonatsabrechnung,
        
        [System.Xml.Serialization.XmlEnumAttribute("AGH-Neu-KorrekturMonatsabrechnung")]
        AGHNeuKorrekturMonatsabrechnung,
        
        [System.Xml.Serialization.XmlEnumAttribute("AGH-Neu-MonatsabrechnungOhneBeanstandung")]
        AGHNeuMonatsabrechnungOhneBeanstandung,
        
        [System.Xml.Serialization.XmlEnumAttribute("AGH-Neu-AuszahlungMonatsabrechnung")]
        AGHNeuAuszahlungMonatsabrechnung,
        
        AGHMitteilungLoeschungTeilnehmer,
        
        AGHNichtantrittVonTraeger,
        
        AGHBestaetigung,
        
        AGHAblehnung,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum ErgebnisAusbildungTyp {
        
        [System.Xml.Serialization.XmlEnumAttribute("Abschluss erreicht")]
        Abschlusserreicht,
        
        [System.Xml.Serialization.XmlEnumAttribute("Abschluss nicht erreicht")]
        Abschlussnichterreicht,
        
        [System.Xml.Serialization.XmlEnumAttribute("Teilnahme vor Abschlusspruefung beendet")]
        TeilnahmevorAbschlusspruefungbeendet,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum FoerderzielABHTyp {
        
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Item,
        
        [System.Xml.Serialization.XmlEnumAttribute("1: Integration in Ausbildung")]
        Item1IntegrationinAusbildung,
        
        [System.Xml.Serialization.XmlEnumAttribute("2: Verbleib in Ausbildung")]
        Item2VerbleibinAusbildung,
        
        [System.Xml.Serialization.XmlEnumAttribute("3: Wiederaufnahme der Ausbildung")]
        Item3WiederaufnahmederAusbildung,
        
        [System.Xml.Serialization.XmlEnumAttribute("4: Festigung des Arbeitsverhältnisses")]
        Item4FestigungdesArbeitsverhältnisses,
        
        [System.Xml.Serialization.XmlEnumAttribute("5: Erfolgreicher Verlauf Einstiegsqualifizierung")]
        Item5ErfolgreicherVerlaufEinstiegsqualifizierung,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum GeschlTyp {
        
        W,
        
        M,
        
        X,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum GrundTyp {
        
        [System.Xml.Serialization.XmlEnumAttribute("Integration in Arbeit")]
        IntegrationinArbeit,
        
        [System.Xml.Serialization.XmlEnumAttribute("Integration in Ausbildung")]
        IntegrationinAusbildung,
        
        Pruefungswiederholung,
        
        [System.Xml.Serialization.XmlEnumAttribute("Verlaengerung ueber urspruengliche Teilnahmedauer")]
        VerlaengerungueberurspruenglicheTeilnahmedauer,
        
        [System.Xml.Serialization.XmlEnumAttribute("Weiterbewilligung ausserbetriebliche Ausbildung")]
        WeiterbewilligungausserbetrieblicheAusbildung,
        
        [System.Xml.Serialization.XmlEnumAttribute("weitere Ausbildungsplatzsuche")]
        weitereAusbildungsplatzsuche,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum HSAZielTyp {
        
        [System.Xml.Serialization.XmlEnumAttribute("HSA nicht angestrebt")]
        HSAnichtangestrebt,
        
        [System.Xml.Serialization.XmlEnumAttribute("HSA angestrebt aber nicht erworben")]
        HSAangestrebtabernichterworben,
        
        [System.Xml.Serialization.XmlEnumAttribute("HSA erworben")]
        HSAerworben,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum HinweisTyp {
        
        [System.Xml.Serialization.XmlEnumAttribute("Zu diesem Teilnehmer ist die Lieferung teilnehmerbezogener Ereignisse nicht mehr" +
            " moeglich")]
        ZudiesemTeilnehmeristdieLieferungteilnehmerbezogenerEreignissenichtmehrmoeglich,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types", IncludeInSchema=false)]
    public enum ItemChoiceType {
        
        april,
        
        august,
        
        dezember,
        
        februar,
        
        januar,
        
        juli,
        
        juni,
        
        maerz,
        
        mai,
        
        november,
        
        oktober,
        
        september,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum JaTyp {
        
        J,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum KundeZeitverteilungTyp {
        
        [System.Xml.Serialization.XmlEnumAttribute("1-Tage-Woche")]
        Item1TageWoche,
        
        [System.Xml.Serialization.XmlEnumAttribute("2-Tage-Woche")]
        Item2TageWoche,
        
        [System.Xml.Serialization.XmlEnumAttribute("3-Tage-Woche")]
        Item3TageWoche,
        
        [System.Xml.Serialization.XmlEnumAttribute("4-Tage-Woche")]
        Item4TageWoche,
        
        [System.Xml.Serialization.XmlEnumAttribute("5-Tage-Woche")]
        Item5TageWoche,
        
        [System.Xml.Serialization.XmlEnumAttribute("6-Tage-Woche")]
        Item6TageWoche,
        
        [System.Xml.Serialization.XmlEnumAttribute("7-Tage-Woche")]
        Item7TageWoche,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum MassnahmeEinstiegTyp {
        
        EA,
        
        GS,
        
        UQ,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum NeinTyp {
        
        N,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum NichtantrittGrundTyp {
        
        [System.Xml.Serialization.XmlEnumAttribute("Mehrfache Kontaktversuche erfolglos")]
        MehrfacheKontaktversucheerfolglos,
        
        [System.Xml.Serialization.XmlEnumAttribute("Fehlende Mitwirkung")]
        FehlendeMitwirkung,
        
        Arbeitsstelle,
        
        Ausbildungsstelle,
        
        Selbstaendigkeit,
        
        [System.Xml.Serialization.XmlEnumAttribute("Weiterer Schulbesuch (Allg. / BBS)")]
        WeitererSchulbesuchAllgBBS,
        
        [System.Xml.Serialization.XmlEnumAttribute("Andere Massnahmen")]
        AndereMassnahmen,
        
        [System.Xml.Serialization.XmlEnumAttribute("Bundeswehr/Zivildienst")]
        BundeswehrZivildienst,
        
        Mutterschutz,
        
        Elternzeit,
        
        Umzug,
        
        [System.Xml.Serialization.XmlEnumAttribute("Krankheit / Tod")]
        KrankheitTod,
        
        [System.Xml.Serialization.XmlEnumAttribute("Ohne Angabe von Gruenden")]
        OhneAngabevonGruenden,
    }
}
