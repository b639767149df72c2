namespace Priletra.emaw.Core.emaw216
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public enum AnlassTyp
    {

        [System.Xml.Serialization.XmlEnumAttribute("zum Ende der EA")]
        zumEndederEA,

        [System.Xml.Serialization.XmlEnumAttribute("zum Ende der GS")]
        zumEndederGS,

        [System.Xml.Serialization.XmlEnumAttribute("zum Ende der FS")]
        zumEndederFS,

        Zwischenpruefung,

        Abschlusspruefung,

        [System.Xml.Serialization.XmlEnumAttribute("Sonstiger Anlass")]
        SonstigerAnlass,

        [System.Xml.Serialization.XmlEnumAttribute("Massnahmeaustritt/-ende")]
        Massnahmeaustrittende,

        Massnahmeverlaengerung,

        [System.Xml.Serialization.XmlEnumAttribute("nach Abschluss 1. Ausbildungsjahr")]
        nachAbschluss1Ausbildungsjahr,

        [System.Xml.Serialization.XmlEnumAttribute("nach Abschluss 2. Ausbildungsjahr")]
        nachAbschluss2Ausbildungsjahr,

        [System.Xml.Serialization.XmlEnumAttribute("nach Abschluss 3. Ausbildungsjahr")]
        nachAbschluss3Ausbildungsjahr,

        [System.Xml.Serialization.XmlEnumAttribute("Ende der Vorabgangsklasse")]
        EndederVorabgangsklasse,

        [System.Xml.Serialization.XmlEnumAttribute("Ende des ersten Schulhalbjahres Abgangsklasse")]
        EndedeserstenSchulhalbjahresAbgangsklasse,

        [System.Xml.Serialization.XmlEnumAttribute("Beendigung der Schulzeit / Schulabschluss")]
        BeendigungderSchulzeitSchulabschluss,

        [System.Xml.Serialization.XmlEnumAttribute("6 Monate nach Aufnahme der Ausbildung")]
        Item6MonatenachAufnahmederAusbildung,

        [System.Xml.Serialization.XmlEnumAttribute("12 Monate nach Beendigung der Schulzeit")]
        Item12MonatenachBeendigungderSchulzeit,

        [System.Xml.Serialization.XmlEnumAttribute("Ende Einstiegsphase")]
        EndeEinstiegsphase,

        [System.Xml.Serialization.XmlEnumAttribute("4 Wochen vor Ende")]
        Item4WochenvorEnde,

        Entscheidungsvorschlag,

        [System.Xml.Serialization.XmlEnumAttribute("Start-LuV")]
        StartLuV,

        [System.Xml.Serialization.XmlEnumAttribute("Verlaufs-LuV")]
        VerlaufsLuV,

        [System.Xml.Serialization.XmlEnumAttribute("Abschluss-LuV")]
        AbschlussLuV,
    }
}
