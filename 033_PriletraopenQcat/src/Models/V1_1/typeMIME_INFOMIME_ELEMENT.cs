namespace Priletra.openQcat.Models.V1_1;

using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class typeMIME_INFOMIME_ELEMENT {
    
    private string mIME_TYPEField;
    
    private string mIME_SOURCEField;
    
    private string mIME_DESCRField;
    
    private string mIME_ALTField;
    
    private typeMIME_INFOMIME_ELEMENTMIME_PURPOSE mIME_PURPOSEField;
    
    private bool mIME_PURPOSEFieldSpecified;
    
    private string mIME_ORDERField;
    
    /// <remarks/>
    public string MIME_TYPE {
        get {
            return this.mIME_TYPEField;
        }
        set {
            this.mIME_TYPEField = value;
        }
    }
    
    /// <remarks/>
    public string MIME_SOURCE {
        get {
            return this.mIME_SOURCEField;
        }
        set {
            this.mIME_SOURCEField = value;
        }
    }
    
    /// <remarks/>
    public string MIME_DESCR {
        get {
            return this.mIME_DESCRField;
        }
        set {
            this.mIME_DESCRField = value;
        }
    }
    
    /// <remarks/>
    public string MIME_ALT {
        get {
            return this.mIME_ALTField;
        }
        set {
            this.mIME_ALTField = value;
        }
    }
    
    /// <remarks/>
    public typeMIME_INFOMIME_ELEMENTMIME_PURPOSE MIME_PURPOSE {
        get {
            return this.mIME_PURPOSEField;
        }
        set {
            this.mIME_PURPOSEField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool MIME_PURPOSESpecified {
        get {
            return this.mIME_PURPOSEFieldSpecified;
        }
        set {
            this.mIME_PURPOSEFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string MIME_ORDER {
        get {
            return this.mIME_ORDERField;
        }
        set {
            this.mIME_ORDERField = value;
        }
    }
}
