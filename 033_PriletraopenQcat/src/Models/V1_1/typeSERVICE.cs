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
public class typeSERVICE {
    
    private string pRODUCT_IDField;
    
    private int cOURSE_TYPEField;
    
    private typeSUPPLIER_ID sUPPLIER_ID_REFField;
    
    private typeSERVICE_DETAILS sERVICE_DETAILSField;
    
    private typeSERVICE_CLASSIFICATION[] sERVICE_CLASSIFICATIONField;
    
    private typeSERVICE_PRICE_DETAILS sERVICE_PRICE_DETAILSField;
    
    private typeHS_INFO hS_INFOField;
    
    private typeMIME_INFOMIME_ELEMENT[] mIME_INFOField;
    
    private typeSERVICE_REFERENCE[] sERVICE_REFERENCEField;
    
    private string modeField;
    
    public typeSERVICE() {
        this.modeField = "new";
    }
    
    /// <remarks/>
    public string PRODUCT_ID {
        get {
            return this.pRODUCT_IDField;
        }
        set {
            this.pRODUCT_IDField = value;
        }
    }

    /// <remarks/>
    public int COURSE_TYPE {
        get {
            return this.cOURSE_TYPEField;
        }
        set {
            this.cOURSE_TYPEField = value;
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
    public typeSERVICE_DETAILS SERVICE_DETAILS {
        get {
            return this.sERVICE_DETAILSField;
        }
        set {
            this.sERVICE_DETAILSField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("SERVICE_CLASSIFICATION")]
    public typeSERVICE_CLASSIFICATION[] SERVICE_CLASSIFICATION {
        get {
            return this.sERVICE_CLASSIFICATIONField;
        }
        set {
            this.sERVICE_CLASSIFICATIONField = value;
        }
    }

    /// <remarks/>
    public typeSERVICE_PRICE_DETAILS SERVICE_PRICE_DETAILS {
        get {
            return this.sERVICE_PRICE_DETAILSField;
        }
        set {
            this.sERVICE_PRICE_DETAILSField = value;
        }
    }

    /// <remarks/>
    public typeHS_INFO HS_INFO {
        get {
            return this.hS_INFOField;
        }
        set {
            this.hS_INFOField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlArrayItemAttribute("MIME_ELEMENT", IsNullable=false)]
    public typeMIME_INFOMIME_ELEMENT[] MIME_INFO {
        get {
            return this.mIME_INFOField;
        }
        set {
            this.mIME_INFOField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("SERVICE_REFERENCE")]
    public typeSERVICE_REFERENCE[] SERVICE_REFERENCE {
        get {
            return this.sERVICE_REFERENCEField;
        }
        set {
            this.sERVICE_REFERENCEField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string mode {
        get {
            return this.modeField;
        }
        set {
            this.modeField = value;
        }
    }
}
