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
public class typeCLASSIFICATION_SYSTEM_FEATURE_TEMPLATE
{

    /// <remarks/>
    public string FT_ID { get; set; }

    /// <remarks/>
    public string FT_NAME { get; set; }

    /// <remarks/>
    public string FT_DESCR { get; set; }
}
