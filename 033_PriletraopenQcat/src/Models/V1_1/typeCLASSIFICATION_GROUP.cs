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
public class typeCLASSIFICATION_GROUP
{

    /// <remarks/>
    public string CLASSIFICATION_GROUP_ID { get; set; }

    /// <remarks/>
    public string CLASSIFICATION_GROUP_NAME { get; set; }

    /// <remarks/>
    public string CLASSIFICATION_GROUP_DESCR { get; set; }

    /// <remarks/>
    [System.Xml.Serialization.XmlArrayItemAttribute("SYNONYM", IsNullable=false)]
    public string[] CLASSIFICATION_GROUP_SYNONYMS { get; set; }

    /// <remarks/>
    [System.Xml.Serialization.XmlArrayItemAttribute("CLASSIFICATION_GROUP_FEATURE_TEMPLATE", IsNullable=false)]
    public typeCLASSIFICATION_GROUP_FEATURE_TEMPLATE[] CLASSIFICATION_GROUP_FEATURE_TEMPLATES { get; set; }

    /// <remarks/>
    public string CLASSIFICATION_GROUP_PARENT_ID { get; set; }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public typeCLASSIFICATION_GROUPType type { get; set; }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string level { get; set; }
}
