namespace Priletra.openQcat.Models.V1_1;

using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class typeMODULE_WBT {
    
    private string mARKETINGTEXTField;
    
    private typeCONTACT aUTHORField;
    
    private typeCONTACT wBT_CONTACTField;
    
    private typePERIOD[] sERVICETIMEField;
    
    private typePERIOD[] iNSTRUCTOR_SERVICETIMEField;
    
    private typePERIOD[] mANDATORY_LEARNINGTIMEField;
    
    private string lICENCEField;
    
    private string eST_DURATIONField;
    
    private typeTECH_REQUIREMENTS tECH_REQUIREMENTS_MINField;
    
    private typeTECH_REQUIREMENTS tECH_REQUIREMENTS_RECOMMENDEDField;
    
    private typeSERVICE_REFERENCE sERVICE_REFERENCEField;
    
    private string[] mETHODField;
    
    private string[] mEDIAField;
    
    private typeMIME_INFOMIME_ELEMENT[] mIME_INFOField;
    
    /// <remarks/>
    public string MARKETINGTEXT {
        get {
            return this.mARKETINGTEXTField;
        }
        set {
            this.mARKETINGTEXTField = value;
        }
    }
    
    /// <remarks/>
    public typeCONTACT AUTHOR {
        get {
            return this.aUTHORField;
        }
        set {
            this.aUTHORField = value;
        }
    }
    
    /// <remarks/>
    public typeCONTACT WBT_CONTACT {
        get {
            return this.wBT_CONTACTField;
        }
        set {
            this.wBT_CONTACTField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("SERVICETIME")]
    public typePERIOD[] SERVICETIME {
        get {
            return this.sERVICETIMEField;
        }
        set {
            this.sERVICETIMEField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("INSTRUCTOR_SERVICETIME")]
    public typePERIOD[] INSTRUCTOR_SERVICETIME {
        get {
            return this.iNSTRUCTOR_SERVICETIMEField;
        }
        set {
            this.iNSTRUCTOR_SERVICETIMEField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("MANDATORY_LEARNINGTIME")]
    public typePERIOD[] MANDATORY_LEARNINGTIME {
        get {
            return this.mANDATORY_LEARNINGTIMEField;
        }
        set {
            this.mANDATORY_LEARNINGTIMEField = value;
        }
    }
    
    /// <remarks/>
    public string LICENCE {
        get {
            return this.lICENCEField;
        }
        set {
            this.lICENCEField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="duration")]
    public string EST_DURATION {
        get {
            return this.eST_DURATIONField;
        }
        set {
            this.eST_DURATIONField = value;
        }
    }
    
    /// <remarks/>
    public typeTECH_REQUIREMENTS TECH_REQUIREMENTS_MIN {
        get {
            return this.tECH_REQUIREMENTS_MINField;
        }
        set {
            this.tECH_REQUIREMENTS_MINField = value;
        }
    }
    
    /// <remarks/>
    public typeTECH_REQUIREMENTS TECH_REQUIREMENTS_RECOMMENDED {
        get {
            return this.tECH_REQUIREMENTS_RECOMMENDEDField;
        }
        set {
            this.tECH_REQUIREMENTS_RECOMMENDEDField = value;
        }
    }
    
    /// <remarks/>
    public typeSERVICE_REFERENCE SERVICE_REFERENCE {
        get {
            return this.sERVICE_REFERENCEField;
        }
        set {
            this.sERVICE_REFERENCEField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("METHOD")]
    public string[] METHOD {
        get {
            return this.mETHODField;
        }
        set {
            this.mETHODField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("MEDIA")]
    public string[] MEDIA {
        get {
            return this.mEDIAField;
        }
        set {
            this.mEDIAField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlArrayItemAttribute("MIME_ELEMENT", typeof(typeMIME_INFOMIME_ELEMENT), IsNullable=false)]
    public typeMIME_INFOMIME_ELEMENT[] MIME_INFO {
        get {
            return this.mIME_INFOField;
        }
        set {
            this.mIME_INFOField = value;
        }
    }
}
