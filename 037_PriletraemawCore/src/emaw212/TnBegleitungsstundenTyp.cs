namespace Priletra.emaw.Core.emaw212;

[System.Serializable]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
public class TnBegleitungsstundenTyp {
    
    private string lfdnrField;
    
    private string kundennummerField;
    
    private string cosachidField;
    
    private string nameField;
    
    private string vornameField;
    
    private GeburtsDatumTyp geburtsdatumField;
    
    private VorkommaNachkomma025SchritteTyp teilnahmeanstuetzufoerderunterrichtField;
    
    private VorkommaNachkomma025SchritteTyp stabilisierungbetrieblberufsausbildungField;
    
    private VorkommaNachkomma025SchritteTyp davonausbildungsbegleitungField;
    
    private VorkommaNachkomma025SchritteTyp ausbildungsbegleitungvomagField;
    
    private VorkommaNachkomma025SchritteTyp davonsozpaedbegleitungField;
    
    private VorkommaNachkomma025SchritteTyp sozpaedbegleitungvomagField;
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
    public string lfdnr {
        get {
            return this.lfdnrField;
        }
        set {
            this.lfdnrField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public string kundennummer {
        get {
            return this.kundennummerField;
        }
        set {
            this.kundennummerField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public string cosachid {
        get {
            return this.cosachidField;
        }
        set {
            this.cosachidField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public string name {
        get {
            return this.nameField;
        }
        set {
            this.nameField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=4)]
    public string vorname {
        get {
            return this.vornameField;
        }
        set {
            this.vornameField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=5)]
    public GeburtsDatumTyp geburtsdatum {
        get {
            return this.geburtsdatumField;
        }
        set {
            this.geburtsdatumField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=6)]
    public VorkommaNachkomma025SchritteTyp teilnahmeanstuetzufoerderunterricht {
        get {
            return this.teilnahmeanstuetzufoerderunterrichtField;
        }
        set {
            this.teilnahmeanstuetzufoerderunterrichtField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=7)]
    public VorkommaNachkomma025SchritteTyp stabilisierungbetrieblberufsausbildung {
        get {
            return this.stabilisierungbetrieblberufsausbildungField;
        }
        set {
            this.stabilisierungbetrieblberufsausbildungField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=8)]
    public VorkommaNachkomma025SchritteTyp davonausbildungsbegleitung {
        get {
            return this.davonausbildungsbegleitungField;
        }
        set {
            this.davonausbildungsbegleitungField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=9)]
    public VorkommaNachkomma025SchritteTyp ausbildungsbegleitungvomag {
        get {
            return this.ausbildungsbegleitungvomagField;
        }
        set {
            this.ausbildungsbegleitungvomagField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=10)]
    public VorkommaNachkomma025SchritteTyp davonsozpaedbegleitung {
        get {
            return this.davonsozpaedbegleitungField;
        }
        set {
            this.davonsozpaedbegleitungField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=11)]
    public VorkommaNachkomma025SchritteTyp sozpaedbegleitungvomag {
        get {
            return this.sozpaedbegleitungvomagField;
        }
        set {
            this.sozpaedbegleitungvomagField = value;
        }
    }
}
