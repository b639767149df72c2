/*
 * Defines the processing status of a funding case and a catalogue of state funding programmes.
 * Each status member carries a DataAnnotations Display name and short name, plus an EnumIcon with
 * an icon key and a brush resource key, so one member supplies its label, abbreviation and icon
 * together. Each programme member carries only a ComponentModel Description with the programme
 * title. Every member has an explicit number, so the number, not the declared position, identifies
 * it. A new member given a number that is already taken becomes an alias of the existing member.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums;

/// <summary>
/// Numbers do not follow the declared order: Warteliste is 4 and Aufgenommen is 2. Enum.GetValues
/// sorts by value, so it yields Erfasst, Bewilligt, Aufgenommen, Abgelehnt, Warteliste,
/// AusstehendeAnmeldeunterlagen. Erfasst is 0, which makes it the value of any unset field of this
/// type.
/// </summary>
public enum FörderungStatusEnum
{
    [Display(Name = "Erfasst", ShortName = "E")]
    [EnumIcon("tool-pencil-small", IconBrushRessourceKey = "QlGrayDark")]
    Erfasst = 0,
    [Display(Name = "Warteliste", ShortName = "W")]
    [EnumIcon("symbol-add-small", IconBrushRessourceKey = "QlYellowDark")]
    Warteliste = 4,
    [Display(Name = "Bewilligt", ShortName = "B")]
    [EnumIcon("symbol-ok-small", IconBrushRessourceKey = "QlYellowDark")]
    Bewilligt = 1,
    [Display(Name = "Abgelehnt", ShortName = "A")]
    [EnumIcon("symbol-cancel-small", IconBrushRessourceKey = "QlRedDark")]
    Abgelehnt = 3,
    /// <summary>
    /// Uses the same icon key, symbol-ok-small, as Bewilligt; when shown as an icon, only the brush
    /// resource key tells the two apart.
    /// </summary>
    [Display(Name = "In Maßnahme aufgenommen", ShortName = "Au")]
    [EnumIcon("symbol-ok-small", IconBrushRessourceKey = "QlGreenDark")]
    Aufgenommen = 2,
    /// <summary>
    /// The short names E, W, B, A, Au and AA are all distinct, so each abbreviation maps back to
    /// exactly one status.
    /// </summary>
    [Display(Name = "Ausstehende Anmeldeunterlagen", ShortName = "AA")]
    [EnumIcon("button-help-small", IconBrushRessourceKey = "QlYellowDark")]
    AusstehendeAnmeldeunterlagen = 5
}

/// <summary>
/// Numbers are explicit and run from 1 to 58 with gaps. Members are grouped by the letter suffix on
/// their names, not sorted by number. No member has 0, so the default value of a field of this type
/// matches no programme.
/// </summary>
public enum FörderartenLand
{
    [Description("Coaching-Programm Personalentwicklung und Weiterbildungsberatung des Landes Baden-Württemberg")]
    CoachingPersonalentwicklungBW = 19,

    [Description("ESF-Plus-Förderprogramm „Fachkurse“ in Baden-Württemberg")]
    EsfPlusFachkurseBW = 20,

    /// <summary>
    /// Unlike the other Bildungszeit entries, its Description names no state, so in lists that show
    /// only the text, the member name or number is what sets it apart.
    /// </summary>
    [Description("Bildungszeit")]
    BildungszeitBW = 53,

    [Description("ESF-Plus-Förderung für Unternehmen in Bayern")]
    EsfPlusUnternehmenBY = 21,

    [Description("Meisterbonus in Bayern")]
    MeisterbonusBY = 22,

    [Description("Bildungszeit in Berlin")]
    BildungszeitBE = 1,

    [Description("Bildungsscheck in Brandenburg")]
    BildungsscheckBB = 6,

    [Description("Bildungsfreistellung / Bildungsurlaub in Brandenburg")]
    BildungsfreistellungBB = 23,

    [Description("Förderung von Hebammen in Brandenburg")]
    HebammenFoerderungBB = 24,

    [Description("Förderung für Unternehmen und rechtsfähige Vereine in Brandenburg")]
    UnternehmenUndVereineBB = 25,

    [Description("Bildungszeit in Bremen")]
    BildungszeitHB = 7,

    [Description("Aufstiegsfortbildungs-Prämie in Bremen")]
    AufstiegsfortbildungsPraemieHB = 26,

    [Description("Bildungsurlaub in Hamburg")]
    BildungsurlaubHH = 8,

    [Description("Meisterprämie in Hamburg")]
    MeisterpraemieHH = 30,

    [Description("Weiterbildungsbonus PLUS in Hamburg")]
    WeiterbildungsbonusPlusHH = 31,

    [Description("Aufstiegsprämie in Hessen")]
    AufstiegspraemieHE = 32,

    [Description("Bildungsfreistellung / Bildungsurlaub in Mecklenburg-Vorpommern")]
    BildungsfreistellungMV = 12,

    [Description("Bildungsfreistellung / Bildungsurlaub: Erstattungsansprüche für Unternehmen in Mecklenburg-Vorpommern")]
    BildungsfreistellungErstattungMV = 33,

    [Description("Bildungsschecks für Unternehmen in Mecklenburg-Vorpommern")]
    BildungsschecksUnternehmenMV = 34,

    [Description("Meister-Extra in Mecklenburg-Vorpommern")]
    MeisterExtraMV = 35,

    [Description("„Unternehmensspezifische Vorhaben“ in Mecklenburg-Vorpommern")]
    UnternehmensspezifischeVorhabenMV = 36,

    [Description("Bildungsurlaub in Niedersachsen")]
    BildungsurlaubNI = 37,

    [Description("Meisterprämie im Handwerk in Niedersachsen")]
    MeisterpraemieHandwerkNI = 38,

    [Description("Weiterbildungsprämie in Niedersachsen")]
    WeiterbildungsprämieNI = 39,

    [Description("Arbeitnehmerweiterbildung / Bildungsurlaub in Nordrhein-Westfalen")]
    ArbeitnehmerweiterbildungNRW = 40,

    [Description("Bildungsfreistellung / Bildungsurlaub in Rheinland-Pfalz")]
    BildungsfreistellungRP = 15,

    [Description("QualiScheck in Rheinland-Pfalz")]
    QualiScheckRP = 16,

    [Description("Förderung der betrieblichen Weiterbildung in Rheinland-Pfalz")]
    BetrieblicheWeiterbildungRP = 41,

    [Description("Erstattung zur Bildungsfreistellung / Bildungsurlaub für Unternehmen in Rheinland-Pfalz")]
    BildungsfreistellungErstattungRP = 42,

    [Description("Aus- und Weiterbildungskredit in Rheinland-Pfalz")]
    AusUndWeiterbildungskreditRP = 43,

    [Description("Aufstiegsbonus im Saarland")]
    AufstiegsbonusSL = 44,

    [Description("Förderung von Weiterbildungen in großen Unternehmen im Saarland")]
    WeiterbildungGrosseUnternehmenSL = 45,

    [Description("Förderprogramm „Kompetenz durch Weiterbildung“ im Saarland")]
    KompetenzDurchWeiterbildungSL = 46,

    [Description("Meisterbonus in Sachsen")]
    MeisterbonusSN = 47,

    [Description("Förderung der individuell berufsbezogenen Weiterbildung in Sachsen")]
    IndividuelleWeiterbildungSN = 54,

    [Description("Förderung der betrieblichen Weiterbildung in Sachsen")]
    BetrieblicheWeiterbildungSN = 55,

    [Description("Bildungsfreistellung")]
    BildungsfreistellungST = 56,

    [Description("Förderung individueller beruflicher Weiterbildung (DIREKT)")]
    DirekteIndividuelleWeiterbildungST = 57,

    [Description("Förderung betrieblicher Weiterbildung")]
    BetrieblicheWeiterbildungST = 58,

    /// <summary>
    /// Its Description is the same text as that of BildungsfreistellungST (56), so mapping a
    /// Description back to a member cannot tell 18 from 56; go by name or number.
    /// </summary>
    [Description("Bildungsfreistellung")]
    BildungsfreistellungSH = 18,

    [Description("Weiterbildungsbonus")]
    WeiterbildungsbonusSH = 49,

    [Description("Förderprogramm „berufliche Anpassungsqualifizierung“ in Thüringen")]
    AnpassungsqualifizierungTH = 50,

    [Description("Förderung für Unternehmen bei Anpassungsqualifizierungen in Thüringen")]
    UnternehmensfoerderungAnpassungTH = 51,

    [Description("Individuelle Weiterbildung von sozialversicherungspflichtig Beschäftigten (Weiterbildungsscheck)")]
    WeiterbildungsscheckTH = 52,
}
