// Written for this project in the shape of the xsd-generated record classes beside it: the root
// element of the participant master-data file, as Program.cs and the adapters fill it.
namespace Priletra.renvaren.Data.Stammdaten
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class PISA
    {
        /// <remarks/>
        public renvarenstammdaten renvarenstammdaten { get; set; }
    }
}
