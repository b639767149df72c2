namespace Priletra.emaw.Core.emaw218;

using System.Xml.Serialization;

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
    [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Ausbildung ausserbetrieblich")]
    vorzeitigAusbildungausserbetrieblich,
    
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
    [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - Aufloes. Arbeitsverh./Kuend. durch PSA wegen anderer SGB III - Massnahm" +
        "e")]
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
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("vorzeitig - fehlende Arbeitsmarkt-Faehigkeit (z. B. WfbM)")]
    vorzeitigfehlendeArbeitsmarktFaehigkeitzBWfbM,
    // Codes of the later eM@w list (since 17.07.2023) that Priletra.life's database upgrade adds; the schemas here have no text or number for them.
    k_A,
    SozialAbg,
    // The exit wizard's reason after which the notice dates are required (Priletra.life); no text or number for it here either.
    X_37__Vertrag_nach_Vollendung_auslaufend__nicht_Insolvenz,
}
