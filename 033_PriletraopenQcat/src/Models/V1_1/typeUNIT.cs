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
public class typeUNIT
{

    /// <remarks/>
    public string UNIT_ID { get; set; }

    /// <remarks/>
    public string UNIT_NAME { get; set; }

    /// <remarks/>
    public string UNIT_DESCR { get; set; }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string system { get; set; }
}
