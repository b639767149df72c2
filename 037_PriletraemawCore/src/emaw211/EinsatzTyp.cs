namespace Priletra.emaw.Core.emaw211;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
public partial class EinsatzTyp {
    
    private BerufsbezeichnungTyp berufsbezeichnungField;
    
    private DatumsbereichTyp dkzzeitraumField;
    
    private DurchfuehrendeStelleTyp einsatzstelleField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public BerufsbezeichnungTyp berufsbezeichnung {
        get {
            return this.berufsbezeichnungField;
        }
        set {
            this.berufsbezeichnungField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public DatumsbereichTyp dkzzeitraum {
        get {
            return this.dkzzeitraumField;
        }
        set {
            this.dkzzeitraumField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public DurchfuehrendeStelleTyp einsatzstelle {
        get {
            return this.einsatzstelleField;
        }
        set {
            this.einsatzstelleField = value;
        }
    }
}
