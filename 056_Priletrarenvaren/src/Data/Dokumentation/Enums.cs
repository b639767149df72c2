// Written for this project in the shape of xsd-generated enums: the two note kinds of a documentation
// entry, whose values nothing here names.
namespace Priletra.renvaren.Data.Dokumentation
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public enum PISARenvarendokumentationJOB4DOKUMENTATIONSJOB4DOKUMENTATIONSEINTRAGVERMERKARTFORMULAR
    {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public enum PISARenvarendokumentationJOB4DOKUMENTATIONSJOB4DOKUMENTATIONSEINTRAGVERMERKARTSONSTIGES
    {
    }
}
