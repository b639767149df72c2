namespace Priletra.emaw.Core.emaw218;

using System.Xml.Serialization;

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
    KooperationBetriebV2,
    
    /// <remarks/>
    FragebogenESF,
    
    /// <remarks/>
    MitteilungPraktikumsverguetung,
    
    /// <remarks/>
    WechselAusbildungsform,
    
    /// <remarks/>
    WechselAusbildungsformV2,
    
    /// <remarks/>
    AusbildungsvertragVonTraeger,
    
    /// <remarks/>
    AusbildungsvertragVonTraegerV2,
    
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
    [System.Xml.Serialization.XmlEnumAttribute("AGH-BasisAblehnung-Massnahme")]
    AGHBasisAblehnungMassnahme,
    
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
    
    /// <remarks/>
    Unterbrechungszeitraum,
    
    /// <remarks/>
    NachweisFoerderzielbereich,
    // Event kinds that Priletra.life's mailbox names (its block lists, its AGH billing and notice kinds); the schemas here have no text or number for them.
    Stundenabrechnung,
    AnforderungAGH,
    AnforderungMassnahme,
    AnforderungMassnahmeUebersicht,
    MassnahmeMonatsabrechnungUebersicht,
    MassnahmeMonatsabrechnungTeilnehmer,
    MassnahmeMonatsabrechnungKorrektur,
    MassnahmeMonatsabrechnungTeilnehmerKorrektur,
    MitteilungBNF,
    RueckmeldungBNF,
    AGH_Hinweis,
    AGH_Mitteilung,
    AGH_Rueckmeldung,
    AGH_Terminmitteilung,
    AGH_Unterlagenanforderung,
    AGHAbrechnungAnlegen,
    AGHAbrechnungAendern,
    AGHMAFinalnachMAEnde,
    AGHNichterstellbarkeitAbrechnung,
    AGHAnforderungAbrechnung,
    AblehnungNachVollpruefung,
    allgemeineMitteilung,
    // The AGH messages whose remark Priletra.life's wizard shows as the declaration to confirm; no text or number here either.
    AGHDeckungsbeitragsbestaetigung,
    AGHFoerderzusage,
}
