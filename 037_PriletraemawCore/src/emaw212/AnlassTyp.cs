namespace Priletra.emaw.Core.emaw212
{
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum AnlassTyp {
        
        /// <remarks/>
        [XmlEnumAttribute("zum Ende der EA")]
        zumEndederEA,
        
        /// <remarks/>
        [XmlEnumAttribute("zum Ende der GS")]
        zumEndederGS,
        
        /// <remarks/>
        [XmlEnumAttribute("zum Ende der FS")]
        zumEndederFS,
        
        /// <remarks/>
        Zwischenpruefung,
        
        /// <remarks/>
        Abschlusspruefung,
        
        /// <remarks/>
        [XmlEnumAttribute("Sonstiger Anlass")]
        SonstigerAnlass,
        
        /// <remarks/>
        [XmlEnumAttribute("Massnahmeaustritt/-ende")]
        Massnahmeaustrittende,
        
        /// <remarks/>
        Massnahmeverlaengerung,
        
        /// <remarks/>
        [XmlEnumAttribute("nach Abschluss 1. Ausbildungsjahr")]
        nachAbschluss1Ausbildungsjahr,
        
        /// <remarks/>
        [XmlEnumAttribute("nach Abschluss 2. Ausbildungsjahr")]
        nachAbschluss2Ausbildungsjahr,
        
        /// <remarks/>
        [XmlEnumAttribute("nach Abschluss 3. Ausbildungsjahr")]
        nachAbschluss3Ausbildungsjahr,
        
        /// <remarks/>
        [XmlEnumAttribute("Ende der Vorabgangsklasse")]
        EndederVorabgangsklasse,
        
        /// <remarks/>
        [XmlEnumAttribute("Ende des ersten Schulhalbjahres Abgangsklasse")]
        EndedeserstenSchulhalbjahresAbgangsklasse,
        
        /// <remarks/>
        [XmlEnumAttribute("Beendigung der Schulzeit / Schulabschluss")]
        BeendigungderSchulzeitSchulabschluss,
        
        /// <remarks/>
        [XmlEnumAttribute("6 Monate nach Aufnahme der Ausbildung")]
        Item6MonatenachAufnahmederAusbildung,
        
        /// <remarks/>
        [XmlEnumAttribute("12 Monate nach Beendigung der Schulzeit")]
        Item12MonatenachBeendigungderSchulzeit,
        
        /// <remarks/>
        [XmlEnumAttribute("Ende Einstiegsphase")]
        EndeEinstiegsphase,
        
        /// <remarks/>
        [XmlEnumAttribute("4 Wochen vor Ende")]
        Item4WochenvorEnde,
        
        /// <remarks/>
        Entscheidungsvorschlag,
        
        /// <remarks/>
        [XmlEnumAttribute("Start-LuV")]
        StartLuV,
        
        /// <remarks/>
        [XmlEnumAttribute("Verlaufs-LuV")]
        VerlaufsLuV,
        
        /// <remarks/>
        [XmlEnumAttribute("Abschluss-LuV")]
        AbschlussLuV,
    }
}
