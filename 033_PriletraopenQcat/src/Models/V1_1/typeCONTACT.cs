namespace Priletra.openQcat.Models.V1_1;

using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class typeCONTACT {
    
    private typeCONTACTCONTACT_ROLE cONTACT_ROLEField;
    
    private string sALUTATIONField;
    
    private string aCADEMIC_TITLEField;
    
    private string fIRST_NAMEField;
    
    private string lAST_NAMEField;
    
    private string nAME_PREFIXField;
    
    private string jOB_TITLEField;
    
    private string pHONEField;
    
    private string mOBILEField;
    
    private string fAXField;
    
    private typeEMAILS eMAILSField;
    
    private string uRLField;
    
    private string iD_DBField;
    
    private typeADDRESS aDDRESSField;
    
    private string cONTACT_REMARKSField;
    
    /// <remarks/>
    public typeCONTACTCONTACT_ROLE CONTACT_ROLE {
        get {
            return this.cONTACT_ROLEField;
        }
        set {
            this.cONTACT_ROLEField = value;
        }
    }
    
    /// <remarks/>
    public string SALUTATION {
        get {
            return this.sALUTATIONField;
        }
        set {
            this.sALUTATIONField = value;
        }
    }
    
    /// <remarks/>
    public string ACADEMIC_TITLE {
        get {
            return this.aCADEMIC_TITLEField;
        }
        set {
            this.aCADEMIC_TITLEField = value;
        }
    }
    
    /// <remarks/>
    public string FIRST_NAME {
        get {
            return this.fIRST_NAMEField;
        }
        set {
            this.fIRST_NAMEField = value;
        }
    }
    
    /// <remarks/>
    public string LAST_NAME {
        get {
            return this.lAST_NAMEField;
        }
        set {
            this.lAST_NAMEField = value;
        }
    }
    
    /// <remarks/>
    public string NAME_PREFIX {
        get {
            return this.nAME_PREFIXField;
        }
        set {
            this.nAME_PREFIXField = value;
        }
    }
    
    /// <remarks/>
    public string JOB_TITLE {
        get {
            return this.jOB_TITLEField;
        }
        set {
            this.jOB_TITLEField = value;
        }
    }
    
    /// <remarks/>
    public string PHONE {
        get {
            return this.pHONEField;
        }
        set {
            this.pHONEField = value;
        }
    }
    
    /// <remarks/>
    public string MOBILE {
        get {
            return this.mOBILEField;
        }
        set {
            this.mOBILEField = value;
        }
    }
    
    /// <remarks/>
    public string FAX {
        get {
            return this.fAXField;
        }
        set {
            this.fAXField = value;
        }
    }
    
    /// <remarks/>
    public typeEMAILS EMAILS {
        get {
            return this.eMAILSField;
        }
        set {
            this.eMAILSField = value;
        }
    }
    
    /// <remarks/>
    public string URL {
        get {
            return this.uRLField;
        }
        set {
            this.uRLField = value;
        }
    }
    
    /// <remarks/>
    public string ID_DB {
        get {
            return this.iD_DBField;
        }
        set {
            this.iD_DBField = value;
        }
    }
    
    /// <remarks/>
    public typeADDRESS ADDRESS {
        get {
            return this.aDDRESSField;
        }
        set {
            this.aDDRESSField = value;
        }
    }
    
    /// <remarks/>
    public string CONTACT_REMARKS {
        get {
            return this.cONTACT_REMARKSField;
        }
        set {
            this.cONTACT_REMARKSField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class typeCONTACTCONTACT_ROLE {
    
    private string typeField;
    
    private string valueField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string type {
        get {
            return this.typeField;
        }
        set {
            this.typeField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTextAttribute()]
    public string Value {
        get {
            return this.valueField;
        }
        set {
            this.valueField = value;
        }
    }
}
