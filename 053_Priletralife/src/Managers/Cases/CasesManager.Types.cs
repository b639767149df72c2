/*
 * Defines the reasons attached to case messages and the list of case types. Each case type carries
 * a Display2 name, short name, description and order, the license module it needs, and an icon
 * with its brush resource key.
 */
using Raldero.Types.Attributes;

namespace Priletra.life.Managers.Cases;

/// <summary>
/// Values start at 1, so a default-initialized value (0) matches no named reason.
/// </summary>
public enum CaseMessageReasons
{
    /// <summary>
    /// Laden des Falles abgeschlossen
    /// </summary>
    CaseLoaded = 1,

    /// <summary>
    /// Der Falltype wurde gewechselt.
    /// </summary>
    CaseTypeChanged = 2,
}


/// <summary>
/// Liste der vorhandenen Falltypen 
/// </summary>
public enum CaseType
{
    /// <summary>
    /// Order in Display2 sets the listing position; Participant and Case both need the fact module.
    /// </summary>
    [Display2(Name = "Teilnehmer", ShortName = "Tn", Description = "Eine Person, die Teilnehmer eines Projektes (Auftrag/Maßnahme/Kurs) ist.", Order = 1)]
    [LicenseData(NeededModule = [Licensing.Modules.fact])]
    [EnumIcon("user-blue", IconBrushRessourceKey = "QlBlueLight")]
    Participant = 1,
    [Display2(Name = "Mitarbeiter", ShortName = "MA", Description = "Eine Person, die beim Mandanten als Mitarbeiter fungiert.", Order = 2)]
    [LicenseData(NeededModule = [Licensing.Modules.@base])]
    [EnumIcon("user-green", IconBrushRessourceKey = "QlGreenLight")]
    Employee = 2,
    /// <summary>
    /// Member is the only type that needs the club module.
    /// </summary>
    [Display2(Name = "Mitglied", ShortName = "Mgl", Description = "Eine Person, die beim Mandanten, der ein Verein sein muss, als Mitglied registriert ist.", Order = 3)]
    [LicenseData(NeededModule = [Licensing.Modules.club])]
    [EnumIcon("user-gray", IconBrushRessourceKey = "QlGrayLight")]
    Member = 3,
    [Display2(Name = "Fall", ShortName = "F", Description = "Ein Konstrukt, der einen Sachverhalt, eine oder mehrere Personen beinhalten kann und Teilnehmer (Auftrag/Maßnahme/Kurs) eines Projektes ist.", Order = 4)]
    [LicenseData(NeededModule = [Licensing.Modules.fact])]
    [EnumIcon("user-orange", IconBrushRessourceKey = "QlYellowLight")]
    Case = 4
}
