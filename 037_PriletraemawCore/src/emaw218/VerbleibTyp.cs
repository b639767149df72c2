using System;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using Raldero.Infrastructure.Attributes;

namespace Priletra.emaw.Core.emaw218
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    public enum VerbleibTyp {
        
        Arbeitslosigkeit,

        [System.Xml.Serialization.XmlEnumAttribute("Arbeit - versicherungspflichtig - befristet")]
        Arbeitversicherungspflichtigbefristet,

        [System.Xml.Serialization.XmlEnumAttribute("Arbeit - versicherungspflichtig - unbefristet")]
        Arbeitversicherungspflichtigunbefristet,
        
        [XmlEnum("Arbeit - MiniJob (-400 Euro)")]
        ArbeitMiniJob400Euro,

        [XmlEnum("Arbeit - MiniJob (-450 Euro)")]
        ArbeitMiniJob450Euro,

        [XmlEnum("Arbeit - MiniJob")]
        ArbeitMiniJob,
        
        Selbstaendigkeit,

        [XmlEnum("Ausbildung - betriebliche Ausbildung nach §4 BBiG, §25 HWO - gefoerdert")]
        AusbildungbetrieblicheAusbildungnach4BBiG25HWOgefoerdert,

        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - betriebliche Ausbildung nach § 4 BBiG, § 25 HWO, SeeArbG, AltPflG und 2. Teil des PflBG gefoerdert")]
        AusbildungbetrieblicheAusbildungnach4BBiG25HWOSeeArbGAltPflGund2TeildesPflBGgefoerdert,
        
        [XmlEnum("Ausbildung - betriebliche Ausbildung nach §4 BBiG, §25 HWO - ungefoerdert")]
        AusbildungbetrieblicheAusbildungnach4BBiG25HWOungefoerdert,

        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - betriebliche Ausbildung nach § 4 BBiG, § 25 HWO, SeeArbG, AltPflG und 2. Teil des PflBG ungefoerdert")]
        AusbildungbetrieblicheAusbildungnach4BBiG25HWOSeeArbGAltPflGund2TeildesPflBGungefoerdert,

        [XmlEnum("Ausbildung - betriebliche Ausbildung nach §66 BBiG, §42m HWO - gefoerdert")]
        AusbildungbetrieblicheAusbildungnach66BBiG42mHWOgefoerdert,
        
        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - betriebliche Ausbildung nach § 66 BBiG, § 42r HwO - gefoerdert")]
        AusbildungbetrieblicheAusbildungnach66BBiG42rHwOgefoerdert,

        [XmlEnum("Ausbildung - betriebliche Ausbildung nach §66 BBiG, §42m HWO - ungefoerdert")]
        AusbildungbetrieblicheAusbildungnach66BBiG42mHWOungefoerdert,

        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - betriebliche Ausbildung nach § 66 BBiG, § 42r HwO - ungefoerdert")]
        AusbildungbetrieblicheAusbildungnach66BBiG42rHwOungefoerdert,
        
        [XmlEnum("Ausbildung - ausserbetriebliche Ausbildung nach §4 BBiG, §25 HWO")]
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

        [XmlEnum("Berufsbildende Schule mit dem Ziel Berufsabschluss")]
        BerufsbildendeSchulemitdemZielBerufsabschluss,

        [XmlEnum("Schulische Berufsausbildung")]
        SchulischeBerufsausbildung,

        [XmlEnum("Berufsvorbereitung - schulisch")]
        Berufsvorbereitungschulisch,
        
        [XmlEnum("Berufsvorbereitung - nach BBiG")]
        BerufsvorbereitungnachBBiG,
        
        [XmlEnum("Berufsvorbereitung - EQJ")]
        BerufsvorbereitungEQJ,

        [XmlEnum("erneute Teilnahme/ Wechsel in andere Massnahme - Massnahmen nach SGB III")]
        erneuteTeilnahmeWechselinandereMassnahmeMassnahmennachSGBIII,
        
        [XmlEnum("erneute Teilnahme/ Wechsel in andere Massnahme - sonstige andere Massnahmen")]
        erneuteTeilnahmeWechselinandereMassnahmesonstigeandereMassnahmen,
        
        [XmlEnum("Werkstatt fuer behinderte Menschen")]
        WerkstattfuerbehinderteMenschen,

        [XmlEnum("Werkstatt fuer behinderte Menschen/andere Leistungsanbieter")]
        WerkstattfuerbehinderteMenschenandereLeistungsanbieter,
        
        [XmlEnum("Mutterschutz/ Elternzeit")]
        MutterschutzElternzeit,

        Arbeitsunfaehigkeit,
        Erwerbsunfaehigkeit,

        [XmlEnum("Grundwehrdienst/ Wehrersatzdienst")]
        GrundwehrdienstWehrersatzdienst,

        Studium,        
        
        [XmlEnum("FSJ/FOEJ/FSTJ")]
        FSJFOEJFSTJ,
        
        [XmlEnum("Au Pair")]
        AuPair,

        Ausland,
        
        [XmlEnum("unbekannter Verbleib")]
        unbekannterVerbleib,
        
        [System.Xml.Serialization.XmlEnumAttribute("allgemeinbildende Schule")]
        allgemeinbildendeSchule,

        Bundesfreiwilligendienst,
        
        [System.Xml.Serialization.XmlEnumAttribute("Wechsel der Massnahme aufgrund Vertragsende")]
        WechselderMassnahmeaufgrundVertragsende,

        [XmlEnum("Berufsvorbereitung EQ")]
        BerufsvorbereitungEQ,
        // Codes of the later eM@w list (since 17.07.2023) that Priletra.life's database upgrade adds; the schemas here have no text or number for them.
        Ausreise,
        Beendet0,
        Beendet,
        Rbaus,
        Entwziels,
        Re_Darl,
        Re_Rig,
    }

    public enum VerbleibTypUserFriendly
    {
        [Display( Name="Arbeitslosigkeit", ShortName = "02" )]
        Arbeitslosigkeit,

        [Display( Name="Arbeit - versicherungspflichtig - befristet", ShortName = "04" )]
        Arbeitversicherungspflichtigbefristet,

        [Display( Name="Arbeit - versicherungspflichtig - unbefristet", ShortName = "05" )]
        Arbeitversicherungspflichtigunbefristet,

        [Display( Name="Arbeit - MiniJob", ShortName = "38" )]
        [ValidityPeriodAttribute( "17.07.2023" , null , ErrorMessage="Gültig ab dem 17.07.2023." )]
        ArbeitMiniJob,

        [Display( Name="Arbeit - MiniJob (-400 Euro)", ShortName = "01" )]
        [ValidityPeriodAttribute( null , "16.08.2015" , ErrorMessage="Gültig bis zum 16.08.2015; Ersatz: MiniJob (-450 Euro)" )]
        ArbeitMiniJob400Euro,

        [Display( Name="Arbeit - MiniJob (-450 Euro)", ShortName = "35" )]
        [ValidityPeriodAttribute( "17.08.2015" , "14.07.2023" , ErrorMessage="Gültig: 17.08.2015 - 16.07.2023; Ersatz: Minijob" )]
        ArbeitMiniJob450Euro,

        [Display( Name="Selbständigkeit", ShortName = "28" )]
        Selbstaendigkeit,

        [Display( Name="Ausbildung - betriebliche Ausbildung nach § 4 BBiG, § 25 HWO, SeeArbG, AltPflG und 2. Teil des PflBG gefördert", ShortName = "39" )]
        [ValidityPeriodAttribute( "17.07.2023" , null , ErrorMessage="gültig ab dem 17.07.2023" )]
        AusbildungbetrieblicheAusbildungnach4BBiG25HWOSeeArbGAltPflGund2TeildesPflBGgefoerdert,

        [Display( Name="Ausbildung - betriebliche Ausbildung nach § 4 BBiG, § 25 HWO, SeeArbG, AltPflG und 2. Teil des PflBG ungefördert", ShortName = "40" )]
        [ValidityPeriodAttribute( "17.07.2023" , null , ErrorMessage="gültig ab dem 17.07.2023" )]
        AusbildungbetrieblicheAusbildungnach4BBiG25HWOSeeArbGAltPflGund2TeildesPflBGungefoerdert,

        [Display( Name="Ausbildung - betriebliche Ausbildung nach § 66 BBiG, § 42r HwO - gefördert", ShortName = "41" )]
        [ValidityPeriodAttribute( "17.07.2023" , null , ErrorMessage="gültig ab dem 17.07.2023" )]
        AusbildungbetrieblicheAusbildungnach66BBiG42rHwOgefoerdert,

        [Display( Name="Ausbildung - betriebliche Ausbildung nach § 66 BBiG, § 42r HwO - ungefördert", ShortName = "42" )]
        [ValidityPeriodAttribute( "17.07.2023" , null , ErrorMessage="gültig ab dem 17.07.2023" )]
        AusbildungbetrieblicheAusbildungnach66BBiG42rHwOungefoerdert,
        
        [Display( Name="Ausbildung - außerbetriebliche Ausbildung nach § 4 BBiG, § 25 HWO, SeeArbG", ShortName = "43" )]
        [ValidityPeriodAttribute( "17.07.2023" , null , ErrorMessage="gültig ab dem 17.07.2023" )]
        AusbildungausserbetrieblicheAusbildungnach4BBiG25HWOSeeArbG,

        [Display( Name="Ausbildung - außerbetriebliche Ausbildung nach § 66 BBiG, § 42r HwO - gefördert", ShortName = "44" )]
        [ValidityPeriodAttribute( "17.07.2023" , null , ErrorMessage="gültig ab dem 17.07.2023" )]
        AusbildungausserbetrieblicheAusbildungnach66BBiG42rHwOgefoerdert,

        [Display( Name="Ausbildung - betriebliche Ausbildung nach §4 BBiG, §25 HWO - gefördert", ShortName = "09" )]
        [ValidityPeriodAttribute( null , "14.07.2023" , ErrorMessage="gültig bis zum 14.07.2023" )]
        AusbildungbetrieblicheAusbildungnach4BBiG25HWOgefoerdert,

        [Display( Name="Ausbildung - betriebliche Ausbildung nach §4 BBiG, §25 HWO - ungefördert", ShortName = "10" )]
        [ValidityPeriodAttribute( null , "14.07.2023" , ErrorMessage="gültig bis zum 14.07.2023" )]
        AusbildungbetrieblicheAusbildungnach4BBiG25HWOungefoerdert,

        [Display( Name="Ausbildung - betriebliche Ausbildung nach §66 BBiG, §42m HWO - gefördert", ShortName = "11" )]
        [ValidityPeriodAttribute( null , "14.07.2023" , ErrorMessage="gültig bis zum 14.07.2023" )]
        AusbildungbetrieblicheAusbildungnach66BBiG42mHWOgefoerdert,

        [Display( Name="Ausbildung - betriebliche Ausbildung nach §66 BBiG, §42m HWO - ungefördert", ShortName = "12" )]
        [ValidityPeriodAttribute( null , "14.07.2023" , ErrorMessage="gültig bis zum 14.07.2023" )]
        AusbildungbetrieblicheAusbildungnach66BBiG42mHWOungefoerdert,

        [Display( Name="Ausbildung - außerbetriebliche Ausbildung nach §4 BBiG, §25 HWO", ShortName = "07" )]
        [ValidityPeriodAttribute( null , "14.07.2023" , ErrorMessage="gültig bis zum 14.07.2023" )]
        AusbildungausserbetrieblicheAusbildungnach4BBiG25HWO,

        [Display( Name="Ausbildung - außerbetriebliche Ausbildung nach §66 BBiG, §42m HWO", ShortName = "08" )]
        [ValidityPeriodAttribute( null , "14.07.2023" , ErrorMessage="gültig bis zum 14.07.2023" )]
        AusbildungausserbetrieblicheAusbildungnach66BBiG42mHWO,



        [Display( Name="Berufsbildende Schule mit dem Ziel Schulabschluss - Hauptschulabschluss", ShortName = "18" )]
        BerufsbildendeSchulemitdemZielSchulabschlussHauptschulabschluss,

        [Display( Name="Berufsbildende Schule mit dem Ziel Schulabschluss - Fachoberschulreife", ShortName = "17" )]
        BerufsbildendeSchulemitdemZielSchulabschlussFachoberschulreife,

        [Display( Name="Berufsbildende Schule mit dem Ziel Schulabschluss - Fachhochschulreife", ShortName = "16" )]
        BerufsbildendeSchulemitdemZielSchulabschlussFachhochschulreife,

        [Display( Name="Berufsbildende Schule mit dem Ziel Schulabschluss - Abitur", ShortName = "15" )]
        BerufsbildendeSchulemitdemZielSchulabschlussAbitur,

        [Display( Name="Berufsbildende Schule mit dem Ziel Berufsabschluss", ShortName = "14" )]
        [ValidityPeriodAttribute( null , "16.08.2015" , ErrorMessage="gültig bis zum 16.08.2015" )]
        BerufsbildendeSchulemitdemZielBerufsabschluss,

        [Display( Name="Schulische Berufsausbildung", ShortName = "36" )]
        SchulischeBerufsausbildung,

        [Display( Name="Berufsvorbereitung - schulisch", ShortName = "21" )]
        Berufsvorbereitungschulisch,

        [Display( Name="Berufsvorbereitung - nach BBiG", ShortName = "20" )]
        BerufsvorbereitungnachBBiG,

        [Display( Name="Berufsvorbereitung - EQJ", ShortName = "19" )]
        [ValidityPeriodAttribute( null , "16.08.2015" , ErrorMessage="gültig bis zum 16.08.2015" )]
        BerufsvorbereitungEQJ,

        [Display( Name="erneute Teilnahme/ Wechsel in andere Maßnahme - Maßnahmen nach SGB III", ShortName = "22" )]
        erneuteTeilnahmeWechselinandereMassnahmeMassnahmennachSGBIII,

        [Display( Name="erneute Teilnahme/ Wechsel in andere Maßnahme - sonstige andere Maßnahmen", ShortName = "23" )]
        erneuteTeilnahmeWechselinandereMassnahmesonstigeandereMassnahmen,

        [Display( Name="Werkstatt für behinderte Menschen", ShortName = "31" )]
        [ValidityPeriodAttribute( null , "16.07.2023" , ErrorMessage="gültig bis zum 16.07.2023; verwenden Sie \"Werkstatt für behinderte Menschen/andere Leistungsanbieter\"" )]
        WerkstattfuerbehinderteMenschen,

        [Display( Name="Werkstatt für behinderte Menschen / andere Leistungsanbieter", ShortName = "31" )]
        [ValidityPeriodAttribute( "17.07.2023" , null , ErrorMessage="gültig ab dem 17.07.2023" )]
        WerkstattfuerbehinderteMenschenandereLeistungsanbieter,

        [Display( Name="Mutterschutz/ Elternzeit", ShortName = "27" )]
        MutterschutzElternzeit,

        [Display( Name="Arbeitsunfähigkeit", ShortName = "03" )]
        Arbeitsunfaehigkeit,

        [Display( Name="Erwerbsunfähigkeit", ShortName = "24" )]
        Erwerbsunfaehigkeit,

        [Display( Name="Grundwehrdienst/ Wehrersatzdienst", ShortName = "26" )]
        [ValidityPeriodAttribute( null , "16.08.2015" , ErrorMessage="gültig bis zum 16.08.2015" )]
        GrundwehrdienstWehrersatzdienst,

        [Display( Name="Studium", ShortName = "29" )]
        Studium,

        [Display( Name="FSJ/FÖJ/FSTJ", ShortName = "25" )]
        FSJFOEJFSTJ,

        [Display( Name="Au Pair", ShortName = "06" )]
        AuPair,

        [Display( Name="Ausland", ShortName = "13" )]
        [ValidityPeriodAttribute( null , "16.08.2015" , ErrorMessage="gültig bis zum 16.08.2015" )]
        Ausland,

        [Display( Name="unbekannter Verbleib", ShortName = "30" )]
        unbekannterVerbleib,

        [Display( Name="allgemeinbildende Schule", Description="nur für BerEB und MAT07", ShortName = "32" )]
        allgemeinbildendeSchule,

        [Display( Name="Bundesfreiwilligendienst", ShortName = "33" )]
        Bundesfreiwilligendienst,

        [Display( Name="Wechsel der Maßnahme aufgrund Vertragsende", ShortName = "34" )]
        WechselderMassnahmeaufgrundVertragsende,

        [Display( Name="Berufsvorbereitung EQ", ShortName = "37" )]
        BerufsvorbereitungEQ,
        // Codes of the later eM@w list (since 17.07.2023) that Priletra.life's database upgrade adds; the schemas here have no text or number for them.
        Ausreise,
        Beendet0,
        Beendet,
        Rbaus,
        Entwziels,
        Re_Darl,
        Re_Rig,
    }
}
