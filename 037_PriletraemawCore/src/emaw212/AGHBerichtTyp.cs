namespace Priletra.emaw.Core.emaw212
{
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum AGHBerichtTyp {
        
        /// <remarks/>
        [XmlEnumAttribute("Zwischenbericht - nach der Haelfte der bewilligten Foerderzeit")]
        ZwischenberichtnachderHaelftederbewilligtenFoerderzeit,
        
        /// <remarks/>
        [XmlEnumAttribute("Ergebnisbericht - zum Ende der Massnahme")]
        ErgebnisberichtzumEndederMassnahme,
    }
}
