namespace Priletra.emaw.Core.emaw212 {
    using System.ComponentModel.DataAnnotations;
    using System.Xml.Serialization;
    using Raldero.Infrastructure.Attributes;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum AustrittsgrundAGHTyp {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Teilnehmer/in ist unbekannt verblieben")]
        Teilnehmerinistunbekanntverblieben,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Teilnehmer/in erscheint nicht mehr beim AGH-Traeger und reagiert auf eine schriftl" +
            "iche oder telefonische Kontaktaufnahme nicht")]
        TeilnehmerinerscheintnichtmehrbeimAGHTraegerundreagiertaufeineschriftlicheodertelefonischeKontaktaufnahmenicht,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Teilnehmer/in hat Arbeit aufgenommen")]
        TeilnehmerinhatArbeitaufgenommen,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Teilnehmer/in hat Ausbildung aufgenommen")]
        TeilnehmerinhatAusbildungaufgenommen,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Teilnehmer/in hat selbststaendige Taetigkeit")]
        TeilnehmerinhatselbststaendigeTaetigkeit,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Wechsel der Einsatzstelle")]
        WechselderEinsatzstelle,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("persoenliche Gruende (z.B. Umzug)")]
        persoenlicheGruendezBUmzug,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum BeendigungTyp {
        
        /// <remarks/>
        regulaer,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Arbeit")]
        vorzeitigArbeit,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Berufsvorbereitung")]
        vorzeitigBerufsvorbereitung,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Ausbildung betrieblich")]
        vorzeitigAusbildungbetrieblich,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Ausbildung schulisch")]
        vorzeitigAusbildungschulisch,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Studium")]
        vorzeitigStudium,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - selbstaendige Taetigkeit")]
        vorzeitigselbstaendigeTaetigkeit,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - gesundheitl. Beeintraechtigungen")]
        vorzeitiggesundheitlBeeintraechtigungen,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - vertragswidriges Verhalten")]
        vorzeitigvertragswidrigesVerhalten,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - fehlende Motivation/ Mitwirkung")]
        vorzeitigfehlendeMotivationMitwirkung,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Ueber-/ Unterforderung")]
        vorzeitigUeberUnterforderung,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - persoenliche Gruende (z.B. Umzug, Mutterschutz)")]
        vorzeitigpersoenlicheGruendezBUmzugMutterschutz,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Massnahmeziel aus anderen Gruenden nicht erreicht")]
        vorzeitigMassnahmezielausanderenGruendennichterreicht,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - betriebsbedingte Kuendigung")]
        vorzeitigbetriebsbedingteKuendigung,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Insolvenz des Traegers")]
        vorzeitigInsolvenzdesTraegers,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Sozialvers.pfl. Beschaeft. beim Entleiher")]
        vorzeitigSozialverspflBeschaeftbeimEntleiher,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Sozialvers.pfl. Beschaeft. bei anderem durch PSA vermittelten AG")]
        vorzeitigSozialverspflBeschaeftbeianderemdurchPSAvermitteltenAG,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Sozialvers.pfl. Beschaeft. ohne PSA-Beteilig. - Selbstsuche/andere")]
        vorzeitigSozialverspflBeschaeftohnePSABeteiligSelbstsucheandere,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Aufloes. Arbeitsverh./Kuend. durch PSA wegen FbW-Massnahme")]
        vorzeitigAufloesArbeitsverhKuenddurchPSAwegenFbWMassnahme,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Aufloes. Arbeitsverh./Kuend. durch PSA wegen anderer SGB III - Massnahme" +
            "")]
        vorzeitigAufloesArbeitsverhKuenddurchPSAwegenandererSGBIIIMassnahme,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Kuendigung durch Arbeitnehmer ohne Anschlussbeschaeftigung")]
        vorzeitigKuendigungdurchArbeitnehmerohneAnschlussbeschaeftigung,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Massnahmeziel vorzeitig erreicht")]
        vorzeitigMassnahmezielvorzeitigerreicht,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Werkstatt fuer behinderte Menschen")]
        vorzeitigWerkstattfuerbehinderteMenschen,
    }
    
    /// <remarks/>
#pragma warning disable CS1591
    public enum BeendigungTypUserFriendly {
        
        /// <remarks/>
        [Display(Name = "regulär", ShortName="regulär")]
        regulaer,
        
        /// <remarks/>
        [Display(Name = "vorzeitig - Arbeit")]
        vorzeitigArbeit,
        
        /// <remarks/>
        [Display(Name = "vorzeitig - Berufsvorbereitung")]
        vorzeitigBerufsvorbereitung,
        
        /// <remarks/>
        [Display(Name = "vorzeitig - Ausbildung betrieblich")]
        vorzeitigAusbildungbetrieblich,
        
        /// <remarks/>
        [Display(Name = "vorzeitig - Ausbildung schulisch")]
        vorzeitigAusbildungschulisch,
        
        /// <remarks/>
        [Display(Name = "vorzeitig - Studium")]
        vorzeitigStudium,
        
        /// <remarks/>
        [Display(Name = "vorzeitig - selbständige Tätigkeit")]
        vorzeitigselbstaendigeTaetigkeit,
        
        /// <remarks/>
        [Display(Name = "vorzeitig - gesundheitlich Beeinträchtigungen")]
        vorzeitiggesundheitlBeeintraechtigungen,
        
        /// <remarks/>
        [Display(Name = "vorzeitig - vertragswidriges Verhalten")]
        vorzeitigvertragswidrigesVerhalten,
        
        /// <remarks/>
        [Display(Name = "vorzeitig - fehlende Motivation/ Mitwirkung")]
        vorzeitigfehlendeMotivationMitwirkung,
        
        /// <remarks/>
        [Display(Name = "vorzeitig - Über-/ Unterforderung")]
        vorzeitigUeberUnterforderung,
        
        /// <remarks/>
        [Display(Name = "vorzeitig - persönliche Gründe (z.B. Umzug, Mutterschutz)")]
        vorzeitigpersoenlicheGruendezBUmzugMutterschutz,
        
        /// <remarks/>
        [Display(Name = "vorzeitig - Maßnahmeziel aus anderen Gründen nicht erreicht")]
        vorzeitigMassnahmezielausanderenGruendennichterreicht,
        
        /// <remarks/>
        [Display(Name = "vorzeitig - betriebsbedingte Kündigung")]
        [ValidityPeriodAttribute(null, @"17.08.2015")]
        vorzeitigbetriebsbedingteKuendigung,
        
        /// <remarks/>
        [Display(Name = "vorzeitig - Insolvenz des Trägers")]
        [ValidityPeriodAttribute(null, @"17.08.2015")]
        vorzeitigInsolvenzdesTraegers,
        
        /// <remarks/>
        [Display(Name = "vorzeitig - Sozialversicherungspflichtige Beschäftigung beim Entleiher")]
        [ValidityPeriodAttribute(null, @"17.08.2015")]
        vorzeitigSozialverspflBeschaeftbeimEntleiher,
        
        /// <remarks/>
        [Display(Name = "vorzeitig - Sozialversicherungspflichtige Beschäftigung bei anderem durch PSA" +
            " vermittelten AG")]
        [ValidityPeriodAttribute(null, @"17.08.2015")]
        vorzeitigSozialverspflBeschaeftbeianderemdurchPSAvermitteltenAG,
        
        /// <remarks/>
        [Display(Name = "vorzeitig - Sozialversicherungspflichtige Beschäftigung ohne PSA-Beteiligung - " +
            "Selbstsuche/andere")]
        [ValidityPeriodAttribute(null, @"17.08.2015")]
        vorzeitigSozialverspflBeschaeftohnePSABeteiligSelbstsucheandere,
        
        /// <remarks/>
        [Display(Name = "vorzeitig - Auflösung Arbeitsverhältnis/Kündigung durch PSA wegen FbW-Massnahm" +
            "e")]
        [ValidityPeriodAttribute(null, @"17.08.2015")]
        vorzeitigAufloesArbeitsverhKuenddurchPSAwegenFbWMassnahme,
        
        /// <remarks/>
        [Display(Name = "vorzeitig - Auflösung Arbeitsverhältnis/Kündigung durch PSA wegen anderer SGB II" +
            "I-Maßnahme")]
        [ValidityPeriodAttribute(null, @"17.08.2015")]
        vorzeitigAufloesArbeitsverhKuenddurchPSAwegenandererSGBIIIMassnahme,
        
        /// <remarks/>
        [Display(Name = "vorzeitig - Kündigung durch Arbeitnehmer ohne Anschlussbeschäftigung")]
        [ValidityPeriodAttribute(null, @"17.08.2015")]
        vorzeitigKuendigungdurchArbeitnehmerohneAnschlussbeschaeftigung,
        
        /// <remarks/>
        [Display(Name = "vorzeitig - Maßnahmeziel vorzeitig erreicht")]
        vorzeitigMassnahmezielvorzeitigerreicht,
        
        /// <remarks/>
        [Display(Name = "vorzeitig - Werkstatt für behinderte Menschen")]
        vorzeitigWerkstattfuerbehinderteMenschen,
    }
#pragma warning restore CS1591
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum BooleanStringTyp {
        
        /// <remarks/>
        J,
        
        /// <remarks/>
        N,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum EreignisArtTyp {
        
        /// <remarks/>
        AnmeldungKontakt,
        
        /// <remarks/>
        RueckmeldungKontakt,
        
        /// <remarks/>
        AnmeldungBAE,
        
        /// <remarks/>
        AnmeldungBVB,
        
        /// <remarks/>
        AnmeldungABH,
        
        /// <remarks/>
        AnmeldungAMP,
        
        /// <remarks/>
        AnmeldungREHA,
        
        /// <remarks/>
        SVAnmeldung,
        
        /// <remarks/>
        FeststellungFoerderbedarfABH,
        
        /// <remarks/>
        Eintritt,
        
        /// <remarks/>
        Planung,
        
        /// <remarks/>
        Nichtantritt,
        
        /// <remarks/>
        AnwesenheitMonat,
        
        /// <remarks/>
        WochenFehlzeit,
        
        /// <remarks/>
        Beurteilung,
        
        /// <remarks/>
        PhaseIVerlaengerung,
        
        /// <remarks/>
        Verlaengerung,
        
        /// <remarks/>
        PhaseIEnde,
        
        /// <remarks/>
        Austritt,
        
        /// <remarks/>
        AustrittBNF,
        
        /// <remarks/>
        AustrittBVB,
        
        /// <remarks/>
        AenderungAnsprechpartnerBA,
        
        /// <remarks/>
        AenderungTeilnehmerdaten,
        
        /// <remarks/>
        MitteilungAufstockungPlatzkapazitaet,
        
        /// <remarks/>
        BestaetigungAufstockungPlatzkapazitaet,
        
        /// <remarks/>
        KooperationBetrieb,
        
        /// <remarks/>
        FragebogenESF,
        
        /// <remarks/>
        MitteilungPraktikumsverguetung,
        
        /// <remarks/>
        WechselAusbildungsform,
        
        /// <remarks/>
        AusbildungsvertragVonTraeger,
        
        /// <remarks/>
        Korrektur,
        
        /// <remarks/>
        Mitteilung,
        
        /// <remarks/>
        Zustimmung,
        
        /// <remarks/>
        PhaseIZustimmung,
        
        /// <remarks/>
        Ablehnung,
        
        /// <remarks/>
        PhaseIAblehnung,
        
        /// <remarks/>
        AGHAnmeldung,
        
        /// <remarks/>
        AGHAbsageTraeger,
        
        /// <remarks/>
        AGHZusageTraeger,
        
        /// <remarks/>
        AGHAbsageAA,
        
        /// <remarks/>
        AGHZusageAA,
        
        /// <remarks/>
        AGHAenderungTeilnehmerdaten,
        
        /// <remarks/>
        AGHAenderungAnsprechpartnerTraegerteam,
        
        /// <remarks/>
        AGHAenderungAnsprechpartnerBetreuerteam,
        
        /// <remarks/>
        AGHAnforderungMassnahmebericht,
        
        /// <remarks/>
        AGHMassnahmebericht,
        
        /// <remarks/>
        AGHErledigungMassnahmebericht,
        
        /// <remarks/>
        AGHVerlaengerungTeilnahme,
        
        /// <remarks/>
        AGHAustrittVorzeitigVonJC,
        
        /// <remarks/>
        AGHAustrittVorzeitigVonTraeger,
        
        /// <remarks/>
        AGHBestaetigungAustritt,
        
        /// <remarks/>
        AGHAblehnungAustritt,
        
        /// <remarks/>
        AGHAnforderungMonatsabrechnung,
        
        /// <remarks/>
        AGHMonatsabrechnung,
        
        /// <remarks/>
        AGHBeanstandungMonatsabrechnung,
        
        /// <remarks/>
        AGHKorrekturMonatsabrechnung,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("AGH-Neu-AnforderungMonatsabrechnung")]
        AGHNeuAnforderungMonatsabrechnung,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("AGH-Neu-Monatsabrechnung")]
        AGHNeuMonatsabrechnung,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("AGH-Neu-BeanstandungMonatsabrechnung")]
        AGHNeuBeanstandungMonatsabrechnung,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("AGH-Neu-KorrekturMonatsabrechnung")]
        AGHNeuKorrekturMonatsabrechnung,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("AGH-Neu-MonatsabrechnungOhneBeanstandung")]
        AGHNeuMonatsabrechnungOhneBeanstandung,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("AGH-Neu-AuszahlungMonatsabrechnung")]
        AGHNeuAuszahlungMonatsabrechnung,
        
        /// <remarks/>
        AGHMitteilungLoeschungTeilnehmer,
        
        /// <remarks/>
        AGHNichtantrittVonTraeger,
        
        /// <remarks/>
        AGHBestaetigung,
        
        /// <remarks/>
        AGHAblehnung,
        
        /// <remarks/>
        UebermittlungTeilnehmerDokumente,
        
        /// <remarks/>
        UebermittlungMassnahmeDokumente,
        
        /// <remarks/>
        AsAAufforderungBegleitungsstunden,
        
        /// <remarks/>
        AsABegleitungsstunden,
        
        /// <remarks/>
        AsAMitteilungAenderungStundenanzahl,
        
        /// <remarks/>
        AsAZustimmungAenderungStundenanzahl,
        
        /// <remarks/>
        AsAAblehnungAenderungStundenanzahl,
        
        /// <remarks/>
        AblehnungAufstockungPlatzkapazitaet,
        
        /// <remarks/>
        AsAMeldungBegleitungsstunden,
        
        /// <remarks/>
        AsAZustimmungMeldungBegleitungsstunden,
        
        /// <remarks/>
        AsAAblehnungMeldungBegleitungsstunden,
        
        /// <remarks/>
        AsAAenderungStundenFoerderdauer,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum ErgebnisAusbildungTyp {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Abschluss erreicht")]
        Abschlusserreicht,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Abschluss nicht erreicht")]
        Abschlussnichterreicht,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Teilnahme vor Abschlusspruefung beendet")]
        TeilnahmevorAbschlusspruefungbeendet,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum FoerderzielABHTyp {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Item,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1: Integration in Ausbildung")]
        Item1IntegrationinAusbildung,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2: Verbleib in Ausbildung")]
        Item2VerbleibinAusbildung,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3: Wiederaufnahme der Ausbildung")]
        Item3WiederaufnahmederAusbildung,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("4: Festigung des Arbeitsverhältnisses")]
        Item4FestigungdesArbeitsverhältnisses,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5: Erfolgreicher Verlauf Einstiegsqualifizierung")]
        Item5ErfolgreicherVerlaufEinstiegsqualifizierung,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum GeschlTyp {
        
        /// <remarks/>
        W,
        
        /// <remarks/>
        M,
        
        /// <remarks/>
        X,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum GrundTyp {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Integration in Arbeit")]
        IntegrationinArbeit,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Integration in Ausbildung")]
        IntegrationinAusbildung,
        
        /// <remarks/>
        Pruefungswiederholung,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Verlaengerung ueber urspruengliche Teilnahmedauer")]
        VerlaengerungueberurspruenglicheTeilnahmedauer,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Weiterbewilligung ausserbetriebliche Ausbildung")]
        WeiterbewilligungausserbetrieblicheAusbildung,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("weitere Ausbildungsplatzsuche")]
        weitereAusbildungsplatzsuche,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum HSAZielTyp {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("HSA nicht angestrebt")]
        HSAnichtangestrebt,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("HSA angestrebt aber nicht erworben")]
        HSAangestrebtabernichterworben,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("HSA erworben")]
        HSAerworben,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum HinweisTyp {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Zu diesem Teilnehmer ist die Lieferung teilnehmerbezogener Ereignisse nicht mehr " +
            "moeglich")]
        ZudiesemTeilnehmeristdieLieferungteilnehmerbezogenerEreignissenichtmehrmoeglich,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types", IncludeInSchema=false)]
    public enum ItemChoiceType {
        
        /// <remarks/>
        april,
        
        /// <remarks/>
        august,
        
        /// <remarks/>
        dezember,
        
        /// <remarks/>
        februar,
        
        /// <remarks/>
        januar,
        
        /// <remarks/>
        juli,
        
        /// <remarks/>
        juni,
        
        /// <remarks/>
        maerz,
        
        /// <remarks/>
        mai,
        
        /// <remarks/>
        november,
        
        /// <remarks/>
        oktober,
        
        /// <remarks/>
        september,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum JaTyp {
        
        /// <remarks/>
        J,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum KundeZeitverteilungTyp {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1-Tage-Woche")]
        Item1TageWoche,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2-Tage-Woche")]
        Item2TageWoche,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3-Tage-Woche")]
        Item3TageWoche,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("4-Tage-Woche")]
        Item4TageWoche,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5-Tage-Woche")]
        Item5TageWoche,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6-Tage-Woche")]
        Item6TageWoche,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("7-Tage-Woche")]
        Item7TageWoche,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum MassnahmeEinstiegTyp {
        
        /// <remarks/>
        EA,
        
        /// <remarks/>
        GS,
        
        /// <remarks/>
        UQ,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum NeinTyp {
        
        /// <remarks/>
        N,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum NichtantrittGrundTyp {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Mehrfache Kontaktversuche erfolglos")]
        MehrfacheKontaktversucheerfolglos,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Fehlende Mitwirkung")]
        FehlendeMitwirkung,
        
        /// <remarks/>
        Arbeitsstelle,
        
        /// <remarks/>
        Ausbildungsstelle,
        
        /// <remarks/>
        Selbstaendigkeit,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Weiterer Schulbesuch (Allg. / BBS)")]
        WeitererSchulbesuchAllgBBS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Andere Massnahmen")]
        AndereMassnahmen,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Bundeswehr/Zivildienst")]
        BundeswehrZivildienst,
        
        /// <remarks/>
        Mutterschutz,
        
        /// <remarks/>
        Elternzeit,
        
        /// <remarks/>
        Umzug,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Krankheit / Tod")]
        KrankheitTod,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Ohne Angabe von Gruenden")]
        OhneAngabevonGruenden,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum PhaseIGrundTyp {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Verlaengerung ueber urspruengliche Teilnahmedauer")]
        VerlaengerungueberurspruenglicheTeilnahmedauer,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum RechtskreisTyp {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SGB II")]
        SGBII,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SGB III")]
        SGBIII,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum TraegerAbsageGrundTyp {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("TN nicht erschienen")]
        TNnichterschienen,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("TN lehnt ab")]
        TNlehntab,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Traeger lehnt ab")]
        Traegerlehntab,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("TN hat Arbeit aufgenommen")]
        TNhatArbeitaufgenommen,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("TN hat Ausbildung aufgenommen")]
        TNhatAusbildungaufgenommen,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Teilnehmer/in nicht erschienen")]
        Teilnehmerinnichterschienen,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Teilnehmer/in lehnt ab")]
        Teilnehmerinlehntab,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Teilnehmer/in hat Arbeit aufgenommen")]
        TeilnehmerinhatArbeitaufgenommen,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Teilnehmer/in hat Ausbildung aufgenommen")]
        TeilnehmerinhatAusbildungaufgenommen,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Mehrfache Kontaktversuche erfolglos")]
        MehrfacheKontaktversucheerfolglos,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum UnterstuetzungsElementTyp {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Stuetz- u. Foerderunterricht")]
        StuetzuFoerderunterricht,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Stabilisierung betrieblicher Berufsausbildung")]
        StabilisierungbetrieblicherBerufsausbildung,
    }
#pragma warning restore CS1591
}
