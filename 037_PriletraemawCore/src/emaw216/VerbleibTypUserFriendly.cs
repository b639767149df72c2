/*
 * Lists the categories of where a participant went after a measure, for display and selection
 * rather than XML. Each member carries a German label in Display.Name and a two-digit code in
 * Display.ShortName. Some members also carry a ValidityPeriod from
 * Raldero.Infrastructure.Attributes, with a start and end date string (one side null) and a German
 * message. Members without ValidityPeriod have no date bounds attached here.
 */
using System.ComponentModel.DataAnnotations;
using Raldero.Infrastructure.Attributes;

namespace Priletra.emaw.Core.emaw216;

public enum VerbleibTypUserFriendly
{
    /// <summary>
    /// No member has an explicit numeric value, so the underlying integers follow declaration
    /// order: Arbeitslosigkeit is 0 and Arbeitversicherungspflichtigbefristet is 1, regardless of
    /// ShortName "02" and "04". Inserting or reordering members shifts every later integer, so
    /// anything stored as the integer would change meaning.
    /// </summary>
    [Display(Name = "Arbeitslosigkeit", ShortName = "02")]
    Arbeitslosigkeit,

    /// <summary>
    /// Codes 04 and 05 differ only in fixed-term versus open-ended insurable work, and neither has
    /// a ValidityPeriod.
    /// </summary>
    [Display(Name = "Arbeit - versicherungspflichtig - befristet", ShortName = "04")]
    Arbeitversicherungspflichtigbefristet,

    [Display(Name = "Arbeit - versicherungspflichtig - unbefristet", ShortName = "05")]
    Arbeitversicherungspflichtigunbefristet,

    /// <summary>
    /// Code 38 has a start date and a null end, so it has no upper bound.
    /// </summary>
    [Display(Name = "Arbeit - MiniJob", ShortName = "38")]
    [ValidityPeriod("17.07.2023", null, ErrorMessage = "Gültig ab dem 17.07.2023.")]
    ArbeitMiniJob,

    /// <summary>
    /// The end date 16.08.2015 is the day before the start of code 35 below, and the message names
    /// that member as the replacement.
    /// </summary>
    [Display(Name = "Arbeit - MiniJob (-400 Euro)", ShortName = "01")]
    [ValidityPeriod(null, "16.08.2015", ErrorMessage = "Gültig bis zum 16.08.2015; Ersatz: MiniJob (-450 Euro)")]
    ArbeitMiniJob400Euro,

    /// <summary>
    /// Both bounds are set here, unlike the neighbouring MiniJob entries, which leave one side
    /// null.
    /// </summary>
    [Display(Name = "Arbeit - MiniJob (-450 Euro)", ShortName = "35")]
    [ValidityPeriod("17.08.2015", "14.07.2023", ErrorMessage = "Gültig: 17.08.2015 - 16.07.2023; Ersatz: Minijob")]
    ArbeitMiniJob450Euro,

    [Display(Name = "Selbständigkeit", ShortName = "28")]
    Selbstaendigkeit,

    /// <summary>
    /// Codes 39 to 44 all open on 17.07.2023 with no end. The vocational-training codes 07 to 12
    /// further down all close on 14.07.2023.
    /// </summary>
    [Display(
        Name = "Ausbildung - betriebliche Ausbildung nach § 4 BBiG, § 25 HWO, SeeArbG, AltPflG und 2. Teil des PflBG gefördert",
        ShortName = "39")]
    [ValidityPeriod("17.07.2023", null, ErrorMessage = "gültig ab dem 17.07.2023")]
    AusbildungbetrieblicheAusbildungnach4BBiG25HWOSeeArbGAltPflGund2TeildesPflBGgefoerdert,

    [Display(
        Name = "Ausbildung - betriebliche Ausbildung nach § 4 BBiG, § 25 HWO, SeeArbG, AltPflG und 2. Teil des PflBG ungefördert",
        ShortName = "40")]
    [ValidityPeriod("17.07.2023", null, ErrorMessage = "gültig ab dem 17.07.2023")]
    AusbildungbetrieblicheAusbildungnach4BBiG25HWOSeeArbGAltPflGund2TeildesPflBGungefoerdert,

    /// <summary>
    /// This entry and the next differ only in gefördert versus ungefördert, which gives codes 41
    /// and 42.
    /// </summary>
    [Display(Name = "Ausbildung - betriebliche Ausbildung nach § 66 BBiG, § 42r HwO - gefördert",
        ShortName = "41")]
    [ValidityPeriod("17.07.2023", null, ErrorMessage = "gültig ab dem 17.07.2023")]
    AusbildungbetrieblicheAusbildungnach66BBiG42rHwOgefoerdert,

    [Display(Name = "Ausbildung - betriebliche Ausbildung nach § 66 BBiG, § 42r HwO - ungefördert",
        ShortName = "42")]
    [ValidityPeriod("17.07.2023", null, ErrorMessage = "gültig ab dem 17.07.2023")]
    AusbildungbetrieblicheAusbildungnach66BBiG42rHwOungefoerdert,

    /// <summary>
    /// Code 43 has no gefördert or ungefördert variant, unlike 39/40 and 41/42.
    /// </summary>
    [Display(Name = "Ausbildung - außerbetriebliche Ausbildung nach § 4 BBiG, § 25 HWO, SeeArbG",
        ShortName = "43")]
    [ValidityPeriod("17.07.2023", null, ErrorMessage = "gültig ab dem 17.07.2023")]
    AusbildungausserbetrieblicheAusbildungnach4BBiG25HWOSeeArbG,

    [Display(Name = "Ausbildung - außerbetriebliche Ausbildung nach § 66 BBiG, § 42r HwO - gefördert",
        ShortName = "44")]
    [ValidityPeriod("17.07.2023", null, ErrorMessage = "gültig ab dem 17.07.2023")]
    AusbildungausserbetrieblicheAusbildungnach66BBiG42rHwOgefoerdert,

    /// <summary>
    /// Codes 09 to 12 and 07/08 carry an end date of 14.07.2023 and no start.
    /// </summary>
    [Display(Name = "Ausbildung - betriebliche Ausbildung nach §4 BBiG, §25 HWO - gefördert",
        ShortName = "09")]
    [ValidityPeriod(null, "14.07.2023", ErrorMessage = "gültig bis zum 14.07.2023")]
    AusbildungbetrieblicheAusbildungnach4BBiG25HWOgefoerdert,

    [Display(Name = "Ausbildung - betriebliche Ausbildung nach §4 BBiG, §25 HWO - ungefördert",
        ShortName = "10")]
    [ValidityPeriod(null, "14.07.2023", ErrorMessage = "gültig bis zum 14.07.2023")]
    AusbildungbetrieblicheAusbildungnach4BBiG25HWOungefoerdert,

    [Display(Name = "Ausbildung - betriebliche Ausbildung nach §66 BBiG, §42m HWO - gefördert",
        ShortName = "11")]
    [ValidityPeriod(null, "14.07.2023", ErrorMessage = "gültig bis zum 14.07.2023")]
    AusbildungbetrieblicheAusbildungnach66BBiG42mHWOgefoerdert,

    [Display(Name = "Ausbildung - betriebliche Ausbildung nach §66 BBiG, §42m HWO - ungefördert",
        ShortName = "12")]
    [ValidityPeriod(null, "14.07.2023", ErrorMessage = "gültig bis zum 14.07.2023")]
    AusbildungbetrieblicheAusbildungnach66BBiG42mHWOungefoerdert,

    /// <summary>
    /// This entry and the next, codes 07 and 08, are declared after 09 to 12, so ShortName order
    /// and declaration order differ.
    /// </summary>
    [Display(Name = "Ausbildung - außerbetriebliche Ausbildung nach §4 BBiG, §25 HWO", ShortName = "07")]
    [ValidityPeriod(null, "14.07.2023", ErrorMessage = "gültig bis zum 14.07.2023")]
    AusbildungausserbetrieblicheAusbildungnach4BBiG25HWO,

    [Display(Name = "Ausbildung - außerbetriebliche Ausbildung nach §66 BBiG, §42m HWO", ShortName = "08")]
    [ValidityPeriod(null, "14.07.2023", ErrorMessage = "gültig bis zum 14.07.2023")]
    AusbildungausserbetrieblicheAusbildungnach66BBiG42mHWO,
    
    /// <summary>
    /// Codes run 18, 17, 16, 15 in declaration order. Mapping between a code and a member therefore
    /// has to read ShortName and cannot rely on member position.
    /// </summary>
    [Display(Name = "Berufsbildende Schule mit dem Ziel Schulabschluss - Hauptschulabschluss",
        ShortName = "18")]
    BerufsbildendeSchulemitdemZielSchulabschlussHauptschulabschluss,

    [Display(Name = "Berufsbildende Schule mit dem Ziel Schulabschluss - Fachoberschulreife",
        ShortName = "17")]
    BerufsbildendeSchulemitdemZielSchulabschlussFachoberschulreife,

    [Display(Name = "Berufsbildende Schule mit dem Ziel Schulabschluss - Fachhochschulreife",
        ShortName = "16")]
    BerufsbildendeSchulemitdemZielSchulabschlussFachhochschulreife,

    [Display(Name = "Berufsbildende Schule mit dem Ziel Schulabschluss - Abitur", ShortName = "15")]
    BerufsbildendeSchulemitdemZielSchulabschlussAbitur,

    /// <summary>
    /// Codes 14, 19, 26 and 13 share the same end date of 16.08.2015 with no start.
    /// </summary>
    [Display(Name = "Berufsbildende Schule mit dem Ziel Berufsabschluss", ShortName = "14")]
    [ValidityPeriod(null, "16.08.2015", ErrorMessage = "gültig bis zum 16.08.2015")]
    BerufsbildendeSchulemitdemZielBerufsabschluss,

    /// <summary>
    /// Code 36 is declared between codes 14 and 21.
    /// </summary>
    [Display(Name = "Schulische Berufsausbildung", ShortName = "36")]
    SchulischeBerufsausbildung,

    [Display(Name = "Berufsvorbereitung - schulisch", ShortName = "21")]
    Berufsvorbereitungschulisch,

    [Display(Name = "Berufsvorbereitung - nach BBiG", ShortName = "20")]
    BerufsvorbereitungnachBBiG,

    [Display(Name = "Berufsvorbereitung - EQJ", ShortName = "19")]
    [ValidityPeriod(null, "16.08.2015", ErrorMessage = "gültig bis zum 16.08.2015")]
    BerufsvorbereitungEQJ,

    /// <summary>
    /// Code 22; the following entry carries 23 and WechselderMassnahmeaufgrundVertragsende 34.
    /// </summary>
    [Display(Name = "erneute Teilnahme/ Wechsel in andere Maßnahme - Maßnahmen nach SGB III", ShortName = "22")]
    erneuteTeilnahmeWechselinandereMassnahmeMassnahmennachSGBIII,

    [Display(Name = "erneute Teilnahme/ Wechsel in andere Maßnahme - sonstige andere Maßnahmen",
        ShortName = "23")]
    erneuteTeilnahmeWechselinandereMassnahmesonstigeandereMassnahmen,
    
    /// <summary>
    /// This member and the next both use ShortName "31". Only their ValidityPeriod tells them
    /// apart: this one ends on 16.07.2023 and the next starts on 17.07.2023, the following day. A
    /// lookup by code alone finds two members.
    /// </summary>
    [Display(Name = "Werkstatt für behinderte Menschen", ShortName = "31")]
    [ValidityPeriod(null, "16.07.2023", ErrorMessage = "gültig bis zum 16.07.2023; verwenden Sie \"Werkstatt für behinderte Menschen/andere Leistungsanbieter\"")]
    WerkstattfuerbehinderteMenschen,
    
    /// <summary>
    /// The message on the previous member points users to this member's label.
    /// </summary>
    [Display(Name = "Werkstatt für behinderte Menschen / andere Leistungsanbieter", ShortName = "31")]
    [ValidityPeriod("17.07.2023", null, ErrorMessage = "gültig ab dem 17.07.2023")]
    WerkstattfuerbehinderteMenschenandereLeistungsanbieter,

    /// <summary>
    /// Codes 27, 03 and 24 have no ValidityPeriod.
    /// </summary>
    [Display(Name = "Mutterschutz/ Elternzeit", ShortName = "27")]
    MutterschutzElternzeit,

    [Display(Name = "Arbeitsunfähigkeit", ShortName = "03")]
    Arbeitsunfaehigkeit,

    [Display(Name = "Erwerbsunfähigkeit", ShortName = "24")]
    Erwerbsunfaehigkeit,

    [Display(Name = "Grundwehrdienst/ Wehrersatzdienst", ShortName = "26")]
    [ValidityPeriod(null, "16.08.2015", ErrorMessage = "gültig bis zum 16.08.2015")]
    GrundwehrdienstWehrersatzdienst,

    [Display(Name = "Studium", ShortName = "29")]
    Studium,

    [Display(Name = "FSJ/FÖJ/FSTJ", ShortName = "25")]
    FSJFOEJFSTJ,

    [Display(Name = "Au Pair", ShortName = "06")]
    AuPair,

    [Display(Name = "Ausland", ShortName = "13")]
    [ValidityPeriod(null, "16.08.2015", ErrorMessage = "gültig bis zum 16.08.2015")]
    Ausland,

    [Display(Name = "unbekannter Verbleib", ShortName = "30")]
    unbekannterVerbleib,

    /// <summary>
    /// This is the only member that sets Display.Description in addition to Name and ShortName.
    /// </summary>
    [Display(Name = "allgemeinbildende Schule", ShortName = "32",
        Description = "nur für BerEB und MAT07")]
    allgemeinbildendeSchule,

    /// <summary>
    /// Code 33 has no date bounds.
    /// </summary>
    [Display(Name = "Bundesfreiwilligendienst", ShortName = "33")]
    Bundesfreiwilligendienst,

    /// <summary>
    /// Code 34, its own; 23 belongs to the "sonstige andere Maßnahmen" entry above.
    /// </summary>
    [Display(Name = "Wechsel der Maßnahme aufgrund Vertragsende", ShortName = "34")]
    WechselderMassnahmeaufgrundVertragsende,
    
    /// <summary>
    /// Code 37 is declared last, so it has the highest underlying integer despite not having the
    /// highest code.
    /// </summary>
    [Display(Name = "Berufsvorbereitung EQ",ShortName = "37")]
    BerufsvorbereitungEQ
}
