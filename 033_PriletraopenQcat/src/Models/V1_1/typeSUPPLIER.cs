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
public class typeSUPPLIER {
    
    private typeSUPPLIER_ID[] sUPPLIER_IDField;
    
    private string sUPPLIER_NAMEField;
    
    private typeADDRESS aDDRESSField;
    
    private typeCONTACT[] cONTACTField;
    
    private string[] kEYWORDField;
    
    private typeMIME_INFOMIME_ELEMENT[] mIME_INFOField;
    
    private typeCERTIFICATE[] cERTIFICATEField;
    
    private typeSUPPLIEREXTENDED_INFO eXTENDED_INFOField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("SUPPLIER_ID")]
    public typeSUPPLIER_ID[] SUPPLIER_ID {
        get {
            return this.sUPPLIER_IDField;
        }
        set {
            this.sUPPLIER_IDField = value;
        }
    }

    /// <remarks/>
    public string SUPPLIER_NAME {
        get {
            return this.sUPPLIER_NAMEField;
        }
        set {
            this.sUPPLIER_NAMEField = value;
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
    [System.Xml.Serialization.XmlElementAttribute("CERTIFICATE")]
    public typeCERTIFICATE[] CERTIFICATE {
        get {
            return this.cERTIFICATEField;
        }
        set {
            this.cERTIFICATEField = value;
        }
    }

    /// <remarks/>
    public typeSUPPLIEREXTENDED_INFO EXTENDED_INFO {
        get {
            return this.eXTENDED_INFOField;
        }
        set {
            this.eXTENDED_INFOField = value;
        }
    }
}
