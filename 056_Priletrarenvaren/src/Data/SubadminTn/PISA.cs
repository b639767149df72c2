// Written for this project in the shape of the xsd-generated record classes beside it: the
// advisor-participant assignment file (renvarensubadmintn), as Program.cs and
// JoinAuftragBeraterTnAdapter fill it.
namespace Priletra.renvaren.Data.SubadminTn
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
        [System.Xml.Serialization.XmlElementAttribute("renvarensubadmintn")]
        public renvarensubadmintn[] renvarensubadmintn { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class renvarensubadmintn
    {
        /// <remarks/>
        public string VERANSTALTUNG_ID { get; set; }

        /// <remarks/>
        public string BEARBEITERGRUPPE_ID { get; set; }

        /// <remarks/>
        public string PARTNER_ID { get; set; }

        /// <remarks/>
        public string SUBADMIN_ID { get; set; }
    }
}
