using Priletra.emaw.Core.emaw212;
namespace Priletra.emaw.Core.emaw211;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
public partial class TnAbrechnungBeanstandungTyp : TnAbrechnungBasisTyp {
    
    private BeanstandungDatumTyp eintrittField;
    
    private BeanstandungDatumTyp austrittField;
    
    private BeanstandungVorkommaNachkommaTyp tnstundenmonatlichField;
    
    private BeanstandungTeilnahmeTageTyp tntField;
    
    private BeanstandungVorkommaNachkommaTyp fahrkostenmonatlichField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public BeanstandungDatumTyp eintritt {
        get {
            return this.eintrittField;
        }
        set {
            this.eintrittField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public BeanstandungDatumTyp austritt {
        get {
            return this.austrittField;
        }
        set {
            this.austrittField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public BeanstandungVorkommaNachkommaTyp tnstundenmonatlich {
        get {
            return this.tnstundenmonatlichField;
        }
        set {
            this.tnstundenmonatlichField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public BeanstandungTeilnahmeTageTyp tnt {
        get {
            return this.tntField;
        }
        set {
            this.tntField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=4)]
    public BeanstandungVorkommaNachkommaTyp fahrkostenmonatlich {
        get {
            return this.fahrkostenmonatlichField;
        }
        set {
            this.fahrkostenmonatlichField = value;
        }
    }
}
