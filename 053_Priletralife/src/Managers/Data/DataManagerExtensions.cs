/*
 * Undoes a soft delete by clearing the deleted flag, date and user in the item's TechDaten;
 * nothing is saved here.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Managers.Data;

public static class DataManagerExtensions
{
    public static void RestoreItem<T>(this T item) where T : ISupportTechDaten
    {
        item.TechDaten.Geloescht = false;
        item.TechDaten.GeloeschtDatum = null;
        item.TechDaten.GeloeschtUser = null;
    }
}
