namespace Priletra.emaw.Core.emaw216
{
    using System;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public enum AusbildungsvertragVonDokumentArtTyp
    {

        [System.ComponentModel.DataAnnotations.Display(Name = "Ausbildungsvertrag")]
        Ausbildungsvertrag,

        [System.ComponentModel.DataAnnotations.Display(Name = "eingetragener Ausbildungsvertrag/Kammernachweis")]
        [System.Xml.Serialization.XmlEnumAttribute("eingetragener Ausbildungsvertrag/Kammernachweis")]
        eingetragenerAusbildungsvertragKammernachweis,

        Kooperationsvertrag,

        [System.ComponentModel.DataAnnotations.Display(Name = "Bescheinigung Ausbildereignung")]
        [System.Xml.Serialization.XmlEnumAttribute("Bescheinigung Ausbildereignung")]
        BescheinigungAusbildereignung,

        [System.ComponentModel.DataAnnotations.Display(Name = "Umschulungsvertrag")]
        Umschulungsvertrag,

        [System.ComponentModel.DataAnnotations.Display(Name = "Erklärung des Ausbildungsbetriebes")]
        [System.Xml.Serialization.XmlEnumAttribute("Erklaerung des Ausbildungsbetriebes")]
        ErklaerungdesAusbildungsbetriebes,
    }
}
