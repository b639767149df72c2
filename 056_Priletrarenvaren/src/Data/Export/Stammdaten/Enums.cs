// Written for this project in the shape of xsd-generated enums: the marital states of the export
// file, the same values as the master-data file.
namespace Priletra.renvaren.Data.Export.Stammdaten
{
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
