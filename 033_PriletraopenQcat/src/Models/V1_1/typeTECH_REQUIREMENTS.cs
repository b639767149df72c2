namespace Priletra.openQcat.Models.V1_1;

using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class typeTECH_REQUIREMENTS {
    
    private string rEQ_CPUField;
    
    private string rEQ_MEMORYField;
    
    private string rEQ_HARDDRIVEField;
    
    private string rEQ_GRAPHICSCARDField;
    
    private string rEQ_OPERATINGSYSTEMField;
    
    private string[] rEQ_OTHERSOFTWAREField;
    
    private string[] rEQ_OTHERHARDWAREField;
    
    /// <remarks/>
    public string REQ_CPU {
        get {
            return this.rEQ_CPUField;
        }
        set {
            this.rEQ_CPUField = value;
        }
    }
    
    /// <remarks/>
    public string REQ_MEMORY {
        get {
            return this.rEQ_MEMORYField;
        }
        set {
            this.rEQ_MEMORYField = value;
        }
    }
    
    /// <remarks/>
    public string REQ_HARDDRIVE {
        get {
            return this.rEQ_HARDDRIVEField;
        }
        set {
            this.rEQ_HARDDRIVEField = value;
        }
    }
    
    /// <remarks/>
    public string REQ_GRAPHICSCARD {
        get {
            return this.rEQ_GRAPHICSCARDField;
        }
        set {
            this.rEQ_GRAPHICSCARDField = value;
        }
    }
    
    /// <remarks/>
    public string REQ_OPERATINGSYSTEM {
        get {
            return this.rEQ_OPERATINGSYSTEMField;
        }
        set {
            this.rEQ_OPERATINGSYSTEMField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("REQ_OTHERSOFTWARE")]
    public string[] REQ_OTHERSOFTWARE {
        get {
            return this.rEQ_OTHERSOFTWAREField;
        }
        set {
            this.rEQ_OTHERSOFTWAREField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("REQ_OTHERHARDWARE")]
    public string[] REQ_OTHERHARDWARE {
        get {
            return this.rEQ_OTHERHARDWAREField;
        }
        set {
            this.rEQ_OTHERHARDWAREField = value;
        }
    }
}
