namespace Priletra.emaw.Core.emaw216;

using System.CodeDom.Compiler;
using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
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

        NachweisFoerderzielbereich
    }
