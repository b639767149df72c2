namespace Priletra.emaw.Core.emaw211;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
public partial class DatumsbereichTyp {
    
    private DatumTyp vonField;
    
    private DatumTyp bisField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public DatumTyp von {
        get {
            return this.vonField;
        }
        set {
            this.vonField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public DatumTyp bis {
        get {
            return this.bisField;
        }
        set {
            this.bisField = value;
        }
    }
    
    public DatumsbereichTyp () {
    }
    
    public DatumsbereichTyp (DatumsbereichTyp Bereich) {
        this.von = new DatumTyp(Bereich.von);
        this.bis = new DatumTyp(Bereich.bis);
    }
    
    public DatumsbereichTyp (System.DateTime From, System.DateTime To) {
        this.von = new DatumTyp(From);
        this.bis = new DatumTyp(To);
    }
}
