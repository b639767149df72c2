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
public class typeCATALOG_GROUP_SYSTEM
{

    /// <remarks/>
    public string GROUP_SYSTEM_ID { get; set; }

    /// <remarks/>
    public string GROUP_SYSTEM_NAME { get; set; }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("CATALOG_STRUCTURE")]
    public typeCATALOG_GROUP_SYSTEMCATALOG_STRUCTURE[] CATALOG_STRUCTURE { get; set; }

    /// <remarks/>
    public string GROUP_SYSTEM_DESCRIPTION { get; set; }
}

/// <remarks/>
[XmlType(AnonymousType=true)]
[Serializable()]
[DebuggerStepThrough()]
[DesignerCategory("code")]
[GeneratedCode("xsd", "4.8.3928.0")]
public class typeCATALOG_GROUP_SYSTEMCATALOG_STRUCTURE {

    /// <remarks/>
    public string GROUP_ID { get; set; }

    /// <remarks/>
    public string GROUP_NAME { get; set; }

    /// <remarks/>
    public string GROUP_DESCRIPTION { get; set; }

    /// <remarks/>
    public string PARENT_ID { get; set; }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string GROUP_ORDER { get; set; }

    /// <remarks/>
    [System.Xml.Serialization.XmlArrayItemAttribute("MIME_ELEMENT", IsNullable=false)]
    public typeMIME_INFOMIME_ELEMENT[] MIME_INFO { get; set; }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("KEYWORD")]
    public string[] KEYWORD { get; set; }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public typeCATALOG_GROUP_SYSTEMCATALOG_STRUCTUREType type { get; set; }
}
