/*
 * Gives each value a German display label and a two-digit code through Display attributes, and
 * tags many values with ValidityPeriod attributes whose two date strings, going by the paired
 * error messages, are a start and an end of use, with null leaving that side open. Member names
 * match those of the XML-serialized VerbleibTyp, but the order differs, so converting between the
 * two must go by name and not by integer value. For example, ArbeitMiniJob is 3 here, while 3 in
 * VerbleibTyp is ArbeitMiniJob400Euro.
 */
using System.ComponentModel.DataAnnotations;
using Raldero.Infrastructure.Attributes;

namespace Priletra.emaw.Core.emaw215;

public enum VerbleibTypUserFriendly
{
    /// <summary>
    /// ShortName codes do not follow declaration order (02, 04, 05, 38, 01, ...), so a code lookup
    /// has to read the attribute rather than derive the code from the member's position.
    /// </summary>
    [Display(Name = "Arbeitslosigkeit", ShortName = "02")]
    Arbeitslosigkeit,

    [Display(Name = "Arbeit - versicherungspflichtig - befristet", ShortName = "04")]
    Arbeitversicherungspflichtigbefristet,

    [Display(Name = "Arbeit - versicherungspflichtig - unbefristet", ShortName = "05")]
    Arbeitversicherungspflichtigunbefristet,

    /// <summary>
    /// ArbeitMiniJob, ArbeitMiniJob400Euro and ArbeitMiniJob450Euro cover successive periods. The
    /// messages of the two older values name the value to use once their period has ended.
    /// </summary>
    [Display(Name = "Arbeit - MiniJob", ShortName = "38")]
    [ValidityPeriod("17.07.2023", null, ErrorMessage = "Gültig ab dem 17.07.2023.")]
    ArbeitMiniJob,

    [Display(Name = "Arbeit - MiniJob (-400 Euro)", ShortName = "01")]
    [ValidityPeriod(null, "16.08.2015", ErrorMessage = "Gültig bis zum 16.08.2015; Ersatz: MiniJob (-450 Euro)")]
    ArbeitMiniJob400Euro,

    [Display(Name = "Arbeit - MiniJob (-450 Euro)", ShortName = "35")]
    [ValidityPeriod("17.08.2015", "14.07.2023", ErrorMessage = "Gültig: 17.08.2015 - 16.07.2023; Ersatz: Minijob")]
    ArbeitMiniJob450Euro,

    [Display(Name = "Selbständigkeit", ShortName = "28")]
    Selbstaendigkeit,

    /// <summary>
    /// The Ausbildung values with codes 39 to 44 all open on one shared start date and have no end.
    /// The older Ausbildung values further down, with codes 07 to 12, carry only an end date that
    /// falls before this start.
    /// </summary>
    [Display(Name = "Ausbildung - betriebliche Ausbildung nach § 4 BBiG, § 25 HWO, SeeArbG, AltPflG und 2. Teil des PflBG gefördert", ShortName = "39")]
    [ValidityPeriod("17.07.2023", null, ErrorMessage = "gültig ab dem 17.07.2023")]
    AusbildungbetrieblicheAusbildungnach4BBiG25HWOSeeArbGAltPflGund2TeildesPflBGgefoerdert,

    [Display(Name = "Ausbildung - betriebliche Ausbildung nach § 4 BBiG, § 25 HWO, SeeArbG, AltPflG und 2. Teil des PflBG ungefördert", ShortName = "40")]
    [ValidityPeriod("17.07.2023", null, ErrorMessage = "gültig ab dem 17.07.2023")]
    AusbildungbetrieblicheAusbildungnach4BBiG25HWOSeeArbGAltPflGund2TeildesPflBGungefoerdert,

    [Display(Name = "Ausbildung - betriebliche Ausbildung nach § 66 BBiG, § 42r HwO - gefördert", ShortName = "41")]
    [ValidityPeriod("17.07.2023", null, ErrorMessage = "gültig ab dem 17.07.2023")]
    AusbildungbetrieblicheAusbildungnach66BBiG42rHwOgefoerdert,

    [Display(Name = "Ausbildung - betriebliche Ausbildung nach § 66 BBiG, § 42r HwO - ungefördert", ShortName = "42")]
    [ValidityPeriod("17.07.2023", null, ErrorMessage = "gültig ab dem 17.07.2023")]
    AusbildungbetrieblicheAusbildungnach66BBiG42rHwOungefoerdert,

    [Display(Name = "Ausbildung - außerbetriebliche Ausbildung nach § 4 BBiG, § 25 HWO, SeeArbG", ShortName = "43")]
    [ValidityPeriod("17.07.2023", null, ErrorMessage = "gültig ab dem 17.07.2023")]
    AusbildungausserbetrieblicheAusbildungnach4BBiG25HWOSeeArbG,

    [Display(Name = "Ausbildung - außerbetriebliche Ausbildung nach § 66 BBiG, § 42r HwO - gefördert", ShortName = "44")]
    [ValidityPeriod("17.07.2023", null, ErrorMessage = "gültig ab dem 17.07.2023")]
    AusbildungausserbetrieblicheAusbildungnach66BBiG42rHwOgefoerdert,

    /// <summary>
    /// Each of these six carries only an end date, so its message describes use up to that date and
    /// not after.
    /// </summary>
    [Display(Name = "Ausbildung - betriebliche Ausbildung nach §4 BBiG, §25 HWO - gefördert", ShortName = "09")]
    [ValidityPeriod(null, "14.07.2023", ErrorMessage = "gültig bis zum 14.07.2023")]
    AusbildungbetrieblicheAusbildungnach4BBiG25HWOgefoerdert,

    [Display(Name = "Ausbildung - betriebliche Ausbildung nach §4 BBiG, §25 HWO - ungefördert", ShortName = "10")]
    [ValidityPeriod(null, "14.07.2023", ErrorMessage = "gültig bis zum 14.07.2023")]
    AusbildungbetrieblicheAusbildungnach4BBiG25HWOungefoerdert,

    [Display(Name = "Ausbildung - betriebliche Ausbildung nach §66 BBiG, §42m HWO - gefördert", ShortName = "11")]
    [ValidityPeriod(null, "14.07.2023", ErrorMessage = "gültig bis zum 14.07.2023")]
    AusbildungbetrieblicheAusbildungnach66BBiG42mHWOgefoerdert,

    [Display(Name = "Ausbildung - betriebliche Ausbildung nach §66 BBiG, §42m HWO - ungefördert", ShortName = "12")]
    [ValidityPeriod(null, "14.07.2023", ErrorMessage = "gültig bis zum 14.07.2023")]
    AusbildungbetrieblicheAusbildungnach66BBiG42mHWOungefoerdert,

    [Display(Name = "Ausbildung - außerbetriebliche Ausbildung nach §4 BBiG, §25 HWO", ShortName = "07")]
    [ValidityPeriod(null, "14.07.2023", ErrorMessage = "gültig bis zum 14.07.2023")]
    AusbildungausserbetrieblicheAusbildungnach4BBiG25HWO,

    [Display(Name = "Ausbildung - außerbetriebliche Ausbildung nach §66 BBiG, §42m HWO", ShortName = "08")]
    [ValidityPeriod(null, "14.07.2023", ErrorMessage = "gültig bis zum 14.07.2023")]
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
    /// This value, BerufsvorbereitungEQJ, GrundwehrdienstWehrersatzdienst and Ausland share one end
    /// date and no start. Keeping them as members lets stored values still resolve to a label and a
    /// code.
    /// </summary>
    [Display(Name = "Berufsbildende Schule mit dem Ziel Berufsabschluss", ShortName = "14")]
    [ValidityPeriod(null, "16.08.2015", ErrorMessage = "gültig bis zum 16.08.2015")]
    BerufsbildendeSchulemitdemZielBerufsabschluss,

    [Display(Name = "Schulische Berufsausbildung", ShortName = "36")]
    SchulischeBerufsausbildung,

    [Display(Name = "Berufsvorbereitung - schulisch", ShortName = "21")]
    Berufsvorbereitungschulisch,

    [Display(Name = "Berufsvorbereitung - nach BBiG", ShortName = "20")]
    BerufsvorbereitungnachBBiG,

    [Display(Name = "Berufsvorbereitung - EQJ", ShortName = "19")]
    [ValidityPeriod(null, "16.08.2015", ErrorMessage = "gültig bis zum 16.08.2015")]
    BerufsvorbereitungEQJ,

    [Display(Name = "erneute Teilnahme/ Wechsel in andere Maßnahme - Maßnahmen nach SGB III", ShortName = "22")]
    erneuteTeilnahmeWechselinandereMassnahmeMassnahmennachSGBIII,

    [Display(Name = "erneute Teilnahme/ Wechsel in andere Maßnahme - sonstige andere Maßnahmen", ShortName = "23")]
    erneuteTeilnahmeWechselinandereMassnahmesonstigeandereMassnahmen,

    /// <summary>
    /// Both Werkstatt values use ShortName 31. Their periods meet without overlapping, so a
    /// date-aware lookup finds one of them, while a lookup by code alone finds two. This message
    /// names the successor value.
    /// </summary>
    [Display(Name = "Werkstatt für behinderte Menschen", ShortName = "31")]
    [ValidityPeriod(null, "16.07.2023", ErrorMessage = "gültig bis zum 16.07.2023; verwenden Sie \"Werkstatt für behinderte Menschen/andere Leistungsanbieter\"")]
    WerkstattfuerbehinderteMenschen,

    /// <summary>
    /// This value continues the code 31 from the value above, from the day after that value's
    /// period ends.
    /// </summary>
    [Display(Name = "Werkstatt für behinderte Menschen / andere Leistungsanbieter", ShortName = "31")]
    [ValidityPeriod("17.07.2023", null, ErrorMessage = "gültig ab dem 17.07.2023")]
    WerkstattfuerbehinderteMenschenandereLeistungsanbieter,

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
    /// Description limits use to the two contexts it names; it is the only member here with a
    /// Description.
    /// </summary>
    [Display(Name = "allgemeinbildende Schule", ShortName = "32", Description = "nur für BerEB und MAT07")]
    allgemeinbildendeSchule,

    [Display(Name = "Bundesfreiwilligendienst", ShortName = "33")]
    Bundesfreiwilligendienst,

    /// <summary>
    /// ShortName "34", its own; "23" belongs to
    /// erneuteTeilnahmeWechselinandereMassnahmesonstigeandereMassnahmen.
    /// </summary>
    [Display(Name = "Wechsel der Maßnahme aufgrund Vertragsende", ShortName = "34")]
    WechselderMassnahmeaufgrundVertragsende,

    /// <summary>
    /// Unlike BerufsvorbereitungEQJ above, which has an end date, this value carries no
    /// ValidityPeriod.
    /// </summary>
    [Display(Name = "Berufsvorbereitung EQ", ShortName = "37")]
    BerufsvorbereitungEQ,
}
