namespace Priletra.openQcat.Models.V1_1;

using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class typePRICE {
    
    private float pRICE_AMOUNTField;
    
    private typeCURRENCIES pRICE_CURRENCYField;
    
    private bool pRICE_CURRENCYFieldSpecified;
    
    private float tAXField;
    
    private bool tAXFieldSpecified;
    
    private float pRICE_FACTORField;
    
    private bool pRICE_FACTORFieldSpecified;
    
    private float lOWER_BOUNDField;
    
    private bool lOWER_BOUNDFieldSpecified;
    
    private string tERRITORYField;
    
    private string typeField;
    
    /// <remarks/>
    public float PRICE_AMOUNT {
        get {
            return this.pRICE_AMOUNTField;
        }
        set {
            this.pRICE_AMOUNTField = value;
        }
    }
    
    /// <remarks/>
    public typeCURRENCIES PRICE_CURRENCY {
        get {
            return this.pRICE_CURRENCYField;
        }
        set {
            this.pRICE_CURRENCYField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool PRICE_CURRENCYSpecified {
        get {
            return this.pRICE_CURRENCYFieldSpecified;
        }
        set {
            this.pRICE_CURRENCYFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    public float TAX {
        get {
            return this.tAXField;
        }
        set {
            this.tAXField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool TAXSpecified {
        get {
            return this.tAXFieldSpecified;
        }
        set {
            this.tAXFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    public float PRICE_FACTOR {
        get {
            return this.pRICE_FACTORField;
        }
        set {
            this.pRICE_FACTORField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool PRICE_FACTORSpecified {
        get {
            return this.pRICE_FACTORFieldSpecified;
        }
        set {
            this.pRICE_FACTORFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    public float LOWER_BOUND {
        get {
            return this.lOWER_BOUNDField;
        }
        set {
            this.lOWER_BOUNDField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool LOWER_BOUNDSpecified {
        get {
            return this.lOWER_BOUNDFieldSpecified;
        }
        set {
            this.lOWER_BOUNDFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    public string TERRITORY {
        get {
            return this.tERRITORYField;
        }
        set {
            this.tERRITORYField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string type {
        get {
            return this.typeField;
        }
        set {
            this.typeField = value;
        }
    }
}
