// Written for this project in the shape of xsd-generated enums: the gender codes 0/1 that
// Converter.GeschlechtSubAdminConvert maps to.
namespace Priletra.renvaren.Data.Subadmin
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public enum PISARenvarensubadminGESCHLECHT
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("0")]
        Item0,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1,
    }
}
