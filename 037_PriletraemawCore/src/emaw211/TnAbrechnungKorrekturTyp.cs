using Priletra.emaw.Core.emaw212;
namespace Priletra.emaw.Core.emaw211;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
public partial class TnAbrechnungKorrekturTyp : TnAbrechnungBasisTyp {
    
    private KorrekturDatumTyp eintrittField;
    
    private KorrekturDatumTyp austrittField;
    
    private KorrekturVorkommaNachkommaTyp tnstundenmonatlichField;
    
    private KorrekturTeilnahmeTageTyp tntField;
    
    private KorrekturVorkommaNachkommaTyp fahrkostenmonatlichField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public KorrekturDatumTyp eintritt {
        get {
            return this.eintrittField;
        }
        set {
            this.eintrittField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public KorrekturDatumTyp austritt {
        get {
            return this.austrittField;
        }
        set {
            this.austrittField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public KorrekturVorkommaNachkommaTyp tnstundenmonatlich {
        get {
            return this.tnstundenmonatlichField;
        }
        set {
            this.tnstundenmonatlichField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public KorrekturTeilnahmeTageTyp tnt {
        get {
            return this.tntField;
        }
        set {
            this.tntField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=4)]
    public KorrekturVorkommaNachkommaTyp fahrkostenmonatlich {
        get {
            return this.fahrkostenmonatlichField;
        }
        set {
            this.fahrkostenmonatlichField = value;
        }
    }
}
