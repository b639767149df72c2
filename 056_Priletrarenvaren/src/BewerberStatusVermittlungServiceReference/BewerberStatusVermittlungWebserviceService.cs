namespace Priletra.renvaren.BewerberStatusVermittlungServiceReference
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bewerberstatusvermittlung.webservice.lola.renvaren.de/")]
    public enum klassifizierung {
        
        /// <remarks/>
        Absolvent,
        
        /// <remarks/>
        Auspendler,
        
        /// <remarks/>
        Berufsrueckkehrer,
        
        /// <remarks/>
        Akademiker,
        
        /// <remarks/>
        pZuwanderer,
        
        /// <remarks/>
        Rueckkehrwillige,
        
        /// <remarks/>
        Schueler,
        
        /// <remarks/>
        Praktikant,
        
        /// <remarks/>
        Studienabbrecher,
        
        /// <remarks/>
        Abwanderung,
        
        /// <remarks/>
        Zeitsoldat,
        
        /// <remarks/>
        G1,
        
        /// <remarks/>
        G2,
        
        /// <remarks/>
        G3,
        
        /// <remarks/>
        G4,
        
        /// <remarks/>
        G5,
        
        /// <remarks/>
        G6,
        
        /// <remarks/>
        G7,
        
        /// <remarks/>
        A,
        
        /// <remarks/>
        B,
        
        /// <remarks/>
        C,
        
        /// <remarks/>
        D,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bewerberstatusvermittlung.webservice.lola.renvaren.de/")]
    public enum verfuegbarkeitBewerberStatus {
        
        /// <remarks/>
        NACH_VEREINBARUNG,
        
        /// <remarks/>
        AB_SOFORT,
        
        /// <remarks/>
        KUENDIGUNGSFRIST_1MONAT,
        
        /// <remarks/>
        KUENDIGUNGSFRIST_2MONAT,
        
        /// <remarks/>
        KUENDIGUNGSFRIST_3MONAT,
        
        /// <remarks/>
        KUENDIGUNGSFRIST_3MONAT_QUARTAL,
        
        /// <remarks/>
        KUENDIGUNGSFRIST_6MONAT,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bewerberstatusvermittlung.webservice.lola.renvaren.de/")]
    public enum gradDerBehinderung {
        
        /// <remarks/>
        KEINE_BEHINDERUNG,
        
        /// <remarks/>
        PROZENT_20,
        
        /// <remarks/>
        PROZENT_30,
        
        /// <remarks/>
        PROZENT_40,
        
        /// <remarks/>
        PROZENT_50,
        
        /// <remarks/>
        PROZENT_60,
        
        /// <remarks/>
        PROZENT_70,
        
        /// <remarks/>
        PROZENT_80,
        
        /// <remarks/>
        PROZENT_90,
        
        /// <remarks/>
        PROZENT_100,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bewerberstatusvermittlung.webservice.lola.renvaren.de/")]
    public enum beschaeftigungsbestaetigung {
        
        /// <remarks/>
        OFFEN,
        
        /// <remarks/>
        ANGEFORDERT,
        
        /// <remarks/>
        LIEGT_VOR,
        
        /// <remarks/>
        ABGERECHNET,
    }
}
