/*
 * Lists the ways a Leistung is carried out for LBR reporting: stationary (1–3) or ambulant (4–6).
 * Each value equals its DFType item number and the number that prefixes its display description.
 * The schema attribute text leaves that prefix out.
 */
using Ql.XRepo.Extra.extra13.LBR;
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.Content.Doku.Leistungserfassung.LBR.Enums
{
  public enum LeistungsdurchführungType
  {
    /// <summary>
    /// No member is 0, so an unset field of this type holds default 0, which matches no named value
    /// and no DFType item.
    /// </summary>
    [Display(Description = "1 - internatsmäßig (stationär)")]
    [IsInLbrSchemaAttribute(DFType.Item1, "internatsmäßig (stationär)")]
    Internat = 1,

    [Display(Description = "2 - Unterbringung am Ausbildungsort. Verpflegung in Reha-Einrichtung (stationär)")]
    [IsInLbrSchemaAttribute(DFType.Item2, "Unterbringung am Ausbildungsort. Verpflegung in Reha-Einrichtung (stationär)")]
    AusbildungsortReha = 2,

    [Display(Description = "3 - Unterbringung am Ausbildungsort. Selbstverpflegung - Träger (DRV) (stationär)")]
    [IsInLbrSchemaAttribute(DFType.Item3, "Unterbringung am Ausbildungsort. Selbstverpflegung - Träger (DRV) (stationär)")]
    AusbildungsortTräger = 3,

    [Display(Description = "4 - Unterbringung am Wohnort. Verpflegung in der Reha-Einrichtung (ambulant)")]
    [IsInLbrSchemaAttribute(DFType.Item4, "Unterbringung am Wohnort. Verpflegung in der Reha-Einrichtung (ambulant)")]
    WohnortReha = 4,

    [Display(Description = "5 - Unterbringung am Wohnort und Selbstverpflegung. (ambulant)")]
    [IsInLbrSchemaAttribute(DFType.Item5, "Unterbringung am Wohnort und Selbstverpflegung. (ambulant)")]
    WohnortTräger = 5,

    /// <summary>
    /// Ambulant even though the accommodation is at the training location, unlike values 2 and 3,
    /// which are stationary.
    /// </summary>
    [Display(Description = "6 - Unterbringung am Ausbildungsort. Verpflegung Selbstzahler (ambulant)")]
    [IsInLbrSchemaAttribute(DFType.Item6, "Unterbringung am Ausbildungsort. Verpflegung Selbstzahler (ambulant)")]
    AusbildungsortSelbstzahler = 6,
  }
}
