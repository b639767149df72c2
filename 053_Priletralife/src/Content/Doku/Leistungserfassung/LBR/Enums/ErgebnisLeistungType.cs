/*
 * Lists the possible outcomes of a Leistung for LBR reporting. Each member carries a display
 * description and an IsInLbrSchema attribute that ties it to one EWType item with the same text.
 * The schema item therefore comes from the attribute, not from the member's numeric value.
 * KeineAngabe is 0, the enum's default.
 */
using Ql.XRepo.Extra.extra13.LBR;
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.Content.Doku.Leistungserfassung.LBR.Enums
{
  public enum ErgebnisLeistungType
  {
    [Display(Description = "keine Angaben")]
    [IsInLbrSchemaAttribute(EWType.Item0, "keine Angaben")]
    KeineAngabe = 0,

    /// <summary>
    /// Values are not consecutive: they run 0, 5, 10, 20 and then rise in tens, while the schema
    /// items count up one by one from Item0.
    /// </summary>
    [Display(Description = "Prüfung nicht bestanden")]
    [IsInLbrSchemaAttribute(EWType.Item1, "Prüfung nicht bestanden")]
    NichtBestanden = 5,

    [Display(Description = "mit Erfolg abgeschlossen (staatlich anerkannt)")]
    [IsInLbrSchemaAttribute(EWType.Item2, "mit Erfolg abgeschlossen (staatlich anerkannt)")]
    MitErfolgAnerkannt = 10,

    [Display(Description = "mit Erfolg abgeschlossen (Zeugnis der Ausbildungsstätte oder Leistung ohne Prüfung und Zeugnis)")]
    [IsInLbrSchemaAttribute(EWType.Item3, "mit Erfolg abgeschlossen (Zeugnis der Ausbildungsstätte oder Leistung ohne Prüfung und Zeugnis)")]
    MitErfolg = 20,

    [Display(Description = "Abbruch durch den Versicherten wegen Aufnahme einer regulären Beschäftigung")]
    [IsInLbrSchemaAttribute(EWType.Item4, "Abbruch durch den Versicherten wegen Aufnahme einer regulären Beschäftigung")]
    AbbruchTnBeschäftigung = 30,

    [Display(Description = "Abbruch durch den Versicherten vorwiegend aus leistungsmäßigen Gründen")]
    [IsInLbrSchemaAttribute(EWType.Item5, "Abbruch durch den Versicherten vorwiegend aus leistungsmäßigen Gründen")]
    AbbruchTnLeistung = 40,

    [Display(Description = "Abbruch durch den Versicherten vorwiegend aus gesundheitlichen Gründen")]
    [IsInLbrSchemaAttribute(EWType.Item6, "Abbruch durch den Versicherten vorwiegend aus gesundheitlichen Gründen")]
    AbbruchTnGesundheit = 50,

    [Display(Description = "Abbruch durch den Versicherten vorwiegend aus wirtschaftlichen Gründen")]
    [IsInLbrSchemaAttribute(EWType.Item7, "Abbruch durch den Versicherten vorwiegend aus wirtschaftlichen Gründen")]
    AbbruchTnWirtschaftlich = 60,

    [Display(Description = "Abbruch durch den Versicherten vorwiegend aus persönlichen Gründen")]
    [IsInLbrSchemaAttribute(EWType.Item8, "Abbruch durch den Versicherten vorwiegend aus persönlichen Gründen")]
    AbbruchTnPersönlich = 70,

    [Display(Description = "Abbruch durch den Versicherten vorwiegend aus sonstigen Gründen")]
    [IsInLbrSchemaAttribute(EWType.Item9, "Abbruch durch den Versicherten vorwiegend aus sonstigen Gründen")]
    AbbruchTnSonstig = 90,

    /// <summary>
    /// Numbered 45 but declared after AbbruchTnSonstig (90). Sorting by value places it between
    /// AbbruchTnLeistung (40) and AbbruchTnGesundheit (50), yet its schema item Item10 follows
    /// Item9 in declaration order.
    /// </summary>
    [Display(Description = "Abbruch durch den Versicherungsträger vorwiegend aus leistungsmäßigen Gründen")]
    [IsInLbrSchemaAttribute(EWType.Item10, "Abbruch durch den Versicherungsträger vorwiegend aus leistungsmäßigen Gründen")]
    AbbruchTrägerLeistung = 45,

    /// <summary>
    /// At 85 this sorts before AbbruchTnSonstig (90) although it maps to Item11, so numeric order
    /// and schema-item order disagree here as well.
    /// </summary>
    [Display(Description = "Abbruch durch den Versicherungsträger vorwiegend aus disziplinarischen Gründen")]
    [IsInLbrSchemaAttribute(EWType.Item11, "Abbruch durch den Versicherungsträger vorwiegend aus disziplinarischen Gründen")]
    AbbruchTrägerDisziplin = 85,

    /// <summary>
    /// The highest value, 95, comes last both by value and in declaration order, and maps to
    /// Item12.
    /// </summary>
    [Display(Description = "Abbruch durch den Versicherungsträger vorwiegend aus sonstigen Gründen")]
    [IsInLbrSchemaAttribute(EWType.Item12, "Abbruch durch den Versicherungsträger vorwiegend aus sonstigen Gründen")]
    AbbruchTrägerSonstig = 95,
  }
}
