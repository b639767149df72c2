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
public class typeCLASSIFICATION_SYSTEM
{

    /// <remarks/>
    public string CLASSIFICATION_SYSTEM_NAME { get; set; }

    /// <remarks/>
    public string CLASSIFICATION_SYSTEM_FULLNAME { get; set; }

    /// <remarks/>
    public string CLASSIFICATION_SYSTEM_VERSION { get; set; }

    /// <remarks/>
    public string CLASSIFICATION_SYSTEM_DESCR { get; set; }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string CLASSIFICATION_SYSTEM_LEVELS { get; set; }

    /// <remarks/>
    [System.Xml.Serialization.XmlArrayItemAttribute("CLASSIFICATION_SYSTEM_LEVEL_NAME", IsNullable=false)]
    public string[] CLASSIFICATION_SYSTEM_LEVEL_NAMES { get; set; }

    /// <remarks/>
    [System.Xml.Serialization.XmlArrayItemAttribute("ALLOWED_VALUE", IsNullable=false)]
    public typeALLOWED_VALUE[] ALLOWED_VALUES { get; set; }

    /// <remarks/>
    [System.Xml.Serialization.XmlArrayItemAttribute("UNIT", IsNullable=false)]
    public typeUNIT[] UNITS { get; set; }

    /// <remarks/>
    [System.Xml.Serialization.XmlArrayItemAttribute("CLASSIFICATION_SYSTEM_FEATURE_TEMPLATE", IsNullable=false)]
    public typeCLASSIFICATION_SYSTEM_FEATURE_TEMPLATE[] CLASSIFICATION_SYSTEM_FEATURE_TEMPLATES { get; set; }

    /// <remarks/>
    [System.Xml.Serialization.XmlArrayItemAttribute("CLASSIFICATION_GROUP", IsNullable=false)]
    public typeCLASSIFICATION_GROUP[] CLASSIFICATION_GROUPS { get; set; }
}
