/*
 * Permission enums with a Description text on each member. In most of them a higher value means
 * more access by its Description, but AccessLevelKontakt and AccessLevelSchedulerResources run the
 * other way, with 0 as full access and 10 as none.
 */
using System.ComponentModel;

namespace Priletra.life.Managers.Permissions;

public enum AccessLevelCommand
{
    [Description("Nicht erlaubt")]
    NoAccess = 0,
    [Description("Erlaubt")]
    ExecuteAccess = 10
}

/// <summary>
/// The L-prefix order differs from the numeric order: L02_WriteAccess (12) ranks above
/// L04_ReadAllAccess (10) but below L05_WriteReadAllAccess (15), so a check like level &gt;=
/// L04_ReadAllAccess also passes for L02_WriteAccess.
/// </summary>
public enum AccessLevelPage
{
    [Description("Kein Zugriff")]
    L00_NoAccess = 0,
    [Description("Eigene Einträge lesen")]
    L01_ReadAccess = 5,
    [Description("Eigene Einträge bearbeiten")]
    L02_WriteAccess = 12,
    [Description("Lesen")]
    L04_ReadAllAccess = 10,
    [Description("Alle Einträge lesen und eigene bearbeiten")]
    L05_WriteReadAllAccess = 15,
    [Description("Bearbeiten")]
    L07_WriteAllAccess = 20,
    [Description("Admin-Zugriff")]
    L10_AdminAccess = 30
}

/// <summary>
/// Uses the same values as AccessLevelPage; only the L04 and L07 Description texts differ.
/// </summary>
public enum AccessLevelPageEntry
{
    [Description("Kein Zugriff")]
    L00_NoAccess = 0,
    [Description("Eigene Einträge lesen")]
    L01_ReadAccess = 5,
    [Description("Eigene Einträge bearbeiten")]
    L02_WriteAccess = 12,
    [Description("Alle Einträge lesen")]
    L04_ReadAllAccess = 10,
    [Description("Alle Einträge lesen und eigene bearbeiten")]
    L05_WriteReadAllAccess = 15,
    [Description("Alle Einträge bearbeiten")]
    L07_WriteAllAccess = 20,
    [Description("Admin-Zugriff")]
    L10_AdminAccess = 30
}

/// <summary>
/// Inverted: WriteAccess is 0, so an unset field of this type reads as WriteAccess.
/// </summary>
public enum AccessLevelKontakt
{
    [Description("Bearbeiten")]
    WriteAccess = 0,
    [Description("Nur lesen")]
    ReadAccess = 5,
    [Description("Kein Zugriff")]
    NoAccess = 10
}

public enum AccessLevelKonten
{
    [Description("Kein Zugriff")]
    Hide = 0,
    [Description("Zugriff auf den Umsatz")]
    ShowKonto = 10,
    [Description("Zugriff auf öffentliche Einträge")]
    ShowPublicEntries = 20,
    [Description("Zugriff alle Einträge")]
    ShowAllEntries = 30
}

/// <summary>
/// ShowNMn (5) lies between Hide (0) and Show (10).
/// </summary>
public enum AccessLevelTnFilter
{
    [Description("Kein Zugriff")]
    Hide = 0,
    [Description("Zugriff auf Tn ohne Teilnahme")]
    ShowNMn = 5,
    [Description("Zugriff")]
    Show = 10,
    [Description("Admin-Zugriff")]
    ShowAdmin = 20
}

/// <summary>
/// Inverted like AccessLevelKontakt: 0 full access, 5 read-only, 10 no access.
/// </summary>
public enum AccessLevelSchedulerResources
{
    [Description("Zugriff erlaubt")]
    AccessAllowed = 0,
    [Description("Nur lesen")]
    ReadAccess = 5,
    [Description("Kein Zugriff")]
    NoAccess = 10
}
