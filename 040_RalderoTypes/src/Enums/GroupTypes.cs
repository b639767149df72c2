/*
 * Group kinds and group scopes. The two scope enums share four Descriptions but number them
 * differently, so converting between them by casting the number maps to the wrong scope.
 */
using System.ComponentModel;

namespace Raldero.Types.Enums;

public enum GruppenArt
{
    Teilnehmer,
    Mitarbeiter,
    Mitglieder,
    Fälle,
    All = 4,
    Bewerber = 5,
    Club = 6,
    Dynamisch = 7,
    Fall = 8,
    Fallgruppe = 9,
    FallGruppen = 10,
    Lernende = 11,
    MA = 12,
    Maßnahmeart = 13,
    Mitarbeitende = 14,
    Mitarbeitergruppe = 15,
    MitarbeiterGruppen = 16,
    Mitglied = 17,
    Mitgliedergruppe = 18,
    MitgliederGruppen = 19,
    Offen = 20,
    Person = 21,
    Teilnehmergruppe = 22,
    TeilnehmerGruppen = 23,
    Tn_AlleReg_TnRegKat = 24
}

public enum GruppenZuordnung
{
    [Description("Mandantenabhängig")]
    Mandant,

    [Description("Auftragsabhängig")]
    Auftrag,

    [Description("Standortabhängig")]
    Standort,

    [Description("Mandantenübergreifend")]
    Global,
    Auftragsgebunden = 4,
    Mandantweit = 5,
    NachFirmenadressenID = 6,
    Nicht = 7,
    NichtZugordnet = 8,
    Standortweit = 9,
    Statisch = 10
}

/// <summary>
/// Global is 0 here but 3 in GruppenZuordnung, and Auftrag is 3 here but 1 there. Casting
/// GruppenZuordnung.Global to this type therefore yields Auftrag; convert by name instead.
/// </summary>
public enum GruppenZuordnungOrdered
{
    [Description("Mandantenübergreifend")]
    Global,

    [Description("Mandantenabhängig")]
    Mandant,

    [Description("Standortabhängig")]
    Standort,

    [Description("Auftragsabhängig")]
    Auftrag,
    MandantenUebergreifend = 4
}
