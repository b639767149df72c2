// Written for this project in the shape of xsd-generated enums: the values Converter and the
// adapters map to (gender codes 0/1; marital states parsed from lower-case text without spaces).
namespace Priletra.renvaren.Data.Stammdaten
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public enum renvarenstammdatenGESCHLECHT
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("0")]
        Item0,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public enum renvarenstammdatenFAMILIENSTAND
    {
        ledig,

        verheiratet,

        getrenntlebend,

        geschieden,

        verwitwet,
    }
}
