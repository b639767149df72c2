namespace Priletra.openQcat.Models.V1_1;

using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class typeSERVICE_CLASSIFICATION {
    
    private string rEFERENCE_CLASSIFICATION_SYSTEM_NAMEField;
    
    private string itemField;
    
    private ItemChoiceType itemElementNameField;
    
    private typeFEATURE[] fEATUREField;
    
    /// <remarks/>
    public string REFERENCE_CLASSIFICATION_SYSTEM_NAME {
        get {
            return this.rEFERENCE_CLASSIFICATION_SYSTEM_NAMEField;
        }
        set {
            this.rEFERENCE_CLASSIFICATION_SYSTEM_NAMEField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("REFERENCE_CLASSIFICATION_GROUP_ID", typeof(string))]
    [System.Xml.Serialization.XmlElementAttribute("REFERENCE_CLASSIFICATION_GROUP_NAME", typeof(string))]
    [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
    public string Item {
        get {
            return this.itemField;
        }
        set {
            this.itemField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public ItemChoiceType ItemElementName {
        get {
            return this.itemElementNameField;
        }
        set {
            this.itemElementNameField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("FEATURE")]
    public typeFEATURE[] FEATURE {
        get {
            return this.fEATUREField;
        }
        set {
            this.fEATUREField = value;
        }
    }
}
