using System.ComponentModel;

namespace Raldero.Types.Enums;

/// <summary>
/// Values are positional, 0 to 3, with no display attributes, so the member name itself is what is
/// shown.
/// </summary>
public enum GruppenArt
{
    Teilnehmer,
    Mitarbeiter,
    Mitglieder,
    Fälle
}

/// <summary>
/// Positional values 0 to 3; the order here differs from GruppenZuordnungOrdered.
/// </summary>
public enum GruppenZuordnung
{
    [Description("Mandantenabhängig")]
    Mandant,

    [Description("Auftragsabhängig")]
    Auftrag,

    [Description("Standortabhängig")]
    Standort,

    [Description("Mandantenübergreifend")]
    Global
}

/// <summary>
/// Same four scopes as GruppenZuordnung, but with other numbers: Global is 0 here and 3 there.
/// Convert by name, never by casting the value.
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
    Auftrag
}
