/*
 * Loads the data shown for one contact record from a QlDataContext: the contact itself, reference
 * numbers, relationships, conversation notes, contact persons, addresses, training occupations and
 * activities. Each method takes the context and the contact id and runs its own queries, so they
 * can be called in any order. LoadRelationships does the most work: it fetches the relationships
 * involving the contact, looks up the linked cases, persons and other contacts in batches by id,
 * and joins them in memory into BeziehungData. Two methods also run tracked queries whose results
 * they discard, which only adds the loaded entities to the context.
 */
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Content.Stammdaten;
using Priletra.life.Content.ViewModels.Items;

namespace Priletra.life.Content.SdKontakt
{
    public class AddressManager : Singleton<AddressManager>
    {
        /// <summary>
        /// Person names in the relationship list are formatted surname first.
        /// </summary>
        private const NameType.NameFormat BeziehungenNameFormat = NameType.NameFormat.NachnameVorname;

        public async Task<Kontakte> LoadContact(QlDataContext db, int kontaktId, bool asNoTracking = true)
        {
            // SingleAsync throws when no contact has this id, so callers must pass an existing id.
            var res = await db.Kontakte.Include(x => x.Betrieb).AsNoTracking(asNoTracking).SingleAsync(x => x.ID == kontaktId);

            return res;
        }

        public async Task<Referenznummern[]> LoadRefNum(QlDataContext db, int kontaktId)
        {
            // Reference number types with no MandantID apply to every client; the others apply
            // only to the client of the current identity.
            var identClientId = IdentityManager.ClientId;

            return
                await db.Referenznummern
                    .Where(r => !r.TechDaten.Geloescht
                    && r.FirmaID == kontaktId
                    && !r.Art.TechDaten.Geloescht
                    && r.Art.IstFirma
                    && (r.Art.MandantID == null || r.Art.MandantID == identClientId))
                    .Include(x => x.Art)
                    .ToArrayAsync();
        }

        public async Task<BeziehungData[]> LoadRelationships(QlDataContext db, int kontaktId)
        {
            // The join to Beziehungsarten only drops relationships whose type is deleted. The
            // contact may sit on either side, as Firma1ID or Firma2ID.
            var br = await db.Beziehungen
                .Join(db.Beziehungsarten, x => x.BeziehungsartID, y => y.ID, (x, y) => new { x, y })
                .Where(x => !x.y.TechDaten.Geloescht && (x.x.Firma1ID == kontaktId || x.x.Firma2ID == kontaktId)).Select(x => x.x)
                .AsNoTracking()
                .ToArrayAsync();

            var fallIds = br.Select(x => x.FallID)
                .Where(x => x.HasValue)
                .Distinct()
                .ToArray();

            var fälle = await db.Fälle
                .Where(x => fallIds.Contains(x.ID))
                .Select(x => new { x.ID, Bezeichnung = x.Fallbezeichnung })
                .AsNoTracking()
                .ToArrayAsync();

            // A relationship gets at most one person: Person1ID if set, otherwise Person2ID.
            var pIds = br.Select(x => x.Person1ID ?? x.Person2ID)
                .Where(x => x.HasValue)
                .Distinct()
                .ToArray();

            // The type checks record which subtype each person is, so the display mode can be
            // chosen below without loading the full entities.
            var personen = await db.PersonenBase
                .Where(x => pIds.Contains(x.ID))
                .Select(x => new {x.ID, x.Name, x.Geschlecht, IsTn = x is Teilnehmer, IsMa = x is Mitarbeiter, IsMitglied = x is Mitglieder, IsKa = x is KontakteAnsprechpartner})
                .AsNoTracking()
                .ToArrayAsync();

            var pr = personen.Select(x =>
            {
                // When no flag matches, the mode stays Unknown. Otherwise the first matching check
                // in this order wins.
                var m = TextboxWithChoosing.ContentModes.Unknown;
                if (x.IsTn) m = TextboxWithChoosing.ContentModes.Teilnehmer;
                else if (x.IsMa) m = TextboxWithChoosing.ContentModes.Mitarbeiter;
                else if (x.IsMitglied) m = TextboxWithChoosing.ContentModes.Mitglieder;
                else if (x.IsKa) m = TextboxWithChoosing.ContentModes.KontakteAnsprechpartner;

                return new { PersonID = (int?)x.ID, FirmaID = (int?)null, Name = x.Name.ToString(BeziehungenNameFormat), x.Geschlecht, Art = m };
            });

            // Picks the other company. With Firma1ID=5, Firma2ID=9 and kontaktId=5 this yields 9;
            // with kontaktId=9 it yields 5. A null Firma1ID always falls through to Firma2ID.
            var kontakteIds = br.Select(x => x.Firma1ID.HasValue && x.Firma1ID != kontaktId ? x.Firma1ID : x.Firma2ID)
                .Where(x => x.HasValue)
                .Distinct()
                .ToArray();

            var kontakte = await db.Kontakte
                .Where(x => kontakteIds.Contains(x.ID))
                .Select(x => new { x.ID, Name = x.Anzeigename })
                .AsNoTracking()
                .ToArrayAsync();

            var kr = kontakte.Select(x => new { PersonID = (int?)null, FirmaID = (int?)x.ID, Name = x.Name, Geschlecht = (int?)null, Art = TextboxWithChoosing.ContentModes.Kontakt }).ToArray();

            // Each relationship is matched with its case name, or null when FallID is unset or not
            // found, and with the same person and company ids used for the lookups above.
            var r =
                from x in br.Select(x =>
                    new
                    {
                        Beziehung = x,
                        Fallbezeichnung = fälle.Where(y => x.FallID.HasValue && y.ID == x.FallID.Value).Select(y => y.Bezeichnung).FirstOrDefault(),
                        PersonID = x.Person1ID ?? x.Person2ID,
                        FirmaID = x.Firma1ID.HasValue && x.Firma1ID != kontaktId ? x.Firma1ID : x.Firma2ID
                    })
                select new
                {
                    Beziehung = x.Beziehung,
                    x.Fallbezeichnung,
                    Item = x.PersonID.HasValue ? pr.FirstOrDefault(y => y.PersonID == x.PersonID) : kr.FirstOrDefault(y => y.FirmaID == x.FirmaID),
                };

            return r.Select(x => new BeziehungData(x.Beziehung, x.Item.Art, x.Item.Name, x.Fallbezeichnung, x.Item.Geschlecht)).ToArray();
        }

        public async Task<KontakteGesprächsnotizen[]> LoadGesprächsnotizen(QlDataContext db, int contactId)
        {
            // The result is discarded. Because the query is tracked, EF Core attaches the
            // non-deleted contact persons to the context alongside the notes loaded next.
            await db.KontakteAnsprechpartner.Where(x => !x.TechDaten.Geloescht && x.KontakteId == contactId).ToArrayAsync();

            var res = await db.KontakteGesprächsnotizen
                .Include(x => x.Categories)
                .Where(x => x.FirmaID == contactId && !x.TechDaten.Geloescht)
                .OrderByDescending(x => x.Zeitraum.Von)
                .ToArrayAsync();

            return res;
        }

        public async Task<KontakteAnsprechpartner[]> LoadAnsprechpartner(QlDataContext db, int contactId)
        {
            var r =
                await db.KontakteAnsprechpartner
                    .Where(x => !x.TechDaten.Geloescht && x.KontakteId == contactId)
                    .OrderBy(x => x.Name.Nachname)
                    .ThenBy(x => x.Name.Vorname)
                    .Include(x => x.Position)
                    .Include(x => x.Foto)
                    .ToArrayAsync();

            // The ids limit the two follow-up queries to the contact persons just loaded.
            var apIds = r.Select(x => x.ID).ToArray();

            // Results are discarded. These tracked loads attach company address registrations and
            // correspondence addresses to the context, where EF Core can link them to the returned
            // contact persons.
            await db.PersonenFirmenadressenReg
                .Include(x => x.Firmenadresse)
                .Where(x => apIds.Contains(x.PersonID))
                .ToArrayAsync();

            await db.PersonenAdressen
                .Where(x => apIds.Contains(x.PersonID) && !x.TechDaten.Geloescht && x.IstKorrespondenzanschrift)
                .ToArrayAsync();

            return r;
        }

        public async Task<FirmenAdressen[]> LoadAdressen(QlDataContext db, int contactId)
        {
            // Addresses come back untracked, with country and filter fields already included.
            var r = await db.FirmenAdressen
                .Include(x => x.Land)
                .Include(x => x.FilterfelderAdressen)
                .Where(x => x.FirmaId == contactId && !x.TechDaten.Geloescht)
                .AsNoTracking()
                .ToArrayAsync();

            return r;
        }

        public async Task<BetriebeAusbildungsberufe[]> LoadAusbildungen(QlDataContext db, int contactId)
        {
            // contactId is matched against BetriebID here and in LoadTätigkeiten, and rows are
            // returned untracked.
            var res = await db.BetriebeAusbildungsberufe
                .Where(x => x.BetriebID == contactId)
                .AsNoTracking()
                .ToArrayAsync();

            return res;
        }

        public async Task<BetriebeTätigkeiten[]> LoadTätigkeiten(QlDataContext db, int contactId)
        {
            var res = await db.BetriebeTätigkeiten
                .Where(x => x.BetriebID == contactId && !x.TechDaten.Geloescht)
                .AsNoTracking()
                .ToArrayAsync();

            return res;
        }
    }
}
