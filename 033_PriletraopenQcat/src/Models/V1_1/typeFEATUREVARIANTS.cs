namespace Priletra.openQcat.Models.V1_1;

using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class typeFEATUREVARIANTS {
    
    private typeFEATUREVARIANTSVARIANT[] vARIANTField;
    
    private string vORDERField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("VARIANT")]
    public typeFEATUREVARIANTSVARIANT[] VARIANT {
        get {
            return this.vARIANTField;
        }
        set {
            this.vARIANTField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string VORDER {
        get {
            return this.vORDERField;
        }
        set {
            this.vORDERField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class typeFEATUREVARIANTSVARIANT {
    
    private string fVALUEField;
    
    private string pRODUCT_ID_SUPPLEMENTField;
    
    /// <remarks/>
    public string FVALUE {
        get {
            return this.fVALUEField;
        }
        set {
            this.fVALUEField = value;
        }
    }
    
    /// <remarks/>
    public string PRODUCT_ID_SUPPLEMENT {
        get {
            return this.pRODUCT_ID_SUPPLEMENTField;
        }
        set {
            this.pRODUCT_ID_SUPPLEMENTField = value;
        }
    }
}
