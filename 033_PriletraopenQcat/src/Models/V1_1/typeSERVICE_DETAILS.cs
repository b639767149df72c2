using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Priletra.openQcat.Models.V1_1;

/// <remarks/>
[Serializable()]
[DebuggerStepThrough()]
[DesignerCategory("code")]
[GeneratedCode("xsd", "4.8.3928.0")]
public class typeSERVICE_DETAILS {
    
    private string tITLEField;
    
    private string dESCRIPTION_LONGField;
    
    private string sERVICE_ORDERField;
    
    private string sUPPLIER_ALT_PIDField;
    
    private string rECIPIENT_PIDField;
    
    private typeCONTACT[] cONTACTField;
    
    private typeSERVICE_STATUS[] sERVICE_STATUSField;
    
    private string rEQUIREMENTSField;
    
    private typePERIOD sERVICE_DATEField;
    
    private string[] kEYWORDField;
    
    private string sEGMENTField;
    
    private typeTARGET_GROUP[] tARGET_GROUPField;
    
    private ushort tIME_TO_HANDLEField;
    
    private bool tIME_TO_HANDLEFieldSpecified;
    
    private string[] tERMS_AND_CONDITIONSField;
    
    private typeSTUDY_COURSE sTUDY_COURSEField;
    
    private typeSERVICE_DETAILSSERVICE_MODULE sERVICE_MODULEField;
    
    private typePERIOD_DATE aNNOUNCEMENTField;
    
    /// <remarks/>
    public string TITLE {
        get {
            return this.tITLEField;
        }
        set {
            this.tITLEField = value;
        }
    }

    /// <remarks/>
    public string DESCRIPTION_LONG {
        get {
            return this.dESCRIPTION_LONGField;
        }
        set {
            this.dESCRIPTION_LONGField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string SERVICE_ORDER {
        get {
            return this.sERVICE_ORDERField;
        }
        set {
            this.sERVICE_ORDERField = value;
        }
    }

    /// <remarks/>
    public string SUPPLIER_ALT_PID {
        get {
            return this.sUPPLIER_ALT_PIDField;
        }
        set {
            this.sUPPLIER_ALT_PIDField = value;
        }
    }

    /// <remarks/>
    public string RECIPIENT_PID {
        get {
            return this.rECIPIENT_PIDField;
        }
        set {
            this.rECIPIENT_PIDField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("CONTACT")]
    public typeCONTACT[] CONTACT {
        get {
            return this.cONTACTField;
        }
        set {
            this.cONTACTField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("SERVICE_STATUS")]
    public typeSERVICE_STATUS[] SERVICE_STATUS {
        get {
            return this.sERVICE_STATUSField;
        }
        set {
            this.sERVICE_STATUSField = value;
        }
    }

    /// <remarks/>
    public string REQUIREMENTS {
        get {
            return this.rEQUIREMENTSField;
        }
        set {
            this.rEQUIREMENTSField = value;
        }
    }

    /// <remarks/>
    public typePERIOD SERVICE_DATE {
        get {
            return this.sERVICE_DATEField;
        }
        set {
            this.sERVICE_DATEField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("KEYWORD")]
    public string[] KEYWORD {
        get {
            return this.kEYWORDField;
        }
        set {
            this.kEYWORDField = value;
        }
    }

    /// <remarks/>
    public string SEGMENT {
        get {
            return this.sEGMENTField;
        }
        set {
            this.sEGMENTField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("TARGET_GROUP")]
    public typeTARGET_GROUP[] TARGET_GROUP {
        get {
            return this.tARGET_GROUPField;
        }
        set {
            this.tARGET_GROUPField = value;
        }
    }

    /// <remarks/>
    public ushort TIME_TO_HANDLE {
        get {
            return this.tIME_TO_HANDLEField;
        }
        set {
            this.tIME_TO_HANDLEField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool TIME_TO_HANDLESpecified {
        get {
            return this.tIME_TO_HANDLEFieldSpecified;
        }
        set {
            this.tIME_TO_HANDLEFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("TERMS_AND_CONDITIONS")]
    public string[] TERMS_AND_CONDITIONS {
        get {
            return this.tERMS_AND_CONDITIONSField;
        }
        set {
            this.tERMS_AND_CONDITIONSField = value;
        }
    }

    /// <remarks/>
    public typeSTUDY_COURSE STUDY_COURSE {
        get {
            return this.sTUDY_COURSEField;
        }
        set {
            this.sTUDY_COURSEField = value;
        }
    }

    /// <remarks/>
    public typeSERVICE_DETAILSSERVICE_MODULE SERVICE_MODULE {
        get {
            return this.sERVICE_MODULEField;
        }
        set {
            this.sERVICE_MODULEField = value;
        }
    }

    /// <remarks/>
    public typePERIOD_DATE ANNOUNCEMENT {
        get {
            return this.aNNOUNCEMENTField;
        }
        set {
            this.aNNOUNCEMENTField = value;
        }
    }
}

/// <remarks/>
[XmlType(AnonymousType=true)]
[Serializable()]
[DebuggerStepThrough()]
[DesignerCategory("code")]
[GeneratedCode("xsd", "4.8.3928.0")]
public class typeSERVICE_DETAILSSERVICE_MODULE {
    
    private typeEDUCATION itemField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("EDUCATION")]
    public typeEDUCATION Item {
        get {
            return this.itemField;
        }
        set {
            this.itemField = value;
        }
    }
}
