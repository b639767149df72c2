namespace Priletra.renvaren.Data.Dokumentation
{

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public enum PISARenvarendokumentationJOB4DOKUMENTATIONSJOB4DOKUMENTATIONSEINTRAGFAHRTKOSTENERSTATTUNG
    {
        KEINE_ERSTATTUNG,

        FAHRKARTE_OEPNV,

        MONATSKARTE_OEPNV,

        KILOMETER_ERSTATTUNG,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public enum PISARenvarendokumentationJOB4DOKUMENTATIONSJOB4DOKUMENTATIONSEINTRAGANWESENHEITSART
    {
        ANWESEND,

        KRANK,

        ENTSCHULDIGT,

        FEHLT,

        URLAUB,
    }
}
