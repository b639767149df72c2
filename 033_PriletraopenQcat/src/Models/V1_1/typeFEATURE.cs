namespace Priletra.openQcat.Models.V1_1;

using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class typeFEATURE {
    
    private string fNAMEField;
    
    private object[] itemsField;
    
    private string fUNITField;
    
    private string fORDERField;
    
    private string fDESCRField;
    
    private string fVALUE_DETAILSField;
    
    /// <remarks/>
    public string FNAME {
        get {
            return this.fNAMEField;
        }
        set {
            this.fNAMEField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("FVALUE", typeof(string))]
    [System.Xml.Serialization.XmlElementAttribute("VARIANTS", typeof(typeFEATUREVARIANTS))]
    public object[] Items {
        get {
            return this.itemsField;
        }
        set {
            this.itemsField = value;
        }
    }
    
    /// <remarks/>
    public string FUNIT {
        get {
            return this.fUNITField;
        }
        set {
            this.fUNITField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string FORDER {
        get {
            return this.fORDERField;
        }
        set {
            this.fORDERField = value;
        }
    }
    
    /// <remarks/>
    public string FDESCR {
        get {
            return this.fDESCRField;
        }
        set {
            this.fDESCRField = value;
        }
    }
    
    /// <remarks/>
    public string FVALUE_DETAILS {
        get {
            return this.fVALUE_DETAILSField;
        }
        set {
            this.fVALUE_DETAILSField = value;
        }
    }
}
