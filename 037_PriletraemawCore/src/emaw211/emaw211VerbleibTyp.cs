namespace Priletra.emaw.Core.emaw211
{
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum VerbleibTyp {
        
        /// <remarks/>
        Arbeitslosigkeit,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Arbeit - versicherungspflichtig - befristet")]
        Arbeitversicherungspflichtigbefristet,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Arbeit - versicherungspflichtig - unbefristet")]
        Arbeitversicherungspflichtigunbefristet,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Arbeit - MiniJob (-400 Euro)")]
        ArbeitMiniJob400Euro,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Arbeit - MiniJob (-450 Euro)")]
        ArbeitMiniJob450Euro,
        
        /// <remarks/>
        Selbstaendigkeit,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - betriebliche Ausbildung nach §4 BBiG, §25 HWO - gefoerdert")]
        AusbildungbetrieblicheAusbildungnach4BBiG25HWOgefoerdert,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - betriebliche Ausbildung nach §4 BBiG, §25 HWO - ungefoerdert")]
        AusbildungbetrieblicheAusbildungnach4BBiG25HWOungefoerdert,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - betriebliche Ausbildung nach §66 BBiG, §42m HWO - gefoerdert")]
        AusbildungbetrieblicheAusbildungnach66BBiG42mHWOgefoerdert,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - betriebliche Ausbildung nach §66 BBiG, §42m HWO - ungefoerdert")]
        AusbildungbetrieblicheAusbildungnach66BBiG42mHWOungefoerdert,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - ausserbetriebliche Ausbildung nach §4 BBiG, §25 HWO")]
        AusbildungausserbetrieblicheAusbildungnach4BBiG25HWO,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - ausserbetriebliche Ausbildung nach §66 BBiG, §42m HWO")]
        AusbildungausserbetrieblicheAusbildungnach66BBiG42mHWO,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Berufsbildende Schule mit dem Ziel Schulabschluss - Hauptschulabschluss")]
        BerufsbildendeSchulemitdemZielSchulabschlussHauptschulabschluss,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Berufsbildende Schule mit dem Ziel Schulabschluss - Fachoberschulreife")]
        BerufsbildendeSchulemitdemZielSchulabschlussFachoberschulreife,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Berufsbildende Schule mit dem Ziel Schulabschluss - Fachhochschulreife")]
        BerufsbildendeSchulemitdemZielSchulabschlussFachhochschulreife,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Berufsbildende Schule mit dem Ziel Schulabschluss - Abitur")]
        BerufsbildendeSchulemitdemZielSchulabschlussAbitur,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Berufsbildende Schule mit dem Ziel Berufsabschluss")]
        BerufsbildendeSchulemitdemZielBerufsabschluss,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Schulische Berufsausbildung")]
        SchulischeBerufsausbildung,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Berufsvorbereitung - schulisch")]
        Berufsvorbereitungschulisch,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Berufsvorbereitung - nach BBiG")]
        BerufsvorbereitungnachBBiG,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Berufsvorbereitung - EQJ")]
        BerufsvorbereitungEQJ,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("erneute Teilnahme/ Wechsel in andere Massnahme - Massnahmen nach SGB III")]
        erneuteTeilnahmeWechselinandereMassnahmeMassnahmennachSGBIII,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("erneute Teilnahme/ Wechsel in andere Massnahme - sonstige andere Massnahmen")]
        erneuteTeilnahmeWechselinandereMassnahmesonstigeandereMassnahmen,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Werkstatt fuer behinderte Menschen")]
        WerkstattfuerbehinderteMenschen,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Mutterschutz/ Elternzeit")]
        MutterschutzElternzeit,
        
        /// <remarks/>
        Arbeitsunfaehigkeit,
        
        /// <remarks/>
        Erwerbsunfaehigkeit,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Grundwehrdienst/ Wehrersatzdienst")]
        GrundwehrdienstWehrersatzdienst,
        
        /// <remarks/>
        Studium,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("FSJ/FOEJ/FSTJ")]
        FSJFOEJFSTJ,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Au Pair")]
        AuPair,
        
        /// <remarks/>
        Ausland,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("unbekannter Verbleib")]
        unbekannterVerbleib,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("allgemeinbildende Schule")]
        allgemeinbildendeSchule,
        
        /// <remarks/>
        Bundesfreiwilligendienst,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Wechsel der Massnahme aufgrund Vertragsende")]
        WechselderMassnahmeaufgrundVertragsende,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Berufsvorbereitung EQ")]
        BerufsvorbereitungEQ,
    }
    
    /// <remarks/>
    public enum VerbleibTypUserFriendly
    {
        
        /// <remarks/>
        [System.ComponentModel.DataAnnotations.Display(Name="Arbeitslosigkeit")]
        Arbeitslosigkeit,

        /// <remarks/>
        [System.ComponentModel.DataAnnotations.Display(Name="Arbeit - versicherungspflichtig - befristet")]
        Arbeitversicherungspflichtigbefristet,

        /// <remarks/>
        [System.ComponentModel.DataAnnotations.Display(Name="Arbeit - versicherungspflichtig - unbefristet")]
        Arbeitversicherungspflichtigunbefristet,

        /// <remarks/>
        [System.ComponentModel.DataAnnotations.Display(Name="Arbeit - MiniJob (-400 Euro)")]
        [Raldero.Infrastructure.Attributes.ValidityPeriodAttribute(null, "16.08.2015")]
        ArbeitMiniJob400Euro,

        /// <remarks/>
        [System.ComponentModel.DataAnnotations.Display(Name="Arbeit - MiniJob (-450 Euro)")]
        [Raldero.Infrastructure.Attributes.ValidityPeriodAttribute("17.08.2015", null)]
        ArbeitMiniJob450Euro,

        /// <remarks/>
        [System.ComponentModel.DataAnnotations.Display(Name="Selbständigkeit")]
        Selbstaendigkeit,

        /// <remarks/>
        [System.ComponentModel.DataAnnotations.Display(Name="Ausbildung - betriebliche Ausbildung nach §4 BBiG, §25 HWO - gefördert")]
        AusbildungbetrieblicheAusbildungnach4BBiG25HWOgefoerdert,

        /// <remarks/>
        [System.ComponentModel.DataAnnotations.Display(Name="Ausbildung - betriebliche Ausbildung nach §4 BBiG, §25 HWO - ungefördert")]
        AusbildungbetrieblicheAusbildungnach4BBiG25HWOungefoerdert,

        /// <remarks/>
        [System.ComponentModel.DataAnnotations.Display(Name="Ausbildung - betriebliche Ausbildung nach §66 BBiG, §42m HWO - gefördert")]
        AusbildungbetrieblicheAusbildungnach66BBiG42mHWOgefoerdert,

        /// <remarks/>
        [System.ComponentModel.DataAnnotations.Display(Name="Ausbildung - betriebliche Ausbildung nach §66 BBiG, §42m HWO - ungefördert")]
        AusbildungbetrieblicheAusbildungnach66BBiG42mHWOungefoerdert,

        /// <remarks/>
        [System.ComponentModel.DataAnnotations.Display(Name="Ausbildung - außerbetriebliche Ausbildung nach §4 BBiG, §25 HWO")]
        AusbildungausserbetrieblicheAusbildungnach4BBiG25HWO,

        /// <remarks/>
        [System.ComponentModel.DataAnnotations.Display(Name="Ausbildung - außerbetriebliche Ausbildung nach §66 BBiG, §42m HWO")]
        AusbildungausserbetrieblicheAusbildungnach66BBiG42mHWO,

        /// <remarks/>
        [System.ComponentModel.DataAnnotations.Display(Name="Berufsbildende Schule mit dem Ziel Schulabschluss - Hauptschulabschluss")]
        BerufsbildendeSchulemitdemZielSchulabschlussHauptschulabschluss,

        /// <remarks/>
        [System.ComponentModel.DataAnnotations.Display(Name="Berufsbildende Schule mit dem Ziel Schulabschluss - Fachoberschulreife")]
        BerufsbildendeSchulemitdemZielSchulabschlussFachoberschulreife,

        /// <remarks/>
        [System.ComponentModel.DataAnnotations.Display(Name="Berufsbildende Schule mit dem Ziel Schulabschluss - Fachhochschulreife")]
        BerufsbildendeSchulemitdemZielSchulabschlussFachhochschulreife,

        /// <remarks/>
        [System.ComponentModel.DataAnnotations.Display(Name="Berufsbildende Schule mit dem Ziel Schulabschluss - Abitur")]
        BerufsbildendeSchulemitdemZielSchulabschlussAbitur,

        /// <remarks/>
        [System.ComponentModel.DataAnnotations.Display(Name="Berufsbildende Schule mit dem Ziel Berufsabschluss")]
        [Raldero.Infrastructure.Attributes.ValidityPeriodAttribute(null, "16.08.2015")]
        BerufsbildendeSchulemitdemZielBerufsabschluss,

        /// <remarks/>
        [System.ComponentModel.DataAnnotations.Display(Name="Schulische Berufsausbildung")]
        SchulischeBerufsausbildung,

        /// <remarks/>
        [System.ComponentModel.DataAnnotations.Display(Name="Berufsvorbereitung - schulisch")]
        Berufsvorbereitungschulisch,

        /// <remarks/>
        [System.ComponentModel.DataAnnotations.Display(Name="Berufsvorbereitung - nach BBiG")]
        BerufsvorbereitungnachBBiG,

        /// <remarks/>
        [System.ComponentModel.DataAnnotations.Display(Name="Berufsvorbereitung - EQJ")]
        [Raldero.Infrastructure.Attributes.ValidityPeriodAttribute(null, "16.08.2015")]
        BerufsvorbereitungEQJ,

        /// <remarks/>
        [System.ComponentModel.DataAnnotations.Display(Name="erneute Teilnahme/ Wechsel in andere Maßnahme - Maßnahmen nach SGB III")]
        erneuteTeilnahmeWechselinandereMassnahmeMassnahmennachSGBIII,

        /// <remarks/>
        [System.ComponentModel.DataAnnotations.Display(Name="erneute Teilnahme/ Wechsel in andere Maßnahme - sonstige andere Maßnahmen")]
        erneuteTeilnahmeWechselinandereMassnahmesonstigeandereMassnahmen,

        /// <remarks/>
        [System.ComponentModel.DataAnnotations.Display(Name="Werkstatt für behinderte Menschen")]
        WerkstattfuerbehinderteMenschen,

        /// <remarks/>
        [System.ComponentModel.DataAnnotations.Display(Name="Mutterschutz/ Elternzeit")]
        MutterschutzElternzeit,

        /// <remarks/>
        [System.ComponentModel.DataAnnotations.Display(Name="Arbeitsunfähigkeit")]
        Arbeitsunfaehigkeit,

        /// <remarks/>
        [System.ComponentModel.DataAnnotations.Display(Name="Erwerbsunfähigkeit")]
        Erwerbsunfaehigkeit,

        /// <remarks/>
        [System.ComponentModel.DataAnnotations.Display(Name="Grundwehrdienst/ Wehrersatzdienst")]
        [Raldero.Infrastructure.Attributes.ValidityPeriodAttribute(null, "16.08.2015")]
        GrundwehrdienstWehrersatzdienst,

        /// <remarks/>
        [System.ComponentModel.DataAnnotations.Display(Name="Studium")]
        Studium,

        /// <remarks/>
        [System.ComponentModel.DataAnnotations.Display(Name="FSJ/FÖJ/FSTJ")]
        FSJFOEJFSTJ,

        /// <remarks/>
        [System.ComponentModel.DataAnnotations.Display(Name="Au Pair")]
        AuPair,

        /// <remarks/>
        [System.ComponentModel.DataAnnotations.Display(Name="Ausland")]
        [Raldero.Infrastructure.Attributes.ValidityPeriodAttribute(null, "16.08.2015")]
        Ausland,

        /// <remarks/>
        [System.ComponentModel.DataAnnotations.Display(Name="unbekannter Verbleib")]
        unbekannterVerbleib,

        /// <remarks/>
        [System.ComponentModel.DataAnnotations.Display(Name="allgemeinbildende Schule", Description="nur für BerEB und MAT07")]
        allgemeinbildendeSchule,

        /// <remarks/>
        [System.ComponentModel.DataAnnotations.Display(Name="Bundesfreiwilligendienst")]
        Bundesfreiwilligendienst,

        /// <remarks/>
        [System.ComponentModel.DataAnnotations.Display(Name="Wechsel der Maßnahme aufgrund Vertragsende")]
        WechselderMassnahmeaufgrundVertragsende,

        /// <remarks/>
        [System.ComponentModel.DataAnnotations.Display(Name="Berufsvorbereitung EQ")]
        BerufsvorbereitungEQ,
    }
}
