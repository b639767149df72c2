using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.Auftrag.Akquise.Models;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Auftrag.Akquise
{
    /// <summary>
    /// Master data (companies and their contact persons) of a list's entries, each kind loaded in one
    /// query for all the ids the list holds. Written from its caller, the acquisition list's print.
    /// </summary>
    internal static class UserSettingsSupport
    {
        public static readonly Firmen StammdatenFirma = new();
        public static readonly Personen StammdatenPerson = new();

        internal class Firmen
        {
            /// <summary>The companies with their addresses.</summary>
            public async Task<AusbBetriebModel[]> GetForCollectionAsync(IEnumerable<int> IDs)
            {
                await using var db = ConnectionManager.NewDataContext(nameof(Firmen));
                var Kontakte = await db.Kontakte.AsNoTracking().Include(k => k.Adressen).Where(k => IDs.Contains(k.ID)).ToArrayAsync();
                return Kontakte.Select(k => new AusbBetriebModel { Kontakt = k, Adressen = [.. k.Adressen] }).ToArray();
            }
        }

        internal class Personen
        {
            /// <summary>The contact persons.</summary>
            public async Task<KontakteAnsprechpartner[]> GetForCollectionAsync(IEnumerable<int> IDs)
            {
                await using var db = ConnectionManager.NewDataContext(nameof(Personen));
                return await db.KontakteAnsprechpartner.AsNoTracking().Where(p => IDs.Contains(p.ID)).ToArrayAsync();
            }
        }
    }
}
