using System.Xml.Schema;
using System.Xml.Serialization;

///VerbleibTyp
namespace Priletra.emaw.Core.emaw214
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public enum VerbleibTyp
    {
        Arbeitslosigkeit,

        [System.Xml.Serialization.XmlEnumAttribute("Arbeit - versicherungspflichtig - befristet")]
        Arbeitversicherungspflichtigbefristet,

        [System.Xml.Serialization.XmlEnumAttribute("Arbeit - versicherungspflichtig - unbefristet")]
        Arbeitversicherungspflichtigunbefristet,

        [System.Xml.Serialization.XmlEnumAttribute("Arbeit - MiniJob (-400 Euro)")]
        ArbeitMiniJob400Euro,

        [System.Xml.Serialization.XmlEnumAttribute("Arbeit - MiniJob (-450 Euro)")]
        ArbeitMiniJob450Euro,

        [System.Xml.Serialization.XmlEnumAttribute("Arbeit - MiniJob")]
        ArbeitMiniJob,

        Selbstaendigkeit,

        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - betriebliche Ausbildung nach §4 BBiG, §25 HWO - gefoerdert")]
        AusbildungbetrieblicheAusbildungnach4BBiG25HWOgefoerdert,

        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - betriebliche Ausbildung nach § 4 BBiG, § 25 HWO, SeeArbG, AltPflG und 2. Teil des PflBG gefoerdert")]
        AusbildungbetrieblicheAusbildungnach4BBiG25HWOSeeArbGAltPflGund2TeildesPflBGgefoerdert,

        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - betriebliche Ausbildung nach §4 BBiG, §25 HWO - ungefoerdert")]
        AusbildungbetrieblicheAusbildungnach4BBiG25HWOungefoerdert,

        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - betriebliche Ausbildung nach § 4 BBiG, § 25 HWO, SeeArbG, AltPflG und 2. Teil des PflBG ungefoerdert")]
        AusbildungbetrieblicheAusbildungnach4BBiG25HWOSeeArbGAltPflGund2TeildesPflBGungefoerdert,

        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - betriebliche Ausbildung nach §66 BBiG, §42m HWO - gefoerdert")]
        AusbildungbetrieblicheAusbildungnach66BBiG42mHWOgefoerdert,

        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - betriebliche Ausbildung nach § 66 BBiG, § 42r HwO - gefoerdert")]
        AusbildungbetrieblicheAusbildungnach66BBiG42rHwOgefoerdert,

        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - betriebliche Ausbildung nach §66 BBiG, §42m HWO - ungefoerdert")]
        AusbildungbetrieblicheAusbildungnach66BBiG42mHWOungefoerdert,

        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - betriebliche Ausbildung nach § 66 BBiG, § 42r HwO - ungefoerdert")]
        AusbildungbetrieblicheAusbildungnach66BBiG42rHwOungefoerdert,

        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - ausserbetriebliche Ausbildung nach §4 BBiG, §25 HWO")]
        AusbildungausserbetrieblicheAusbildungnach4BBiG25HWO,

        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - ausserbetriebliche Ausbildung nach § 4 BBiG, § 25 HWO, SeeArbG")]
        AusbildungausserbetrieblicheAusbildungnach4BBiG25HWOSeeArbG,

        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - ausserbetriebliche Ausbildung nach §66 BBiG, §42m HWO")]
        AusbildungausserbetrieblicheAusbildungnach66BBiG42mHWO,

        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - ausserbetriebliche Ausbildung nach § 66 BBiG, § 42r HwO - gefoerdert")]
        AusbildungausserbetrieblicheAusbildungnach66BBiG42rHwOgefoerdert,

        [System.Xml.Serialization.XmlEnumAttribute("Berufsbildende Schule mit dem Ziel Schulabschluss - Hauptschulabschluss")]
        BerufsbildendeSchulemitdemZielSchulabschlussHauptschulabschluss,

        [System.Xml.Serialization.XmlEnumAttribute("Berufsbildende Schule mit dem Ziel Schulabschluss - Fachoberschulreife")]
        BerufsbildendeSchulemitdemZielSchulabschlussFachoberschulreife,

        [System.Xml.Serialization.XmlEnumAttribute("Berufsbildende Schule mit dem Ziel Schulabschluss - Fachhochschulreife")]
        BerufsbildendeSchulemitdemZielSchulabschlussFachhochschulreife,

        [System.Xml.Serialization.XmlEnumAttribute("Berufsbildende Schule mit dem Ziel Schulabschluss - Abitur")]
        BerufsbildendeSchulemitdemZielSchulabschlussAbitur,

        [System.Xml.Serialization.XmlEnumAttribute("Berufsbildende Schule mit dem Ziel Berufsabschluss")]
        BerufsbildendeSchulemitdemZielBerufsabschluss,

        [System.Xml.Serialization.XmlEnumAttribute("Schulische Berufsausbildung")]
        SchulischeBerufsausbildung,

        [System.Xml.Serialization.XmlEnumAttribute("Berufsvorbereitung - schulisch")]
        Berufsvorbereitungschulisch,

        [System.Xml.Serialization.XmlEnumAttribute("Berufsvorbereitung - nach BBiG")]
        BerufsvorbereitungnachBBiG,

        [System.Xml.Serialization.XmlEnumAttribute("Berufsvorbereitung - EQJ")]
        BerufsvorbereitungEQJ,

        [System.Xml.Serialization.XmlEnumAttribute("erneute Teilnahme/ Wechsel in andere Massnahme - Massnahmen nach SGB III")]
        erneuteTeilnahmeWechselinandereMassnahmeMassnahmennachSGBIII,

        [System.Xml.Serialization.XmlEnumAttribute("erneute Teilnahme/ Wechsel in andere Massnahme - sonstige andere Massnahmen")]
        erneuteTeilnahmeWechselinandereMassnahmesonstigeandereMassnahmen,

        [System.Xml.Serialization.XmlEnumAttribute("Werkstatt fuer behinderte Menschen")]
        WerkstattfuerbehinderteMenschen,

        [System.Xml.Serialization.XmlEnumAttribute("Werkstatt fuer behinderte Menschen/andere Leistungsanbieter")]
        WerkstattfuerbehinderteMenschenandereLeistungsanbieter,

        [System.Xml.Serialization.XmlEnumAttribute("Mutterschutz/ Elternzeit")]
        MutterschutzElternzeit,

        Arbeitsunfaehigkeit,

        Erwerbsunfaehigkeit,

        [System.Xml.Serialization.XmlEnumAttribute("Grundwehrdienst/ Wehrersatzdienst")]
        GrundwehrdienstWehrersatzdienst,

        Studium,

        [System.Xml.Serialization.XmlEnumAttribute("FSJ/FOEJ/FSTJ")]
        FSJFOEJFSTJ,

        [System.Xml.Serialization.XmlEnumAttribute("Au Pair")]
        AuPair,

        Ausland,

        [System.Xml.Serialization.XmlEnumAttribute("unbekannter Verbleib")]
        unbekannterVerbleib,

        [System.Xml.Serialization.XmlEnumAttribute("allgemeinbildende Schule")]
        allgemeinbildendeSchule,

        Bundesfreiwilligendienst,

        [System.Xml.Serialization.XmlEnumAttribute("Wechsel der Massnahme aufgrund Vertragsende")]
        WechselderMassnahmeaufgrundVertragsende,

        [System.Xml.Serialization.XmlEnumAttribute("Berufsvorbereitung EQ")]
        BerufsvorbereitungEQ,
    }
}
