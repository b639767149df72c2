namespace Priletra.emaw.Core.emaw215;

#pragma warning disable CS1591


[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
[System.SerializableAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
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

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
[System.SerializableAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
public enum AnredeTyp {
    ohne,

    Herr,
    
    Frau,
}

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
[System.SerializableAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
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

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
[System.SerializableAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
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

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
[System.SerializableAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
public enum ArtDurchfuehrendeStelleTyp {
    
    TR,
    
    ES,
}

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
[System.SerializableAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
public enum AufstockungReduzierungTyp {
    Aufstockung,
    
    Reduzierung,
}

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
[System.SerializableAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
public enum AusbildungsformTyp {
    Integrativ,
    
    Kooperativ,
}

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
[System.SerializableAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
public enum AusbildungsformV2Typ {
    Integrativ,
    
    Kooperativ,

    [System.Xml.Serialization.XmlEnumAttribute("VAmB/betriebsnah")]
    VAmBbetriebsnah,
    
    [System.Xml.Serialization.XmlEnumAttribute("Betrieblich begleitet")]
    Betrieblichbegleitet,
}

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
[System.SerializableAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
public enum AusbildungsvertragVonDokumentArtTyp {
    
    [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="Ausbildungsvertrag")]
    Ausbildungsvertrag,
    
    [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="eingetragener Ausbildungsvertrag/Kammernachweis")]
    [System.Xml.Serialization.XmlEnumAttribute("eingetragener Ausbildungsvertrag/Kammernachweis")]
    eingetragenerAusbildungsvertragKammernachweis,
    
    Kooperationsvertrag,
    
    [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="Bescheinigung Ausbildereignung")]
    [System.Xml.Serialization.XmlEnumAttribute("Bescheinigung Ausbildereignung")]
    BescheinigungAusbildereignung,

    [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="Umschulungsvertrag")]
    Umschulungsvertrag,

    [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="Erklärung des Ausbildungsbetriebes")]
    [System.Xml.Serialization.XmlEnumAttribute("Erklaerung des Ausbildungsbetriebes")]
    ErklaerungdesAusbildungsbetriebes,
}

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
[System.SerializableAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
public enum AustrittAblehnungAGHTyp {
    
    [System.Xml.Serialization.XmlEnumAttribute("das Austrittsdatum liegt nicht im Teilnahmezeitraum")]
    dasAustrittsdatumliegtnichtimTeilnahmezeitraum,

    [System.Xml.Serialization.XmlEnumAttribute("fuer jeweiligen Monat wurde bereits eine Monatsabrechnung verschickt")]
    fuerjeweiligenMonatwurdebereitseineMonatsabrechnungverschickt,
}

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
[System.SerializableAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
public enum AustrittsgrundAGHTyp {
    
    [System.Xml.Serialization.XmlEnumAttribute("Teilnehmer/in ist unbekannt verblieben")]
    Teilnehmerinistunbekanntverblieben,
    
    [System.Xml.Serialization.XmlEnumAttribute("Teilnehmer/in erscheint nicht mehr beim AGH-Traeger und reagiert auf eine schriftliche oder telefonische Kontaktaufnahme nicht")]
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

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
[System.SerializableAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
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

    [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Ausbildung ausserbetrieblich")]
    vorzeitigAusbildungausserbetrieblich,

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

    [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Sozialvers.pfl. Beschaeft. ohne PSA-Beteilig. - Selbstsuche/andere")]
    vorzeitigSozialverspflBeschaeftohnePSABeteiligSelbstsucheandere,

    [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Aufloes. Arbeitsverh./Kuend. durch PSA wegen FbW-Massnahme")]
    vorzeitigAufloesArbeitsverhKuenddurchPSAwegenFbWMassnahme,

    [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Aufloes. Arbeitsverh./Kuend. durch PSA wegen anderer SGB III - Massnahme")]
    vorzeitigAufloesArbeitsverhKuenddurchPSAwegenandererSGBIIIMassnahme,

    [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Kuendigung durch Arbeitnehmer ohne Anschlussbeschaeftigung")]
    vorzeitigKuendigungdurchArbeitnehmerohneAnschlussbeschaeftigung,

    [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Massnahmeziel vorzeitig erreicht")]
    vorzeitigMassnahmezielvorzeitigerreicht,

    [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Werkstatt fuer behinderte Menschen")]
    vorzeitigWerkstattfuerbehinderteMenschen,
    
    [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - fehlende Arbeitsmarkt-Faehigkeit (z. B. WfbM)")]
    vorzeitigfehlendeArbeitsmarktFaehigkeitzBWfbM,
}

public enum BeendigungTypUserFriendly {
    
    [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="regulär", ShortName="01")]
    regulaer,
    
    [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - Arbeit", ShortName="02")]
    vorzeitigArbeit,
    
    [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - Berufsvorbereitung", ShortName="07")]
    vorzeitigBerufsvorbereitung,
    
    [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - Ausbildung betrieblich", ShortName="05")]
    vorzeitigAusbildungbetrieblich,
    
    [Raldero.Infrastructure.Attributes.ValidityPeriodAttribute("17.07.2023", null, ErrorMessage="gültig ab dem 17.07.2023")]
    [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - Ausbildung außerbetrieblich", ShortName="24")]
    vorzeitigAusbildungausserbetrieblich,
    
    [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - Ausbildung schulisch", ShortName="06")]
    vorzeitigAusbildungschulisch,
    
    [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - Studium", ShortName="19")]
    vorzeitigStudium,
    
    [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - selbständige Tätigkeit", ShortName="15")]
    vorzeitigselbstaendigeTaetigkeit,
    
    [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - gesundheitlich Beeinträchtigungen", ShortName="10")]
    vorzeitiggesundheitlBeeintraechtigungen,
    
    [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - vertragswidriges Verhalten", ShortName="21")]
    vorzeitigvertragswidrigesVerhalten,
    
    [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - fehlende Motivation/ Mitwirkung", ShortName="09")]
    vorzeitigfehlendeMotivationMitwirkung,
    
    [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - Über-/ Unterforderung", ShortName="20")]
    vorzeitigUeberUnterforderung,
    
    [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - persönliche Gründe (z.B. Umzug, Mutterschutz)", ShortName="14")]
    vorzeitigpersoenlicheGruendezBUmzugMutterschutz,
    
    [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - Maßnahmeziel aus anderen Gründen nicht erreicht", ShortName="13")]
    vorzeitigMassnahmezielausanderenGruendennichterreicht,
    
    [Raldero.Infrastructure.Attributes.ValidityPeriodAttribute(null, "17.08.2015", ErrorMessage="gültig bis zum 17.08.2015")]
    [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - betriebsbedingte Kündigung", ShortName="08")]
    vorzeitigbetriebsbedingteKuendigung,
    
    [Raldero.Infrastructure.Attributes.ValidityPeriodAttribute(null, "17.08.2015", ErrorMessage="gültig bis zum 17.08.2015")]
    [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - Insolvenz des Trägers", ShortName="11")]
    vorzeitigInsolvenzdesTraegers,
    
    [Raldero.Infrastructure.Attributes.ValidityPeriodAttribute(null, "17.08.2015", ErrorMessage="gültig bis zum 17.08.2015")]
    [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - Sozialversicherungspflichtige Beschäftigung beim Entleiher", ShortName="17")]
    vorzeitigSozialverspflBeschaeftbeimEntleiher,
    
    [Raldero.Infrastructure.Attributes.ValidityPeriodAttribute(null, "17.08.2015", ErrorMessage="gültig bis zum 17.08.2015")]
    [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - Sozialversicherungspflichtige Beschäftigung bei anderem durch PSA vermittelten AG", ShortName="16")]
    vorzeitigSozialverspflBeschaeftbeianderemdurchPSAvermitteltenAG,
    
    [Raldero.Infrastructure.Attributes.ValidityPeriodAttribute(null, "17.08.2015", ErrorMessage="gültig bis zum 17.08.2015")]
    [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - Sozialversicherungspflichtige Beschäftigung ohne PSA-Beteiligung - Selbstsuche/andere", ShortName="18")]
    vorzeitigSozialverspflBeschaeftohnePSABeteiligSelbstsucheandere,
    
    [Raldero.Infrastructure.Attributes.ValidityPeriodAttribute(null, "17.08.2015", ErrorMessage="gültig bis zum 17.08.2015")]
    [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - Auflösung Arbeitsverhältnis/Kündigung durch PSA wegen FbW-Massnahme", ShortName="04")]
    vorzeitigAufloesArbeitsverhKuenddurchPSAwegenFbWMassnahme,
    
    [Raldero.Infrastructure.Attributes.ValidityPeriodAttribute(null, "17.08.2015", ErrorMessage="gültig bis zum 17.08.2015")]
    [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - Auflösung Arbeitsverhältnis/Kündigung durch PSA wegen anderer SGB III-Maßnahme", ShortName="03")]
    vorzeitigAufloesArbeitsverhKuenddurchPSAwegenandererSGBIIIMassnahme,
    
    [Raldero.Infrastructure.Attributes.ValidityPeriodAttribute(null, "17.08.2015", ErrorMessage="gültig bis zum 17.08.2015")]
    [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - Kündigung durch Arbeitnehmer ohne Anschlussbeschäftigung", ShortName="12")]
    vorzeitigKuendigungdurchArbeitnehmerohneAnschlussbeschaeftigung,
    
    [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - Maßnahmeziel vorzeitig erreicht", ShortName="22")]
    vorzeitigMassnahmezielvorzeitigerreicht,
    
    [Raldero.Infrastructure.Attributes.ValidityPeriodAttribute(null, "16.07.2023", ErrorMessage="gültig bis zum 14.07.2023")]
    [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - Werkstatt für behinderte Menschen", ShortName="23")]
    vorzeitigWerkstattfuerbehinderteMenschen,
    
    [Raldero.Infrastructure.Attributes.ValidityPeriodAttribute("17.07.2023", null, ErrorMessage="gültig ab dem 17.07.2023")]
    [System.ComponentModel.DataAnnotations.DisplayAttribute(Name="vorzeitig - fehlende Arbeitsmarkt-Fähigkeit (z. B. WfbM)", ShortName="25")]
    vorzeitigfehlendeArbeitsmarktFaehigkeitzBWfbM,
}

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
[System.SerializableAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
public enum BooleanStringTyp {
    
    J,
    
    N,
}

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
    
    NachweisFoerderzielbereich,
}

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
[System.SerializableAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
public enum ErgebnisAusbildungTyp {
    
    [System.Xml.Serialization.XmlEnumAttribute("Abschluss erreicht")]
    Abschlusserreicht,
    
    [System.Xml.Serialization.XmlEnumAttribute("Abschluss nicht erreicht")]
    Abschlussnichterreicht,
    
    [System.Xml.Serialization.XmlEnumAttribute("Teilnahme vor Abschlusspruefung beendet")]
    TeilnahmevorAbschlusspruefungbeendet,
}

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
[System.SerializableAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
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

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
[System.SerializableAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
public enum GeschlTyp {
    
    W,
    
    M,
    
    X,
}

#pragma warning restore CS1591
