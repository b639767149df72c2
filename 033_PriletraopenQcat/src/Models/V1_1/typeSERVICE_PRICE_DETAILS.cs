namespace Priletra.openQcat.Models.V1_1;

using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class typeSERVICE_PRICE_DETAILS {
    
    private typePERIOD vALIDITYField;
    
    private bool dAILY_PRICEField;
    
    private bool dAILY_PRICEFieldSpecified;
    
    private typePRICE sERVICE_PRICEField;
    
    private string rEMARKSField;
    
    /// <remarks/>
    public typePERIOD VALIDITY {
        get {
            return this.vALIDITYField;
        }
        set {
            this.vALIDITYField = value;
        }
    }
    
    /// <remarks/>
    public bool DAILY_PRICE {
        get {
            return this.dAILY_PRICEField;
        }
        set {
            this.dAILY_PRICEField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DAILY_PRICESpecified {
        get {
            return this.dAILY_PRICEFieldSpecified;
        }
        set {
            this.dAILY_PRICEFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    public typePRICE SERVICE_PRICE {
        get {
            return this.sERVICE_PRICEField;
        }
        set {
            this.sERVICE_PRICEField = value;
        }
    }
    
    /// <remarks/>
    public string REMARKS {
        get {
            return this.rEMARKSField;
        }
        set {
            this.rEMARKSField = value;
        }
    }
}
