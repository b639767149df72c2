namespace Priletra.emaw.Core.emaw212 {
    using System.Xml.Serialization;
    using System.ComponentModel.DataAnnotations;
    using Raldero.Infrastructure.Attributes;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum VerbleibTyp {
        
        Arbeitslosigkeit,
        
        [System.Xml.Serialization.XmlEnumAttribute("Arbeit - versicherungspflichtig - befristet")]
        Arbeitversicherungspflichtigbefristet,
        
        [System.Xml.Serialization.XmlEnumAttribute("Arbeit - versicherungspflichtig - unbefristet")]
        Arbeitversicherungspflichtigunbefristet,
        
        [System.Xml.Serialization.XmlEnumAttribute("Arbeit - MiniJob (-400 Euro)")]
        ArbeitMiniJob400Euro,
        
        [System.Xml.Serialization.XmlEnumAttribute("Arbeit - MiniJob (-450 Euro)")]
        ArbeitMiniJob450Euro,
        
        Selbstaendigkeit,
        
        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - betriebliche Ausbildung nach §4 BBiG, §25 HWO - gefoerdert")]
        AusbildungbetrieblicheAusbildungnach4BBiG25HWOgefoerdert,
        
        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - betriebliche Ausbildung nach §4 BBiG, §25 HWO - ungefoerdert")]
        AusbildungbetrieblicheAusbildungnach4BBiG25HWOungefoerdert,
        
        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - betriebliche Ausbildung nach §66 BBiG, §42m HWO - gefoerdert")]
        AusbildungbetrieblicheAusbildungnach66BBiG42mHWOgefoerdert,
        
        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - betriebliche Ausbildung nach §66 BBiG, §42m HWO - ungefoerdert")]
        AusbildungbetrieblicheAusbildungnach66BBiG42mHWOungefoerdert,
        
        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - ausserbetriebliche Ausbildung nach §4 BBiG, §25 HWO")]
        AusbildungausserbetrieblicheAusbildungnach4BBiG25HWO,
        
        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - ausserbetriebliche Ausbildung nach §66 BBiG, §42m HWO")]
        AusbildungausserbetrieblicheAusbildungnach66BBiG42mHWO,
        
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

    public enum VerbleibTypUserFriendly {
        [Display(Name = "Arbeitslosigkeit")]
        Arbeitslosigkeit,

        [Display(Name = "Arbeit - versicherungspflichtig - befristet")]
        Arbeitversicherungspflichtigbefristet,

        [Display(Name = "Arbeit - versicherungspflichtig - unbefristet")]
        Arbeitversicherungspflichtigunbefristet,

        [ValidityPeriod(null, "16.08.2015"), Display(Name = "Arbeit - MiniJob (-400 Euro)")]
        ArbeitMiniJob400Euro,

        [ValidityPeriod("17.08.2015", null), Display(Name = "Arbeit - MiniJob (-450 Euro)")]
        ArbeitMiniJob450Euro,

        [Display(Name = "Selbständigkeit")]
        Selbstaendigkeit,

        [Display(Name = "Ausbildung - betriebliche Ausbildung nach §4 BBiG, §25 HWO - gefördert")]
        AusbildungbetrieblicheAusbildungnach4BBiG25HWOgefoerdert,

        [Display(Name = "Ausbildung - betriebliche Ausbildung nach §4 BBiG, §25 HWO - ungefördert")]
        AusbildungbetrieblicheAusbildungnach4BBiG25HWOungefoerdert,

        [Display(Name = "Ausbildung - betriebliche Ausbildung nach §66 BBiG, §42m HWO - gefördert")]
        AusbildungbetrieblicheAusbildungnach66BBiG42mHWOgefoerdert,

        [Display(Name = "Ausbildung - betriebliche Ausbildung nach §66 BBiG, §42m HWO - ungefördert")]
        AusbildungbetrieblicheAusbildungnach66BBiG42mHWOungefoerdert,

        [Display(Name = "Ausbildung - außerbetriebliche Ausbildung nach §4 BBiG, §25 HWO")]
        AusbildungausserbetrieblicheAusbildungnach4BBiG25HWO,

        [Display(Name = "Ausbildung - außerbetriebliche Ausbildung nach §66 BBiG, §42m HWO")]
        AusbildungausserbetrieblicheAusbildungnach66BBiG42mHWO,

        [Display(Name = "Berufsbildende Schule mit dem Ziel Schulabschluss - Hauptschulabschluss")]
        BerufsbildendeSchulemitdemZielSchulabschlussHauptschulabschluss,

        [Display(Name = "Berufsbildende Schule mit dem Ziel Schulabschluss - Fachoberschulreife")]
        BerufsbildendeSchulemitdemZielSchulabschlussFachoberschulreife,

        [Display(Name = "Berufsbildende Schule mit dem Ziel Schulabschluss - Fachhochschulreife")]
        BerufsbildendeSchulemitdemZielSchulabschlussFachhochschulreife,

        [Display(Name = "Berufsbildende Schule mit dem Ziel Schulabschluss - Abitur")]
        BerufsbildendeSchulemitdemZielSchulabschlussAbitur,

        [ValidityPeriod(null, "16.08.2015"), Display(Name = "Berufsbildende Schule mit dem Ziel Berufsabschluss")]
        BerufsbildendeSchulemitdemZielBerufsabschluss,

        [Display(Name = "Schulische Berufsausbildung")]
        SchulischeBerufsausbildung,

        [Display(Name = "Berufsvorbereitung - schulisch")]
        Berufsvorbereitungschulisch,

        [Display(Name = "Berufsvorbereitung - nach BBiG")]
        BerufsvorbereitungnachBBiG,

        [ValidityPeriod(null, "16.08.2015"), Display(Name = "Berufsvorbereitung - EQJ")]
        BerufsvorbereitungEQJ,

        [Display(Name = "erneute Teilnahme/ Wechsel in andere Maßnahme - Maßnahmen nach SGB III")]
        erneuteTeilnahmeWechselinandereMassnahmeMassnahmennachSGBIII,

        [Display(Name = "erneute Teilnahme/ Wechsel in andere Maßnahme - sonstige andere Maßnahmen")]
        erneuteTeilnahmeWechselinandereMassnahmesonstigeandereMassnahmen,

        [Display(Name = "Werkstatt für behinderte Menschen")]
        WerkstattfuerbehinderteMenschen,

        [Display(Name = "Mutterschutz/ Elternzeit")]
        MutterschutzElternzeit,

        [Display(Name = "Arbeitsunfähigkeit")]
        Arbeitsunfaehigkeit,

        [Display(Name = "Erwerbsunfähigkeit")]
        Erwerbsunfaehigkeit,

        [ValidityPeriod(null, "16.08.2015"), Display(Name = "Grundwehrdienst/ Wehrersatzdienst")]
        GrundwehrdienstWehrersatzdienst,

        [Display(Name = "Studium")]
        Studium,

        [Display(Name = "FSJ/FÖJ/FSTJ")]
        FSJFOEJFSTJ,

        [Display(Name = "Au Pair")]
        AuPair,

        [ValidityPeriod(null, "16.08.2015"), Display(Name = "Ausland")]
        Ausland,

        [Display(Name = "unbekannter Verbleib")]
        unbekannterVerbleib,

        [Display(Name = "allgemeinbildende Schule", Description = "nur für BerEB und MAT07")]
        allgemeinbildendeSchule,

        [Display(Name = "Bundesfreiwilligendienst")]
        Bundesfreiwilligendienst,

        [Display(Name = "Wechsel der Maßnahme aufgrund Vertragsende")]
        WechselderMassnahmeaufgrundVertragsende,

        [Display(Name = "Berufsvorbereitung EQ")]
        BerufsvorbereitungEQ,
    }
        
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum WochentagFehlzeitenTypTyp {
        
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Item,
        
        [System.Xml.Serialization.XmlEnumAttribute("Fehlzeit - krank - Erstbescheinigung")]
        FehlzeitkrankErstbescheinigung,
        
        [System.Xml.Serialization.XmlEnumAttribute("Fehlzeit - krank - Folgebescheinigung")]
        FehlzeitkrankFolgebescheinigung,
        
        [System.Xml.Serialization.XmlEnumAttribute("Fehlzeit - krank - Kind krank")]
        FehlzeitkrankKindkrank,
        
        [System.Xml.Serialization.XmlEnumAttribute("Fehlzeit - entschuldigtes Fehlen - ohne AU")]
        FehlzeitentschuldigtesFehlenohneAU,
        
        [System.Xml.Serialization.XmlEnumAttribute("Fehlzeit - unentschuldigtes Fehlen - Sachverhaltsaufklaerung den Grundsaetzen des §20 SGB X entsprechend erfolgt")]
        FehlzeitunentschuldigtesFehlenSachverhaltsaufklaerungdenGrundsaetzendes20SGBXentsprechenderfolgt,
        
        [System.Xml.Serialization.XmlEnumAttribute("Fehlzeit - unentschuldigtes Fehlen - Sachverhaltsaufklaerung den Grundsaetzen des §20 SGB X entsprechend nicht erfolgt")]
        FehlzeitunentschuldigtesFehlenSachverhaltsaufklaerungdenGrundsaetzendes20SGBXentsprechendnichterfolgt,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum WochentagTyp {
        
        Mo,
        
        Di,
        
        Mi,
        
        Do,
        
        Fr,
        
        Sa,
        
        So,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum ZusageAbsageTyp {
        
        Zusage,
        
        Absage,
    }
}
