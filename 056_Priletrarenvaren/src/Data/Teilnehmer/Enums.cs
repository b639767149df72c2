// Written for this project in the shape of xsd-generated types: the job seeker's gender codes,
// working times, languages with their levels and driving licences, with the values Converter maps to
// (language names as the portal's field names), and the kind of a work-experience period, whose values
// nothing here names.
namespace Priletra.renvaren.Data.Teilnehmer
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public enum PISARenvarenteilnehmerGESCHLECHT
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
    public enum PISARenvarenteilnehmerARBEITSZEIT
    {
        Vollzeit,

        Teilzeit,

        MiniJob,

        FreieMitarbeit,

        Ausbildungsplatz,

        Praktikum,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class PISARenvarenteilnehmerSPRACHEN
    {
        /// <remarks/>
        public PISARenvarenteilnehmerSPRACHENFELD FELD { get; set; }

        /// <remarks/>
        public PISARenvarenteilnehmerSPRACHENWERT WERT { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public enum PISARenvarenteilnehmerSPRACHENFELD
    {
        Deutsch,

        Englisch,

        Französisch,

        Spanisch,

        Italienisch,

        Polnisch,

        Russisch,

        Türkisch,

        Arabisch,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public enum PISARenvarenteilnehmerSPRACHENWERT
    {
        minimal,

        kommunikationsfähig,

        verhandlungssicher,

        perfekt,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public enum PISARenvarenteilnehmerFUEHRERSCHEIN
    {
        BesitztPKW,

        FuehrerscheinKlasseT,

        FuehrerscheinKlasseA1,

        FuehrerscheinKlasseAb,

        FuehrerscheinKlasseAu,

        FuehrerscheinKlasseB,

        FuehrerscheinKlasseBE,

        FuehrerscheinKlasseC1,

        FuehrerscheinKlasseC1E,

        FuehrerscheinKlasseC,

        FuehrerscheinKlasseCE,

        FuehrerscheinKlasseD1,

        FuehrerscheinKlasseD1E,

        FuehrerscheinKlasseD,

        FuehrerscheinKlasseDE,

        FuehrerscheinKlasseL,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public enum PISARenvarenteilnehmerBerufserfahrungszeitraumART
    {
    }
}
