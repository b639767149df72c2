/*
 * Stamps audit fields on a TechDatenType. Each "Now" method passes local DateTime.Now to its
 * matching method, which records the given time. Change, delete and archive stamps also record the
 * acronym of MainModule.ActUser, so a current user must be set before they run. Deleting and
 * archiving set their flag. Unarchiving clears the archive flag, date and user and ignores the
 * time it is given.
 */
using Priletra.life.data.ValueTypeClasses;
using System;

namespace Priletra.life.Extensions.ValueTypes;

public static class TechdatenTypeExtensions
{
    internal static void ChangedNow (this TechDatenType techdaten)
    {
        techdaten.Changed (DateTime.Now);
    }

    internal static void Changed (this TechDatenType techdaten,DateTime changedDateTime)
    {
        techdaten.GeaendertDatum=changedDateTime;
        techdaten.GeaendertUser=MainModule.ActUser.Acronym;
    }

    internal static void DeletedNow (this TechDatenType techdaten)
    {
        techdaten.Deleted (DateTime.Now);
    }

    internal static void Deleted (this TechDatenType techdaten,DateTime deleteDateTime)
    {
        techdaten.Geloescht=true;
        techdaten.GeloeschtDatum=deleteDateTime;
        techdaten.GeloeschtUser=MainModule.ActUser.Acronym;
    }

    internal static void ArchiveNow (this TechDatenType techdaten)
    {
        techdaten.Archived (DateTime.Now);
    }

    /// <summary>
    /// The deleteDateTime parameter here is stored as the archive time.
    /// </summary>
    internal static void Archived (this TechDatenType techdaten,DateTime deleteDateTime)
    {
        techdaten.Archiviert=true;
        techdaten.ArchiviertDatum=deleteDateTime;
        techdaten.ArchiviertUser=MainModule.ActUser.Acronym;
    }

    internal static void UnarchiveNow (this TechDatenType techdaten)
    {
        techdaten.Unarchived (DateTime.Now);
    }

    internal static void Unarchived (this TechDatenType techdaten,DateTime deleteDateTime)
    {
        techdaten.Archiviert=false;
        techdaten.ArchiviertDatum=null;
        techdaten.ArchiviertUser=null;
    }
}
