using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Managers.Attributes;
using Raldero.Types.Enums;

namespace Priletra.life
{
    /// <summary>
    /// Characteristics (Merkmale, table Filterfelder) and their entries per order, address,
    /// contact, person and enrolment: reading values by field name, the UE factor of orders,
    /// display texts of linked values and the fields the program creates itself.
    /// </summary>
    public class MerkmaleManager
    {
        private const string UeFaktor = "uefaktor";

        #region Definitions
        public static Filterfelder GetAttributeDefinition(int? id) => Listings.Filterfelder.SingleOrDefault(x => x.ID == id);

        private static FilterFeldColumn ToColumn(Filterfelder x) => new FilterFeldColumn
        {
            ID = x.ID,
            StandardWert = x.Standardwert,
            Header = string.IsNullOrWhiteSpace(x.Kurzname) ? x.Bezeichnung : x.Kurzname,
            HeaderToolTip = x.Bezeichnung,
            DatenType = x.Datentyp,
            DatenTypeIsLink = x.DatentypIsLink ?? false,
        };

        public static IList<FilterFeldColumn> GetAttributeColumns(Func<Filterfelder, bool> predicate)
            => Listings.Filterfelder.Where(predicate).OrderBy(x => x.Feldname ?? x.Bezeichnung).Select(ToColumn).ToList();

        /// <summary>
        /// The stored text of an entry as the value of the field's data type (as the list columns
        /// show it). dataType is the type of that value; string when there is none.
        /// </summary>
        public static object Deserialize(Filterfelder def, string eintrag, out Type dataType)
        {
            var value = ToColumn(def).Convert(eintrag);
            dataType = value?.GetType() ?? typeof(string);
            return value;
        }
        #endregion

        #region Values by field name
        private static bool IsField(Filterfelder x, string feldname) =>
            x.Feldname != null && string.Equals(x.Feldname.Trim(), feldname, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// The entry of the field, or its default value when there is no entry; type is null when
        /// no such field exists.
        /// </summary>
        private static object GetValue(Func<Filterfelder, bool> kind, string feldname, Func<QlDataContext, int, string> entry, out Type type)
        {
            var def = Listings.Filterfelder.FirstOrDefault(x => kind(x) && IsField(x, feldname));
            if (def == null)
            {
                type = null;
                return null;
            }
            using var db = ConnectionManager.NewDataContext(nameof(MerkmaleManager));
            return Deserialize(def, entry(db, def.ID) ?? def.Standardwert, out type);
        }

        public static object GetValueSd(string feldname, int personId, out Type type) =>
            GetValue(x => x.IstPersonenfilter || x.IstTeilnehmerfilter, feldname,
                (db, id) => db.FilterfelderTn.Where(x => x.FilterfeldID == id && x.PersonID == personId).Select(x => x.Eintrag).FirstOrDefault(), out type);

        public static object GetValueTnv(string feldname, int tnvId, out Type type) =>
            GetValue(x => x.IstTeilnehmerfilter, feldname,
                (db, id) => db.FilterfelderTn.Where(x => x.FilterfeldID == id && x.TeilnahmeverlaufID == tnvId).Select(x => x.Eintrag).FirstOrDefault(), out type);

        public static object GetValueAuftrag(string feldname, int auftragId, out Type type) =>
            GetValue(x => x.IstAuftragsfilter, feldname,
                (db, id) => db.FilterfelderAufträge.Where(x => x.FilterfeldID == id && x.AuftragID == auftragId).Select(x => x.Eintrag).FirstOrDefault(), out type);

        public static object GetValueAdresse(string feldname, int adresseId, out Type type) =>
            GetValue(x => x.IstFirmenAdressfilter || x.IstPersonenAdressfilter, feldname,
                (db, id) => db.FilterfelderAdressen.Where(x => x.FilterfeldID == id && x.AdresseID == adresseId).Select(x => x.Eintrag).FirstOrDefault(), out type);

        public static object GetValueKontakt(string feldname, int kontaktId, out Type type) =>
            GetValue(x => x.IstKontaktefilter, feldname,
                (db, id) => db.FilterfelderKontakte.Where(x => x.FilterfeldID == id && x.KontaktID == kontaktId).Select(x => x.Eintrag).FirstOrDefault(), out type);

        public static T GetValueAuftrag<T>(string feldname, int auftragId) => As<T>(GetText(x => x.IstAuftragsfilter, feldname,
            (db, id) => db.FilterfelderAufträge.Where(x => x.FilterfeldID == id && x.AuftragID == auftragId).Select(x => x.Eintrag).FirstOrDefault()));

        public static T GetValueAdresse<T>(string feldname, int adresseId) => As<T>(GetText(x => x.IstFirmenAdressfilter || x.IstPersonenAdressfilter, feldname,
            (db, id) => db.FilterfelderAdressen.Where(x => x.FilterfeldID == id && x.AdresseID == adresseId).Select(x => x.Eintrag).FirstOrDefault()));

        private static string GetText(Func<Filterfelder, bool> kind, string feldname, Func<QlDataContext, int, string> entry)
        {
            var def = Listings.Filterfelder.FirstOrDefault(x => kind(x) && IsField(x, feldname));
            if (def == null) return null;
            using var db = ConnectionManager.NewDataContext(nameof(MerkmaleManager));
            return entry(db, def.ID) ?? def.Standardwert;
        }

        /// <summary>
        /// Empty or unreadable text gives default(T).
        /// </summary>
        private static T As<T>(string text)
        {
            if (text is null) return default;
            if (typeof(T) == typeof(string)) return (T)(object)text;
            if (string.IsNullOrWhiteSpace(text)) return default;
            var target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            try
            {
                return (T)TypeDescriptor.GetConverter(target).ConvertFromString(null, CultureInfo.InvariantCulture, text.Trim());
            }
            catch (Exception e) when (e is FormatException || e is NotSupportedException || e.InnerException is FormatException || e.InnerException is OverflowException)
            {
                return default;
            }
        }
        #endregion

        #region UE factor (minutes of a teaching unit)
        /// <summary>
        /// The default value of the order characteristic (Standardwert), null when none is set.
        /// </summary>
        public static string GetDefaultValueForAufträge(string feldname)
        {
            using var db = ConnectionManager.NewDataContext(nameof(GetDefaultValueForAufträge));
            return DefaultValueForAufträge(db, feldname);
        }

        private static string DefaultValueForAufträge(QlDataContext db, string feldname) =>
            db.Filterfelder.AsNoTracking()
              .Where(e => e.IstAuftragsfilter && e.TechDaten.Geloescht == false && e.Feldname.Trim().ToLower() == feldname.ToLower()
                          && e.Standardwert != null && e.Standardwert.Trim() != "")
              .Select(e => e.Standardwert).FirstOrDefault();

        /// <summary>
        /// The entries of the order characteristic of the orders of the given enrolments (Id = enrolment).
        /// </summary>
        public static (int Id, string Value)[] GetAuftragValueTnv(string feldname, int[] tvIds)
        {
            using var db = ConnectionManager.NewDataContext(nameof(GetAuftragValueTnv));
            return db.FilterfelderAufträge.Join(db.Teilnahmeverlauf, e => e.AuftragID, tv => tv.AuftragID, (e, tv) => new { e, tv })
                     .Where(h => tvIds.Contains(h.tv.ID) && h.e.Filterfeld.TechDaten.Geloescht == false
                                 && h.e.Filterfeld.Feldname.Trim().ToLower() == feldname.ToLower()
                                 && h.e.Eintrag != null && h.e.Eintrag.Trim() != "")
                     .Select(h => new { h.tv.ID, h.e.Eintrag }).ToArray()
                     .Select(x => (x.ID, x.Eintrag)).ToArray();
        }

        /// <summary>
        /// The order's value, else the characteristic's default, else the client's UEMinutes.
        /// </summary>
        private static int Resolve(string orderValue, string defaultValue)
        {
            foreach (var s in new[] { orderValue, defaultValue })
                if (!string.IsNullOrWhiteSpace(s) && int.TryParse(s, out var i)) return i;
            return App.ClientDbSettings.UEMinutes;
        }

        private static IQueryable<FilterfelderAufträge> UeEntries(QlDataContext db) =>
            db.FilterfelderAufträge.AsNoTracking().Where(e => e.Filterfeld.TechDaten.Geloescht == false && e.Filterfeld.Feldname.Trim().ToLower() == UeFaktor
                                                              && e.Eintrag != null && e.Eintrag.Trim() != "");

        public static async Task<int> GetUeFaktorAuftrag(int auftragId)
        {
            await using var db = ConnectionManager.NewDataContext(nameof(GetUeFaktorAuftrag));
            var value = await UeEntries(db).Where(e => e.AuftragID == auftragId).Select(e => e.Eintrag).FirstOrDefaultAsync().ConfigureAwait(false);
            return Resolve(value, DefaultValueForAufträge(db, UeFaktor));
        }

        public static async Task<Dictionary<int, int>> GetUeFaktorAufträge(IEnumerable<int> auftragIds)
        {
            var ids = auftragIds.Distinct().ToArray();
            await using var db = ConnectionManager.NewDataContext(nameof(GetUeFaktorAufträge));
            var values = await UeEntries(db).Where(e => ids.Contains(e.AuftragID)).Select(e => new { e.AuftragID, e.Eintrag }).ToArrayAsync().ConfigureAwait(false);
            var defaultValue = DefaultValueForAufträge(db, UeFaktor);
            return ids.ToDictionary(id => id, id => Resolve(values.Where(x => x.AuftragID == id).Select(x => x.Eintrag).FirstOrDefault(), defaultValue));
        }

        /// <summary>
        /// The UE factor of the order of the enrolment.
        /// </summary>
        public static int GetUeFaktorTnv(int tnvId)
        {
            using var db = ConnectionManager.NewDataContext(nameof(GetUeFaktorTnv));
            var auftragId = db.Teilnahmeverlauf.AsNoTracking().Where(tv => tv.ID == tnvId).Select(tv => tv.AuftragID).FirstOrDefault();
            var value = auftragId == null ? null : UeEntries(db).Where(e => e.AuftragID == auftragId).Select(e => e.Eintrag).FirstOrDefault();
            return Resolve(value, DefaultValueForAufträge(db, UeFaktor));
        }
        #endregion

        #region Display texts of linked values
        public static void LoadAttributeDisplayValues(FilterFeldColumn[] columns, IEnumerable<ISupportsAttributeDisplayData> values)
        {
            using var db = ConnectionManager.NewDataContext(nameof(LoadAttributeDisplayValues));
            LoadAttributeDisplayValues(db, columns, values);
        }

        /// <summary>
        /// Values of link characteristics hold the id of a company, company address or contact
        /// person; their display text becomes that record's name (marked when it is deleted).
        /// Other values keep their own text.
        /// </summary>
        public static void LoadAttributeDisplayValues(QlDataContext db, FilterFeldColumn[] columns, IEnumerable<ISupportsAttributeDisplayData> values)
        {
            var links = columns.Where(c => c.DatenTypeIsLink).ToDictionary(c => c.ID, c => (FilterfeldDatentypLink)c.DatenType);
            var linked = values.Where(v => links.ContainsKey(v.AttributeId) && int.TryParse(v.Value, out _)).ToArray();

            foreach (var group in linked.GroupBy(v => links[v.AttributeId]))
            {
                var ids = group.Select(v => int.Parse(v.Value)).Distinct().ToArray();
                AttributeDisplayValue[] found = group.Key switch
                {
                    FilterfeldDatentypLink.LinkFirmen => db.FirmenBase.AsNoTracking().Where(a => ids.Contains(a.ID))
                        .Select(a => new AttributeDisplayValue { Id = a.ID, DisplayText = a.Anzeigename, Gelöscht = a.TechDaten.Geloescht }).ToArray(),
                    FilterfeldDatentypLink.LinkFirmenAbteilungen => db.FirmenAdressen.AsNoTracking().Where(a => ids.Contains(a.ID))
                        .Select(a => new AttributeDisplayValue { Id = a.ID, DisplayText = a.Firma.Anzeigename + " - " + a.Anzeigename, Gelöscht = a.TechDaten.Geloescht }).ToArray(),
                    FilterfeldDatentypLink.LinkPersonen => db.PersonenBase.AsNoTracking().OfType<KontakteAnsprechpartner>().Where(a => ids.Contains(a.ID))
                        .Select(a => new { a.ID, a.Name, Geloescht = a.TechDaten.Geloescht || a.Kontakt.TechDaten.Geloescht }).ToArray()
                        .Select(a => new AttributeDisplayValue { Id = a.ID, DisplayText = a.Name?.ToString(), Gelöscht = a.Geloescht }).ToArray(),
                    _ => null,
                };
                if (found == null) continue;

                foreach (var v in group)
                {
                    var hit = found.FirstOrDefault(f => f.Id == int.Parse(v.Value));
                    if (hit != null) v.DisplayText = hit.Gelöscht ? hit.DisplayText + " (gelöscht)" : hit.DisplayText;
                }
            }
        }
        #endregion

        #region Fields the program creates
        /// <summary>
        /// Creates the characteristic for the client unless a field of that name exists for it
        /// (or for all clients). True when it was created.
        /// </summary>
        private static bool CheckOrCreate(QlDataContext db, int clientId, string feldname, string bezeichnung, int datentyp, bool isLink, Action<Filterfelder> kind)
        {
            if (db.Filterfelder.Any(x => x.Feldname == feldname && (x.MandantID == null || x.MandantID == clientId) && x.TechDaten.Geloescht == false))
                return false;

            var field = new Filterfelder
            {
                Feldname = feldname,
                Bezeichnung = bezeichnung,
                Datentyp = datentyp,
                DatentypIsLink = isLink,
                FreieEingabe = true,
                MandantID = clientId,
                TechDaten = new TechDatenType(),
            };
            kind(field);
            db.Filterfelder.Add(field);
            db.SaveChanges();
            return true;
        }

        /// <summary>
        /// The course location id of a company address (BAMF course reports).
        /// </summary>
        public static bool CheckOrCreateBamfKursortkennung(QlDataContext db, int clientId) =>
            CheckOrCreate(db, clientId, "BamfKursortkennung", "BAMF Kursortkennung", (int)FilterfeldDatentyp.Text, false, f => f.IstFirmenAdressfilter = true);

        /// <summary>
        /// The order fields of the "Leben in Deutschland" test report: room, delivery and billing
        /// address (company addresses) and the e-mail addresses (comma separated).
        /// </summary>
        public static bool CheckOrCreateBamfLidFelder(QlDataContext db, int clientId)
        {
            var created = CheckOrCreate(db, clientId, "BamfLidRaumNr", "LiD Raumnummer", (int)FilterfeldDatentyp.Text, false, f => f.IstAuftragsfilter = true);
            created |= CheckOrCreate(db, clientId, "BamfLidStoLieferung", "LiD Lieferadresse", (int)FilterfeldDatentypLink.LinkFirmenAbteilungen, true, f => f.IstAuftragsfilter = true);
            created |= CheckOrCreate(db, clientId, "BamfLidStoRechnung", "LiD Rechnungsadresse", (int)FilterfeldDatentypLink.LinkFirmenAbteilungen, true, f => f.IstAuftragsfilter = true);
            created |= CheckOrCreate(db, clientId, "BamfLidMails", "LiD E-Mail-Adressen", (int)FilterfeldDatentyp.Text, false, f => f.IstAuftragsfilter = true);
            return created;
        }

        /// <summary>
        /// DeuFöV courses are reported to the BAMF like integration courses, so their orders need
        /// the same course location and test report fields.
        /// </summary>
        public static bool CheckOrCreateDeuFövFields(QlDataContext db, int clientId)
        {
            var created = CheckOrCreateBamfKursortkennung(db, clientId);
            created |= CheckOrCreateBamfLidFelder(db, clientId);
            return created;
        }

        /// <summary>
        /// Field names (Feldname) a resource kind brings along. The code names none; a kind listed
        /// here gets its fields created by CheckOrCreateDefaultResourceFields and taken over when a
        /// resource type is set to that kind.
        /// </summary>
        private static readonly Dictionary<InternalResourceType, string[]> DefaultResourceFieldnames = new();

        public static Dictionary<InternalResourceType, string[]> GetDefaultResourceFieldnameConfiguration() => DefaultResourceFieldnames;

        /// <summary>
        /// True when a field had to be created (the cached field list is then out of date).
        /// </summary>
        public static bool CheckOrCreateDefaultResourceFields(int clientId)
        {
            using var db = ConnectionManager.NewDataContext(nameof(CheckOrCreateDefaultResourceFields));
            var created = false;
            foreach (var name in DefaultResourceFieldnames.Values.SelectMany(x => x).Distinct())
                created |= CheckOrCreate(db, clientId, name, name, (int)FilterfeldDatentyp.Text, false, f => f.IstRessourcenartFilter = true);
            return created;
        }
        #endregion
    }
}
