namespace Priletra.emaw.Core.emaw216
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public enum AustrittAblehnungAGHTyp
    {

        [System.Xml.Serialization.XmlEnumAttribute("das Austrittsdatum liegt nicht im Teilnahmezeitraum")]
        dasAustrittsdatumliegtnichtimTeilnahmezeitraum,

        [System.Xml.Serialization.XmlEnumAttribute("fuer jeweiligen Monat wurde bereits eine Monatsabrechnung verschickt")]
        fuerjeweiligenMonatwurdebereitseineMonatsabrechnungverschickt,
    }
}
