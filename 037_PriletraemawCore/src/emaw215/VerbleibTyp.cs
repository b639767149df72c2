namespace Priletra.emaw.Core.emaw215 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum VerbleibTyp {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Arbeitslosigkeit")]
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
        [System.Xml.Serialization.XmlEnumAttribute("Arbeit - MiniJob")]
        ArbeitMiniJob,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Selbstaendigkeit")]
        Selbstaendigkeit,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - betriebliche Ausbildung nach §4 BBiG, §25 HWO - gefoerdert")]
        AusbildungbetrieblicheAusbildungnach4BBiG25HWOgefoerdert,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - betriebliche Ausbildung nach § 4 BBiG, § 25 HWO, SeeArbG, AltPflG un" +
            "d 2. Teil des PflBG gefoerdert")]
        AusbildungbetrieblicheAusbildungnach4BBiG25HWOSeeArbGAltPflGund2TeildesPflBGgefoerdert,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - betriebliche Ausbildung nach §4 BBiG, §25 HWO - ungefoerdert")]
        AusbildungbetrieblicheAusbildungnach4BBiG25HWOungefoerdert,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - betriebliche Ausbildung nach § 4 BBiG, § 25 HWO, SeeArbG, AltPflG un" +
            "d 2. Teil des PflBG ungefoerdert")]
        AusbildungbetrieblicheAusbildungnach4BBiG25HWOSeeArbGAltPflGund2TeildesPflBGungefoerdert,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - betriebliche Ausbildung nach §66 BBiG, §42m HWO - gefoerdert")]
        AusbildungbetrieblicheAusbildungnach66BBiG42mHWOgefoerdert,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - betriebliche Ausbildung nach § 66 BBiG, § 42r HwO - gefoerdert")]
        AusbildungbetrieblicheAusbildungnach66BBiG42rHwOgefoerdert,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - betriebliche Ausbildung nach §66 BBiG, §42m HWO - ungefoerdert")]
        AusbildungbetrieblicheAusbildungnach66BBiG42mHWOungefoerdert,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - betriebliche Ausbildung nach § 66 BBiG, § 42r HwO - ungefoerdert")]
        AusbildungbetrieblicheAusbildungnach66BBiG42rHwOungefoerdert,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - ausserbetriebliche Ausbildung nach §4 BBiG, §25 HWO")]
        AusbildungausserbetrieblicheAusbildungnach4BBiG25HWO,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - ausserbetriebliche Ausbildung nach § 4 BBiG, § 25 HWO, SeeArbG")]
        AusbildungausserbetrieblicheAusbildungnach4BBiG25HWOSeeArbG,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - ausserbetriebliche Ausbildung nach §66 BBiG, §42m HWO")]
        AusbildungausserbetrieblicheAusbildungnach66BBiG42mHWO,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Ausbildung - ausserbetriebliche Ausbildung nach § 66 BBiG, § 42r HwO - gefoerdert")]
        AusbildungausserbetrieblicheAusbildungnach66BBiG42rHwOgefoerdert,
        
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
        [System.Xml.Serialization.XmlEnumAttribute("Werkstatt fuer behinderte Menschen/andere Leistungsanbieter")]
        WerkstattfuerbehinderteMenschenandereLeistungsanbieter,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Mutterschutz/ Elternzeit")]
        MutterschutzElternzeit,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Arbeitsunfaehigkeit")]
        Arbeitsunfaehigkeit,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Erwerbsunfaehigkeit")]
        Erwerbsunfaehigkeit,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Grundwehrdienst/ Wehrersatzdienst")]
        GrundwehrdienstWehrersatzdienst,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Studium")]
        Studium,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("FSJ/FOEJ/FSTJ")]
        FSJFOEJFSTJ,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Au Pair")]
        AuPair,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Ausland")]
        Ausland,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("unbekannter Verbleib")]
        unbekannterVerbleib,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("allgemeinbildende Schule")]
        allgemeinbildendeSchule,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Bundesfreiwilligendienst")]
        Bundesfreiwilligendienst,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Wechsel der Massnahme aufgrund Vertragsende")]
        WechselderMassnahmeaufgrundVertragsende,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Berufsvorbereitung EQ")]
        BerufsvorbereitungEQ,
    }
}
