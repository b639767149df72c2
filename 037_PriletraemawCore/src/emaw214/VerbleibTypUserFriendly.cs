/*
 * Lists the destination values that users can choose for emaw214. Each value has a Display
 * attribute with a German name and a two-digit code in ShortName. Values that apply only for a
 * time also carry a ValidityPeriod with a start and an end date, where null leaves that side open
 * (the paired messages show this), plus a message. Every member name here also exists in
 * VerbleibTyp, but the order of declaration differs, so the integer values don't line up and any
 * conversion between the two has to go by name. Display names spell umlauts and ß, while
 * VerbleibTyp's XML strings use ae, oe and ss, so a Name is not the serialized value.
 */
using System.ComponentModel.DataAnnotations;
using Raldero.Infrastructure.Attributes;


namespace Priletra.emaw.Core.emaw214
{
    /// <summary>
    /// Dieser Typ entspricht der aktuellen Wertemenge des emaw214-VZ-Verbleibs
    /// Quelle: Anhang 5 der Schnittstellenbeschreibung
    /// </summary>

    public enum VerbleibTypUserFriendly
    {
        /// <summary>
        /// ShortName is a string, so the leading zero stays. Codes don't follow declaration order
        /// (02, 04, 05, 38, 01, 35, …), so sorting by enum value does not sort by code.
        /// </summary>
        [Display(Name = "Arbeitslosigkeit", ShortName = "02")]
        Arbeitslosigkeit,

        [Display(Name = "Arbeit - versicherungspflichtig - befristet", ShortName = "04")]
        Arbeitversicherungspflichtigbefristet,

        [Display(Name = "Arbeit - versicherungspflichtig - unbefristet", ShortName = "05")]
        Arbeitversicherungspflichtigunbefristet,

        /// <summary>
        /// Open-ended from 17.07.2023. With the two entries below it, it completes the MiniJob
        /// sequence: code 01 until 16.08.2015, code 35 from 17.08.2015, and code 38 from
        /// 17.07.2023.
        /// </summary>
        [Display(Name = "Arbeit - MiniJob", ShortName = "38"), ValidityPeriod("17.07.2023", null, ErrorMessage = "Gültig ab dem 17.07.2023.")]
        ArbeitMiniJob,

        /// <summary>
        /// Its end date of 16.08.2015 falls on the day before the 450 Euro entry starts on
        /// 17.08.2015.
        /// </summary>
        [Display(Name = "Arbeit - MiniJob (-400 Euro)", ShortName = "01"), ValidityPeriod(null, "16.08.2015", ErrorMessage = "Gültig bis zum 16.08.2015; Ersatz: MiniJob (-450 Euro)")]
        ArbeitMiniJob400Euro,

        [Display(Name = "Arbeit - MiniJob (-450 Euro)", ShortName = "35"), ValidityPeriod("17.08.2015", "14.07.2023", ErrorMessage = "Gültig: 17.08.2015 - 16.07.2023; Ersatz: Minijob")]
        ArbeitMiniJob450Euro,

        [Display(Name = "Selbständigkeit", ShortName = "28")]
        Selbstaendigkeit,

        /// <summary>
        /// Codes 39 to 44 start on 17.07.2023 and match by wording the older codes that end on
        /// 14.07.2023: 09 becomes 39, 10 becomes 40, 11 (§42m) becomes 41 (§42r), 12 becomes 42, 07
        /// becomes 43 and 08 becomes 44.
        /// </summary>
        [Display(Name = "Ausbildung - betriebliche Ausbildung nach § 4 BBiG, § 25 HWO, SeeArbG, AltPflG und 2. Teil des PflBG gefördert", ShortName = "39"), ValidityPeriod("17.07.2023", null, ErrorMessage = "gültig ab dem 17.07.2023")]
        AusbildungbetrieblicheAusbildungnach4BBiG25HWOSeeArbGAltPflGund2TeildesPflBGgefoerdert,

        [Display(Name = "Ausbildung - betriebliche Ausbildung nach § 4 BBiG, § 25 HWO, SeeArbG, AltPflG und 2. Teil des PflBG ungefördert", ShortName = "40"), ValidityPeriod("17.07.2023", null, ErrorMessage = "gültig ab dem 17.07.2023")]
        AusbildungbetrieblicheAusbildungnach4BBiG25HWOSeeArbGAltPflGund2TeildesPflBGungefoerdert,

        [Display(Name = "Ausbildung - betriebliche Ausbildung nach § 66 BBiG, § 42r HwO - gefördert", ShortName = "41"), ValidityPeriod("17.07.2023", null, ErrorMessage = "gültig ab dem 17.07.2023")]
        AusbildungbetrieblicheAusbildungnach66BBiG42rHwOgefoerdert,

        [Display(Name = "Ausbildung - betriebliche Ausbildung nach § 66 BBiG, § 42r HwO - ungefördert", ShortName = "42"), ValidityPeriod("17.07.2023", null, ErrorMessage = "gültig ab dem 17.07.2023")]
        AusbildungbetrieblicheAusbildungnach66BBiG42rHwOungefoerdert,

        [Display(Name = "Ausbildung - außerbetriebliche Ausbildung nach § 4 BBiG, § 25 HWO, SeeArbG", ShortName = "43"), ValidityPeriod("17.07.2023", null, ErrorMessage = "gültig ab dem 17.07.2023")]
        AusbildungausserbetrieblicheAusbildungnach4BBiG25HWOSeeArbG,

        [Display(Name = "Ausbildung - außerbetriebliche Ausbildung nach § 66 BBiG, § 42r HwO - gefördert", ShortName = "44"), ValidityPeriod("17.07.2023", null, ErrorMessage = "gültig ab dem 17.07.2023")]
        AusbildungausserbetrieblicheAusbildungnach66BBiG42rHwOgefoerdert,

        /// <summary>
        /// This is the older wording of code 39, without SeeArbG, AltPflG and PflBG. Its window
        /// closes before code 39's window opens.
        /// </summary>
        [Display(Name = "Ausbildung - betriebliche Ausbildung nach §4 BBiG, §25 HWO - gefördert", ShortName = "09"), ValidityPeriod(null, "14.07.2023", ErrorMessage = "gültig bis zum 14.07.2023")]
        AusbildungbetrieblicheAusbildungnach4BBiG25HWOgefoerdert,

        [Display(Name = "Ausbildung - betriebliche Ausbildung nach §4 BBiG, §25 HWO - ungefördert", ShortName = "10"), ValidityPeriod(null, "14.07.2023", ErrorMessage = "gültig bis zum 14.07.2023")]
        AusbildungbetrieblicheAusbildungnach4BBiG25HWOungefoerdert,

        [Display(Name = "Ausbildung - betriebliche Ausbildung nach §66 BBiG, §42m HWO - gefördert", ShortName = "11"), ValidityPeriod(null, "14.07.2023", ErrorMessage = "gültig bis zum 14.07.2023")]
        AusbildungbetrieblicheAusbildungnach66BBiG42mHWOgefoerdert,

        [Display(Name = "Ausbildung - betriebliche Ausbildung nach §66 BBiG, §42m HWO - ungefördert", ShortName = "12"), ValidityPeriod(null, "14.07.2023", ErrorMessage = "gültig bis zum 14.07.2023")]
        AusbildungbetrieblicheAusbildungnach66BBiG42mHWOungefoerdert,

        /// <summary>
        /// This is the older form of code 43, which adds SeeArbG to the same paragraphs.
        /// </summary>
        [Display(Name = "Ausbildung - außerbetriebliche Ausbildung nach §4 BBiG, §25 HWO", ShortName = "07"), ValidityPeriod(null, "14.07.2023", ErrorMessage = "gültig bis zum 14.07.2023")]
        AusbildungausserbetrieblicheAusbildungnach4BBiG25HWO,

        [Display(Name = "Ausbildung - außerbetriebliche Ausbildung nach §66 BBiG, §42m HWO", ShortName = "08"), ValidityPeriod(null, "14.07.2023", ErrorMessage = "gültig bis zum 14.07.2023")]
        AusbildungausserbetrieblicheAusbildungnach66BBiG42mHWO,

        [Display(Name = "Berufsbildende Schule mit dem Ziel Schulabschluss - Hauptschulabschluss", ShortName = "18")]
        BerufsbildendeSchulemitdemZielSchulabschlussHauptschulabschluss,

        [Display(Name = "Berufsbildende Schule mit dem Ziel Schulabschluss - Fachoberschulreife", ShortName = "17")]
        BerufsbildendeSchulemitdemZielSchulabschlussFachoberschulreife,

        [Display(Name = "Berufsbildende Schule mit dem Ziel Schulabschluss - Fachhochschulreife", ShortName = "16")]
        BerufsbildendeSchulemitdemZielSchulabschlussFachhochschulreife,

        [Display(Name = "Berufsbildende Schule mit dem Ziel Schulabschluss - Abitur", ShortName = "15")]
        BerufsbildendeSchulemitdemZielSchulabschlussAbitur,

        /// <summary>
        /// This is one of five entries that end on 16.08.2015. Unlike the MiniJob (-400 Euro)
        /// message, the messages of codes 14, 19, 26 and 13 name no replacement.
        /// </summary>
        [Display(Name = "Berufsbildende Schule mit dem Ziel Berufsabschluss", ShortName = "14"), ValidityPeriod(null, "16.08.2015", ErrorMessage = "gültig bis zum 16.08.2015")]
        BerufsbildendeSchulemitdemZielBerufsabschluss,

        [Display(Name = "Schulische Berufsausbildung", ShortName = "36")]
        SchulischeBerufsausbildung,

        [Display(Name = "Berufsvorbereitung - schulisch", ShortName = "21")]
        Berufsvorbereitungschulisch,

        [Display(Name = "Berufsvorbereitung - nach BBiG", ShortName = "20")]
        BerufsvorbereitungnachBBiG,

        /// <summary>
        /// EQJ ends on 16.08.2015. BerufsvorbereitungEQ (code 37) at the end of the enum has no
        /// ValidityPeriod at all.
        /// </summary>
        [Display(Name = "Berufsvorbereitung - EQJ", ShortName = "19"), ValidityPeriod(null, "16.08.2015", ErrorMessage = "gültig bis zum 16.08.2015")]
        BerufsvorbereitungEQJ,

        [Display(Name = "erneute Teilnahme/ Wechsel in andere Maßnahme - Maßnahmen nach SGB III", ShortName = "22")]
        erneuteTeilnahmeWechselinandereMassnahmeMassnahmennachSGBIII,

        [Display(Name = "erneute Teilnahme/ Wechsel in andere Maßnahme - sonstige andere Maßnahmen", ShortName = "23")]
        erneuteTeilnahmeWechselinandereMassnahmesonstigeandereMassnahmen,

        /// <summary>
        /// This entry shares ShortName 31 with the next one, so the code alone cannot tell them
        /// apart. Only the windows separate them: this one ends on 16.07.2023 and the next starts
        /// on 17.07.2023. A lookup by code therefore also needs a reference date.
        /// </summary>
        [Display(Name = "Werkstatt für behinderte Menschen", ShortName = "31"), ValidityPeriod(null, "16.07.2023", ErrorMessage = "gültig bis zum 16.07.2023; verwenden Sie \"Werkstatt für behinderte Menschen/andere Leistungsanbieter\"")]
        WerkstattfuerbehinderteMenschen,

        /// <summary>
        /// The Display name puts spaces around the slash, while VerbleibTyp's XML string for the
        /// same member has none.
        /// </summary>
        [Display(Name = "Werkstatt für behinderte Menschen / andere Leistungsanbieter", ShortName = "31"), ValidityPeriod("17.07.2023", null, ErrorMessage = "gültig ab dem 17.07.2023")]
        WerkstattfuerbehinderteMenschenandereLeistungsanbieter,

        [Display(Name = "Mutterschutz/ Elternzeit", ShortName = "27")]
        MutterschutzElternzeit,

        [Display(Name = "Arbeitsunfähigkeit", ShortName = "03")]
        Arbeitsunfaehigkeit,

        [Display(Name = "Erwerbsunfähigkeit", ShortName = "24")]
        Erwerbsunfaehigkeit,

        [Display(Name = "Grundwehrdienst/ Wehrersatzdienst", ShortName = "26"), ValidityPeriod(null, "16.08.2015", ErrorMessage = "gültig bis zum 16.08.2015")]
        GrundwehrdienstWehrersatzdienst,

        [Display(Name = "Studium", ShortName = "29")]
        Studium,

        [Display(Name = "FSJ/FÖJ/FSTJ", ShortName = "25")]
        FSJFOEJFSTJ,

        [Display(Name = "Au Pair", ShortName = "06")]
        AuPair,

        [Display(Name = "Ausland", ShortName = "13"), ValidityPeriod(null, "16.08.2015", ErrorMessage = "gültig bis zum 16.08.2015")]
        Ausland,

        [Display(Name = "unbekannter Verbleib", ShortName = "30")]
        unbekannterVerbleib,

        /// <summary>
        /// Description holds a restriction to BerEB and MAT07. No attribute on this member enforces
        /// it.
        /// </summary>
        [Display(Name = "allgemeinbildende Schule", ShortName = "32", Description = "nur für BerEB und MAT07")]
        allgemeinbildendeSchule,

        [Display(Name = "Bundesfreiwilligendienst", ShortName = "33")]
        Bundesfreiwilligendienst,
        
        /// <summary>
        /// Code 34, its own; code 23 belongs to the "sonstige andere Maßnahmen" entry above.
        /// </summary>
        [Display(Name = "Wechsel der Maßnahme aufgrund Vertragsende", ShortName = "34")]
        WechselderMassnahmeaufgrundVertragsende,

        [Display(Name = "Berufsvorbereitung EQ", ShortName = "37")]
        BerufsvorbereitungEQ

    }
}
