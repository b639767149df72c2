namespace Priletra.emaw.Core.emaw211;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
public partial class DurchfuehrendeStelleTyp {
    
    private ArtDurchfuehrendeStelleTyp ausgeuebtbeiField;
    
    private string bezeichnungField;
    
    private AdresseTyp adresseField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public ArtDurchfuehrendeStelleTyp ausgeuebtbei {
        get {
            return this.ausgeuebtbeiField;
        }
        set {
            this.ausgeuebtbeiField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public string bezeichnung {
        get {
            return this.bezeichnungField;
        }
        set {
            this.bezeichnungField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public AdresseTyp adresse {
        get {
            return this.adresseField;
        }
        set {
            this.adresseField = value;
        }
    }
}
