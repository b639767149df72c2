using System;
using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using Raldero.Infrastructure.Attributes;

namespace Priletra.emaw.Core.emaw214 {
    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [XmlType(Namespace="http://ba.emaw.types")]
    public enum AustrittsgrundAGHTyp {
        [XmlEnum("Teilnehmer/in ist unbekannt verblieben")]
        Teilnehmerinistunbekanntverblieben,
        
        [XmlEnum("Teilnehmer/in erscheint nicht mehr beim AGH-Traeger und reagiert auf eine schriftliche oder telefonische Kontaktaufnahme nicht")]
        TeilnehmerinerscheintnichtmehrbeimAGHTraegerundreagiertaufeineschriftlicheodertelefonischeKontaktaufnahmenicht,
        
        [XmlEnum("Teilnehmer/in hat Arbeit aufgenommen")]
        TeilnehmerinhatArbeitaufgenommen,
        
        [XmlEnum("Teilnehmer/in hat Ausbildung aufgenommen")]
        TeilnehmerinhatAusbildungaufgenommen,
        
        [XmlEnum("Teilnehmer/in hat selbststaendige Taetigkeit")]
        TeilnehmerinhatselbststaendigeTaetigkeit,
        
        [XmlEnum("Wechsel der Einsatzstelle")]
        WechselderEinsatzstelle,
        
        [XmlEnum("persoenliche Gruende (z.B. Umzug)")]
        persoenlicheGruendezBUmzug,
    }
    
    
    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [XmlType(Namespace="http://ba.emaw.types")]
    public enum BeendigungTyp {
        regulaer,
        
        [XmlEnum("vorzeitig - Arbeit")]
        vorzeitigArbeit,
        
        [XmlEnum("vorzeitig - Berufsvorbereitung")]
        vorzeitigBerufsvorbereitung,
        
        [XmlEnum("vorzeitig - Ausbildung betrieblich")]
        vorzeitigAusbildungbetrieblich,
        
        [XmlEnum("vorzeitig - Ausbildung schulisch")]
        vorzeitigAusbildungschulisch,
        
        [XmlEnum("vorzeitig - Ausbildung ausserbetrieblich")]
        vorzeitigAusbildungausserbetrieblich,
        
        [XmlEnum("vorzeitig - Studium")]
        vorzeitigStudium,
        
        [XmlEnum("vorzeitig - selbstaendige Taetigkeit")]
        vorzeitigselbstaendigeTaetigkeit,
        
        [XmlEnum("vorzeitig - gesundheitl. Beeintraechtigungen")]
        vorzeitiggesundheitlBeeintraechtigungen,
        
        [XmlEnum("vorzeitig - vertragswidriges Verhalten")]
        vorzeitigvertragswidrigesVerhalten,
        
        [XmlEnum("vorzeitig - fehlende Motivation/ Mitwirkung")]
        vorzeitigfehlendeMotivationMitwirkung,
        
        [XmlEnum("vorzeitig - Ueber-/ Unterforderung")]
        vorzeitigUeberUnterforderung,
        
        [XmlEnum("vorzeitig - persoenliche Gruende (z.B. Umzug, Mutterschutz)")]
        vorzeitigpersoenlicheGruendezBUmzugMutterschutz,
        
        [XmlEnum("vorzeitig - Massnahmeziel aus anderen Gruenden nicht erreicht")]
        vorzeitigMassnahmezielausanderenGruendennichterreicht,
        
        [XmlEnum("vorzeitig - betriebsbedingte Kuendigung")]
        vorzeitigbetriebsbedingteKuendigung,
        
        [XmlEnum("vorzeitig - Insolvenz des Traegers")]
        vorzeitigInsolvenzdesTraegers,
        
        [XmlEnum("vorzeitig - Sozialvers.pfl. Beschaeft. beim Entleiher")]
        vorzeitigSozialverspflBeschaeftbeimEntleiher,
        
        [XmlEnum("vorzeitig - Sozialvers.pfl. Beschaeft. bei anderem durch PSA vermittelten AG")]
        vorzeitigSozialverspflBeschaeftbeianderemdurchPSAvermitteltenAG,
        
        [XmlEnum("vorzeitig - Sozialvers.pfl. Beschaeft. ohne PSA-Beteilig. - Selbstsuche/andere")]
        vorzeitigSozialverspflBeschaeftohnePSABeteiligSelbstsucheandere,
        
        [XmlEnum("vorzeitig - Aufloes. Arbeitsverh./Kuend. durch PSA wegen FbW-Massnahme")]
        vorzeitigAufloesArbeitsverhKuenddurchPSAwegenFbWMassnahme,
        
        [XmlEnum("vorzeitig - Aufloes. Arbeitsverh./Kuend. durch PSA wegen anderer SGB III - Massnahme")]
        vorzeitigAufloesArbeitsverhKuenddurchPSAwegenandererSGBIIIMassnahme,
        
        [XmlEnum("vorzeitig - Kuendigung durch Arbeitnehmer ohne Anschlussbeschaeftigung")]
        vorzeitigKuendigungdurchArbeitnehmerohneAnschlussbeschaeftigung,
        
        [XmlEnum("vorzeitig - Massnahmeziel vorzeitig erreicht")]
        vorzeitigMassnahmezielvorzeitigerreicht,
        
        [XmlEnum("vorzeitig - Werkstatt fuer behinderte Menschen")]
        vorzeitigWerkstattfuerbehinderteMenschen,
        
        [XmlEnum("vorzeitig - fehlende Arbeitsmarkt-Faehigkeit (z. B. WfbM)")]
        vorzeitigfehlendeArbeitsmarktFaehigkeitzBWfbM,
    }

	public enum BeendigungTypUserFriendly {
        [Display(Name = "regulär", ShortName = "01")]
        regulaer,

        [Display(Name = "vorzeitig - Arbeit", ShortName = "02")]
        vorzeitigArbeit,

        [Display(Name = "vorzeitig - Berufsvorbereitung", ShortName = "07")]
        vorzeitigBerufsvorbereitung,

        [Display(Name = "vorzeitig - Ausbildung betrieblich", ShortName = "05")]
        vorzeitigAusbildungbetrieblich,

        [Display(Name = "vorzeitig - Ausbildung außerbetrieblich", ShortName = "24")]
        [ValidityPeriod("17.07.2023", null, ErrorMessage = "gültig ab dem 17.07.2023")]
        vorzeitigAusbildungausserbetrieblich,

        [Display(Name = "vorzeitig - Ausbildung schulisch", ShortName = "06")]
        vorzeitigAusbildungschulisch,

        [Display(Name = "vorzeitig - Studium", ShortName = "19")]
        vorzeitigStudium,

        [Display(Name = "vorzeitig - selbständige Tätigkeit", ShortName = "15")]
        vorzeitigselbstaendigeTaetigkeit,

        [Display(Name = "vorzeitig - gesundheitlich Beeinträchtigungen", ShortName = "10")]
        vorzeitiggesundheitlBeeintraechtigungen,

        [Display(Name = "vorzeitig - vertragswidriges Verhalten", ShortName = "21")]
        vorzeitigvertragswidrigesVerhalten,

        [Display(Name = "vorzeitig - fehlende Motivation/ Mitwirkung", ShortName = "09")]
        vorzeitigfehlendeMotivationMitwirkung,

        [Display(Name = "vorzeitig - Über-/ Unterforderung", ShortName = "20")]
        vorzeitigUeberUnterforderung,

        [Display(Name = "vorzeitig - persönliche Gründe (z.B. Umzug, Mutterschutz)", ShortName = "14")]
        vorzeitigpersoenlicheGruendezBUmzugMutterschutz,

        [Display(Name = "vorzeitig - Maßnahmeziel aus anderen Gründen nicht erreicht", ShortName = "13")]
        vorzeitigMassnahmezielausanderenGruendennichterreicht,

        [Display(Name = "vorzeitig - betriebsbedingte Kündigung", ShortName = "08")]
        [ValidityPeriod(null, "17.08.2015", ErrorMessage = "gültig bis zum 17.08.2015")]
        vorzeitigbetriebsbedingteKuendigung,

        [Display(Name = "vorzeitig - Insolvenz des Trägers", ShortName = "11")]
        [ValidityPeriod(null, "17.08.2015", ErrorMessage = "gültig bis zum 17.08.2015")]
        vorzeitigInsolvenzdesTraegers,

        [Display(Name = "vorzeitig - Sozialversicherungspflichtige Beschäftigung beim Entleiher", ShortName = "17")]
        [ValidityPeriod(null, "17.08.2015", ErrorMessage = "gültig bis zum 17.08.2015")]
        vorzeitigSozialverspflBeschaeftbeimEntleiher,

        [Display(Name = "vorzeitig - Sozialversicherungspflichtige Beschäftigung bei anderem durch PSA vermittelten AG", ShortName = "16")]
        [ValidityPeriod(null, "17.08.2015", ErrorMessage = "gültig bis zum 17.08.2015")]
        vorzeitigSozialverspflBeschaeftbeianderemdurchPSAvermitteltenAG,

        [Display(Name = "vorzeitig - Sozialversicherungspflichtige Beschäftigung ohne PSA-Beteiligung - Selbstsuche/andere", ShortName = "18")]
        [ValidityPeriod(null, "17.08.2015", ErrorMessage = "gültig bis zum 17.08.2015")]
        vorzeitigSozialverspflBeschaeftohnePSABeteiligSelbstsucheandere,

        [Display(Name = "vorzeitig - Auflösung Arbeitsverhältnis/Kündigung durch PSA wegen FbW-Massnahme", ShortName = "04")]
        [ValidityPeriod(null, "17.08.2015", ErrorMessage = "gültig bis zum 17.08.2015")]
        vorzeitigAufloesArbeitsverhKuenddurchPSAwegenFbWMassnahme,

        [Display(Name = "vorzeitig - Auflösung Arbeitsverhältnis/Kündigung durch PSA wegen anderer SGB III-Maßnahme", ShortName = "03")]
        [ValidityPeriod(null, "17.08.2015", ErrorMessage = "gültig bis zum 17.08.2015")]
        vorzeitigAufloesArbeitsverhKuenddurchPSAwegenandererSGBIIIMassnahme,

        [Display(Name = "vorzeitig - Kündigung durch Arbeitnehmer ohne Anschlussbeschäftigung", ShortName = "12")]
        [ValidityPeriod(null, "17.08.2015", ErrorMessage = "gültig bis zum 17.08.2015")]
        vorzeitigKuendigungdurchArbeitnehmerohneAnschlussbeschaeftigung,

        [Display(Name = "vorzeitig - Maßnahmeziel vorzeitig erreicht", ShortName = "22")]
        vorzeitigMassnahmezielvorzeitigerreicht,

        [Display(Name = "vorzeitig - Werkstatt für behinderte Menschen", ShortName = "23")]
        [ValidityPeriod(null, "16.07.2023", ErrorMessage = "gültig bis zum 16.07.2023")]
        vorzeitigWerkstattfuerbehinderteMenschen,

        [Display(Name = "vorzeitig - fehlende Arbeitsmarkt-Fähigkeit (z. B. WfbM)", ShortName = "25")]
        [ValidityPeriod("17.07.2023", null, ErrorMessage = "gültig ab dem 17.07.2023")]
        vorzeitigfehlendeArbeitsmarktFaehigkeitzBWfbM,
    }
    
    
    
    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [XmlType(Namespace="http://ba.emaw.types")]
    public enum BooleanStringTyp {
        J,
        
        N,
    }
    
    
    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [XmlType(Namespace="http://ba.emaw.types")]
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
        
        KooperationBetriebV2,
        
        FragebogenESF,
        
        MitteilungPraktikumsverguetung,
        
        WechselAusbildungsform,
        
        WechselAusbildungsformV2,
        
        AusbildungsvertragVonTraeger,
        
        AusbildungsvertragVonTraegerV2,
        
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
        
        [XmlEnum("AGH-Neu-AnforderungMonatsabrechnung")]
        AGHNeuAnforderungMonatsabrechnung,
        
        [XmlEnum("AGH-Neu-Monatsabrechnung")]
        AGHNeuMonatsabrechnung,
        
        [XmlEnum("AGH-Neu-BeanstandungMonatsabrechnung")]
        AGHNeuBeanstandungMonatsabrechnung,
        
        [XmlEnum("AGH-Neu-KorrekturMonatsabrechnung")]
        AGHNeuKorrekturMonatsabrechnung,
        
        [XmlEnum("AGH-Neu-MonatsabrechnungOhneBeanstandung")]
        AGHNeuMonatsabrechnungOhneBeanstandung,
        
        [XmlEnum("AGH-Neu-AuszahlungMonatsabrechnung")]
        AGHNeuAuszahlungMonatsabrechnung,
        
        AGHMitteilungLoeschungTeilnehmer,
        
        AGHNichtantrittVonTraeger,
        
        AGHBestaetigung,
        
        AGHAblehnung,
        
        UebermittlungTeilnehmerDokumente,
        
        UebermittlungMassnahmeDokumente,
        
        AsAAufforderungBegleitungsstunden,
        
        AsABegleitungsstunden,
        
        AsAMitteilungAenderungStundenanzahl,
        
        AsAZustimmungAenderungStundenanzahl,
        
        AsAAblehnungAenderungStundenanzahl,
        
        AblehnungAufstockungPlatzkapazitaet,
        
        AsAMeldungBegleitungsstunden,
        
        AsAZustimmungMeldungBegleitungsstunden,
        
        AsAAblehnungMeldungBegleitungsstunden,
        
        AsAAenderungStundenFoerderdauer,
        
        Unterbrechungszeitraum,
        
        NachweisFoerderzielbereich,
    }
    
    
    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [XmlType(Namespace="http://ba.emaw.types")]
    public enum ErgebnisAusbildungTyp {
        [XmlEnum("Abschluss erreicht")]
        Abschlusserreicht,
        
        [XmlEnum("Abschluss nicht erreicht")]
        Abschlussnichterreicht,
        
        [XmlEnum("Teilnahme vor Abschlusspruefung beendet")]
        TeilnahmevorAbschlusspruefungbeendet,
    }
    
    
    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [XmlType(Namespace="http://ba.emaw.types")]
    public enum FoerderzielABHTyp {
        [XmlEnum("")]
        Item,
        
        [XmlEnum("1: Integration in Ausbildung")]
        Item1IntegrationinAusbildung,
        
        [XmlEnum("2: Verbleib in Ausbildung")]
        Item2VerbleibinAusbildung,
        
        [XmlEnum("3: Wiederaufnahme der Ausbildung")]
        Item3WiederaufnahmederAusbildung,
        
        [XmlEnum("4: Festigung des Arbeitsverhältnisses")]
        Item4FestigungdesArbeitsverhältnisses,
        
        [XmlEnum("5: Erfolgreicher Verlauf Einstiegsqualifizierung")]
        Item5ErfolgreicherVerlaufEinstiegsqualifizierung,
    }
    
    
    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [XmlType(Namespace="http://ba.emaw.types")]
    public enum GeschlTyp {
        W,
        
        M,
        
        X,
    }
    
    
    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [XmlType(Namespace="http://ba.emaw.types")]
    public enum GrundTyp {
        [XmlEnum("Integration in Arbeit")]
        IntegrationinArbeit,
        
        [XmlEnum("Integration in Ausbildung")]
        IntegrationinAusbildung,
        
        Pruefungswiederholung,
        
        [XmlEnum("Verlaengerung ueber urspruengliche Teilnahmedauer")]
        VerlaengerungueberurspruenglicheTeilnahmedauer,
        
        [XmlEnum("Weiterbewilligung ausserbetriebliche Ausbildung")]
        WeiterbewilligungausserbetrieblicheAusbildung,
        
        [XmlEnum("weitere Ausbildungsplatzsuche")]
        weitereAusbildungsplatzsuche,
    }
    
    
    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [XmlType(Namespace="http://ba.emaw.types")]
    public enum HSAZielTyp {
        [XmlEnum("HSA nicht angestrebt")]
        HSAnichtangestrebt,
        
        [XmlEnum("HSA angestrebt aber nicht erworben")]
        HSAangestrebtabernichterworben,
        
        [XmlEnum("HSA erworben")]
        HSAerworben,
    }
    
    
    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [XmlType(Namespace="http://ba.emaw.types")]
    public enum HinweisTyp {
        [XmlEnum("Zu diesem Teilnehmer ist die Lieferung teilnehmerbezogener Ereignisse nicht mehr moeglich")]
        ZudiesemTeilnehmeristdieLieferungteilnehmerbezogenerEreignissenichtmehrmoeglich,
    }
    
    
    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [XmlType(Namespace="http://ba.emaw.types", IncludeInSchema=false)]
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
    
    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [XmlType(Namespace="http://ba.emaw.types")]
    public enum JaTyp {
        J,
    }

    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [XmlType(Namespace="http://ba.emaw.types")]
    public enum KooperationBetriebDokumentTyp {
        Kooperationsvertrag,
        
        [XmlEnum("Bescheinigung Ausbildereignung")]
        BescheinigungAusbildereignung,
    }
    
    
    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [XmlType(Namespace="http://ba.emaw.types")]
    public enum KundeZeitverteilungTyp {
        [XmlEnum("1-Tage-Woche")]
        Item1TageWoche,
        
        [XmlEnum("2-Tage-Woche")]
        Item2TageWoche,
        
        [XmlEnum("3-Tage-Woche")]
        Item3TageWoche,
        
        [XmlEnum("4-Tage-Woche")]
        Item4TageWoche,
        
        [XmlEnum("5-Tage-Woche")]
        Item5TageWoche,
        
        [XmlEnum("6-Tage-Woche")]
        Item6TageWoche,
        
        [XmlEnum("7-Tage-Woche")]
        Item7TageWoche,
    }
    
    
    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [XmlType(Namespace="http://ba.emaw.types")]
    public enum MassnahmeEinstiegTyp {
        EA,
        
        GS,
        
        UQ,
    }
    
    
    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [XmlType(Namespace="http://ba.emaw.types")]
    public enum NeinTyp {
        N,
    }

    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [XmlType(Namespace="http://ba.emaw.types")]
    public enum NichtantrittGrundTyp {
        [XmlEnum("Mehrfache Kontaktversuche erfolglos")]
        MehrfacheKontaktversucheerfolglos,
        
        [XmlEnum("Fehlende Mitwirkung")]
        FehlendeMitwirkung,
        
        Arbeitsstelle,
        
        Ausbildungsstelle,
        
        Selbstaendigkeit,
        
        [XmlEnum("Weiterer Schulbesuch (Allg. / BBS)")]
        WeitererSchulbesuchAllgBBS,
        
        [XmlEnum("Andere Massnahmen")]
        AndereMassnahmen,
        
        [XmlEnum("Bundeswehr/Zivildienst")]
        BundeswehrZivildienst,
        
        Mutterschutz,
        
        Elternzeit,
        
        Umzug,
        
        [XmlEnum("Krankheit / Tod")]
        KrankheitTod,
        
        [XmlEnum("Ohne Angabe von Gruenden")]
        OhneAngabevonGruenden,
    }
    
    
    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [XmlType(Namespace="http://ba.emaw.types")]
    public enum PhaseIGrundTyp {
        [XmlEnum("Verlaengerung ueber urspruengliche Teilnahmedauer")]
        VerlaengerungueberurspruenglicheTeilnahmedauer,
    }
    
    
    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [XmlType(Namespace="http://ba.emaw.types")]
    public enum RechtskreisTyp {
        [XmlEnum("SGB II")]
        SGBII,
        
        [XmlEnum("SGB III")]
        SGBIII,
    }
    
    
    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [XmlType(Namespace="http://ba.emaw.types")]
    public enum TraegerAbsageGrundTyp {
        [XmlEnum("TN nicht erschienen")]
        TNnichterschienen,
        
        [XmlEnum("TN lehnt ab")]
        TNlehntab,
        
        [XmlEnum("Traeger lehnt ab")]
        Traegerlehntab,
        
        [XmlEnum("TN hat Arbeit aufgenommen")]
        TNhatArbeitaufgenommen,
        
        [XmlEnum("TN hat Ausbildung aufgenommen")]
        TNhatAusbildungaufgenommen,
        
        [XmlEnum("Teilnehmer/in nicht erschienen")]
        Teilnehmerinnichterschienen,
        
        [XmlEnum("Teilnehmer/in lehnt ab")]
        Teilnehmerinlehntab,
        
        [XmlEnum("Teilnehmer/in hat Arbeit aufgenommen")]
        TeilnehmerinhatArbeitaufgenommen,
        
        [XmlEnum("Teilnehmer/in hat Ausbildung aufgenommen")]
        TeilnehmerinhatAusbildungaufgenommen,
        
        [XmlEnum("Mehrfache Kontaktversuche erfolglos")]
        MehrfacheKontaktversucheerfolglos,
    }
    
    
    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [XmlType(Namespace="http://ba.emaw.types")]
    public enum UnterbrechungGrundTyp {
        [XmlEnum("Elternzeit nach dem Gesetz zum Elterngeld und zur Elternzeit")]
        ElternzeitnachdemGesetzzumElterngeldundzurElternzeit,
        
        [XmlEnum("Krankengeld nach § 44 ff. SGB V")]
        Krankengeldnach44ffSGBV,
    }
    
    
    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [XmlType(Namespace="http://ba.emaw.types")]
    public enum UnterstuetzungsElementTyp {
        [XmlEnum("Stuetz- u. Foerderunterricht")]
        StuetzuFoerderunterricht,
        
        [XmlEnum("Stabilisierung betrieblicher Berufsausbildung")]
        StabilisierungbetrieblicherBerufsausbildung,
    }
}
