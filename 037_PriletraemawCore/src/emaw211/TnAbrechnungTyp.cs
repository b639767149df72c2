namespace Priletra.emaw.Core.emaw211;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
public partial class TnAbrechnungTyp : TnAbrechnungBasisTyp {
    
    private DatumTyp eintrittField;
    
    private DatumTyp austrittField;
    
    private VorkommaNachkommaTyp tnstundenmonatlichField;
    
    private TnTageTyp tntField;
    
    private VorkommaNachkommaTyp fahrkostenmonatlichField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public DatumTyp eintritt {
        get {
            return this.eintrittField;
        }
        set {
            this.eintrittField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public DatumTyp austritt {
        get {
            return this.austrittField;
        }
        set {
            this.austrittField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public VorkommaNachkommaTyp tnstundenmonatlich {
        get {
            return this.tnstundenmonatlichField;
        }
        set {
            this.tnstundenmonatlichField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public TnTageTyp tnt {
        get {
            return this.tntField;
        }
        set {
            this.tntField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=4)]
    public VorkommaNachkommaTyp fahrkostenmonatlich {
        get {
            return this.fahrkostenmonatlichField;
        }
        set {
            this.fahrkostenmonatlichField = value;
        }
    }
}
