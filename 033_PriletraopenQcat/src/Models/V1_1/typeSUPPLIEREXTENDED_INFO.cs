using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Priletra.openQcat.Models.V1_1;

/// <remarks/>
[XmlType(AnonymousType=true)]
[Serializable()]
[DebuggerStepThrough()]
[DesignerCategory("code")]
[GeneratedCode("xsd", "4.8.3928.0")]
public class typeSUPPLIEREXTENDED_INFO
{

    /// <remarks/>
    public string INSTITUTION_NUMBER { get; set; }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string FUNDING_BODY { get; set; }

    /// <remarks/>
    public typeSUPPLIEREXTENDED_INFOORGANIZATIONAL_FORM ORGANIZATIONAL_FORM { get; set; }

    /// <remarks/>
    public string STANDARD_COMPANY_NUMBER { get; set; }

    /// <remarks/>
    public string CUSTOMER_NUMBER { get; set; }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("BANKING")]
    public typeSUPPLIEREXTENDED_INFOBANKING[] BANKING { get; set; }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string input_type { get; set; }
}
