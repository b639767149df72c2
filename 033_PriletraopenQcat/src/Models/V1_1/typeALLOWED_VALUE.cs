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
public class typeALLOWED_VALUE
{

    /// <remarks/>
    public string ALLOWED_VALUE_ID { get; set; }

    /// <remarks/>
    public string ALLOWED_VALUE_NAME { get; set; }

    /// <remarks/>
    public string ALLOWED_VALUE_DESCR { get; set; }
}
