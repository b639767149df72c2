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
public class typeCLASSIFICATION_GROUP_FEATURE_TEMPLATE
{

    /// <remarks/>
    public string FT_IDREF { get; set; }

    /// <remarks/>
    public bool FT_MANDATORY { get; set; }

    /// <remarks/>
    public string FT_DATATYPE { get; set; }

    /// <remarks/>
    public string FT_UNIT { get; set; }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string FT_ORDER { get; set; }

    /// <remarks/>
    [System.Xml.Serialization.XmlArrayItemAttribute("ALLOWED_VALUE_IDREF", IsNullable=false)]
    public string[] FT_ALLOWED_VALUES { get; set; }
}
