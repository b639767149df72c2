namespace Priletra.emaw.Core.emaw216
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public enum BeendigungTyp
    {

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
}
