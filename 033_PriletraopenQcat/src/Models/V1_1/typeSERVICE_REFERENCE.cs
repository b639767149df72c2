namespace Priletra.openQcat.Models.V1_1;

using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class typeSERVICE_REFERENCE {
    
    private string pRODUCT_ID_REFField;
    
    private typeSUPPLIER_ID sUPPLIER_ID_REFField;
    
    private string cATALOG_ID_REFField;
    
    private string cATALOG_VERSION_REFField;
    
    private string rEFERENCE_DESCRIPTIONField;
    
    private string quantityField;
    
    private typeSERVICE_REFERENCEType typeField;
    
    /// <remarks/>
    public string PRODUCT_ID_REF {
        get {
            return this.pRODUCT_ID_REFField;
        }
        set {
            this.pRODUCT_ID_REFField = value;
        }
    }
    
    /// <remarks/>
    public typeSUPPLIER_ID SUPPLIER_ID_REF {
        get {
            return this.sUPPLIER_ID_REFField;
        }
        set {
            this.sUPPLIER_ID_REFField = value;
        }
    }
    
    /// <remarks/>
    public string CATALOG_ID_REF {
        get {
            return this.cATALOG_ID_REFField;
        }
        set {
            this.cATALOG_ID_REFField = value;
        }
    }
    
    /// <remarks/>
    public string CATALOG_VERSION_REF {
        get {
            return this.cATALOG_VERSION_REFField;
        }
        set {
            this.cATALOG_VERSION_REFField = value;
        }
    }
    
    /// <remarks/>
    public string REFERENCE_DESCRIPTION {
        get {
            return this.rEFERENCE_DESCRIPTIONField;
        }
        set {
            this.rEFERENCE_DESCRIPTIONField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string quantity {
        get {
            return this.quantityField;
        }
        set {
            this.quantityField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public typeSERVICE_REFERENCEType type {
        get {
            return this.typeField;
        }
        set {
            this.typeField = value;
        }
    }
}
