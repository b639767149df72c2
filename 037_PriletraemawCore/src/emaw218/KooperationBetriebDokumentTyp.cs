namespace Priletra.emaw.Core.emaw218;

using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
public enum KooperationBetriebDokumentTyp {
    
    /// <remarks/>
    Kooperationsvertrag,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("Bescheinigung Ausbildereignung")]
    BescheinigungAusbildereignung,
    // The report page's grant for social costs (Priletra.life); the schemas here have no text for it.
    ZuschussSozialkosten,
}
