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
public class typeNEW_CATALOG {
    
    private typeCLASSIFICATION_SYSTEM[] cLASSIFICATION_SYSTEMField;
    
    private typeCATALOG_GROUP_SYSTEM[] cATALOG_GROUP_SYSTEMField;
    
    private typeSERVICE[] sERVICEField;
    
    private typeSERVICE_TO_CATALOGGROUP_MAP[] sERVICE_TO_CATALOGGROUP_MAPField;
    
    private bool fULLCATALOGField;
    
    public typeNEW_CATALOG() {
        this.fULLCATALOGField = true;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("CLASSIFICATION_SYSTEM")]
    public typeCLASSIFICATION_SYSTEM[] CLASSIFICATION_SYSTEM {
        get {
            return this.cLASSIFICATION_SYSTEMField;
        }
        set {
            this.cLASSIFICATION_SYSTEMField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("CATALOG_GROUP_SYSTEM")]
    public typeCATALOG_GROUP_SYSTEM[] CATALOG_GROUP_SYSTEM {
        get {
            return this.cATALOG_GROUP_SYSTEMField;
        }
        set {
            this.cATALOG_GROUP_SYSTEMField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("SERVICE")]
    public typeSERVICE[] SERVICE {
        get {
            return this.sERVICEField;
        }
        set {
            this.sERVICEField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("SERVICE_TO_CATALOGGROUP_MAP")]
    public typeSERVICE_TO_CATALOGGROUP_MAP[] SERVICE_TO_CATALOGGROUP_MAP {
        get {
            return this.sERVICE_TO_CATALOGGROUP_MAPField;
        }
        set {
            this.sERVICE_TO_CATALOGGROUP_MAPField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    [System.ComponentModel.DefaultValueAttribute(true)]
    public bool FULLCATALOG {
        get {
            return this.fULLCATALOGField;
        }
        set {
            this.fULLCATALOGField = value;
        }
    }
}
