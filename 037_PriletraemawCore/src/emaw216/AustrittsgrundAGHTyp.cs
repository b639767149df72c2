namespace Priletra.emaw.Core.emaw216
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public enum AustrittsgrundAGHTyp
    {

        [System.Xml.Serialization.XmlEnumAttribute("Teilnehmer/in ist unbekannt verblieben")]
        Teilnehmerinistunbekanntverblieben,

        [System.Xml.Serialization.XmlEnumAttribute("Teilnehmer/in erscheint nicht mehr beim AGH-Traeger und reagiert auf eine schriftliche od" +
            "er telefonische Kontaktaufnahme nicht")]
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
}
