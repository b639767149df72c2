namespace Priletra.openQcat.Models.V1_1;

using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class typeADDRESS {
    
    private string nAMEField;
    
    private string nAME2Field;
    
    private string nAME3Field;
    
    private string sTREETField;
    
    private string zIPField;
    
    private string bOXNOField;
    
    private string zIPBOXField;
    
    private string cITYField;
    
    private string dISTRICTField;
    
    private string sTATEField;
    
    private string cOUNTRY_CODEDField;
    
    private string cOUNTRYField;
    
    private string pHONEField;
    
    private string mOBILEField;
    
    private string fAXField;
    
    private typeEMAILS eMAILSField;
    
    private string uRLField;
    
    private string aDDRESS_REMARKSField;
    
    private bool bARRIER_FREE_LOCATIONField;
    
    private bool bARRIER_FREE_LOCATIONFieldSpecified;

    private string iD_DBField;
    
    /// <remarks/>
    public string NAME {
        get {
            return this.nAMEField;
        }
        set {
            this.nAMEField = value;
        }
    }
    
    /// <remarks/>
    public string NAME2 {
        get {
            return this.nAME2Field;
        }
        set {
            this.nAME2Field = value;
        }
    }
    
    /// <remarks/>
    public string NAME3 {
        get {
            return this.nAME3Field;
        }
        set {
            this.nAME3Field = value;
        }
    }
    
    /// <remarks/>
    public string STREET {
        get {
            return this.sTREETField;
        }
        set {
            this.sTREETField = value;
        }
    }
    
    /// <remarks/>
    public string ZIP {
        get {
            return this.zIPField;
        }
        set {
            this.zIPField = value;
        }
    }
    
    /// <remarks/>
    public string BOXNO {
        get {
            return this.bOXNOField;
        }
        set {
            this.bOXNOField = value;
        }
    }
    
    /// <remarks/>
    public string ZIPBOX {
        get {
            return this.zIPBOXField;
        }
        set {
            this.zIPBOXField = value;
        }
    }
    
    /// <remarks/>
    public string CITY {
        get {
            return this.cITYField;
        }
        set {
            this.cITYField = value;
        }
    }
    
    /// <remarks/>
    public string DISTRICT {
        get {
            return this.dISTRICTField;
        }
        set {
            this.dISTRICTField = value;
        }
    }
    
    /// <remarks/>
    public string STATE {
        get {
            return this.sTATEField;
        }
        set {
            this.sTATEField = value;
        }
    }
    
    /// <remarks/>
    public string COUNTRY_CODED {
        get {
            return this.cOUNTRY_CODEDField;
        }
        set {
            this.cOUNTRY_CODEDField = value;
        }
    }
    
    /// <remarks/>
    public string COUNTRY {
        get {
            return this.cOUNTRYField;
        }
        set {
            this.cOUNTRYField = value;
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
    public string ADDRESS_REMARKS {
        get {
            return this.aDDRESS_REMARKSField;
        }
        set {
            this.aDDRESS_REMARKSField = value;
        }
    }
    
    /// <remarks/>
    public bool BARRIER_FREE_LOCATION {
        get {
            return this.bARRIER_FREE_LOCATIONField;
        }
        set {
            this.bARRIER_FREE_LOCATIONField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool BARRIER_FREE_LOCATIONSpecified {
        get {
            return this.bARRIER_FREE_LOCATIONFieldSpecified;
        }
        set {
            this.bARRIER_FREE_LOCATIONFieldSpecified = value;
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
}
