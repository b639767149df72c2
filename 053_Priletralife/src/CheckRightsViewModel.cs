using Raldero.Components.UI;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Managers.Permissions;
using System.Collections.ObjectModel;
using System.Windows;



namespace Priletra.life
{
    public class CheckRightsViewModel : ViewModelBase
    {
        /// <summary>
        /// Gets or sets the user identifier.
        /// </summary>
        /// <value>
        /// The user identifier.
        /// </value>
        /// 
        public int? UserID { get; set; }

        /// <summary>The rows of the page Personenzugriff: the persons the user's rights reach, and why.</summary>
        public ObservableCollection<ShowRight> Personen { get; } = [];

        /// <summary>The rows of the page Adressenzugriff: the addresses the user's rights reach, and why.</summary>
        public ObservableCollection<ShowRight> Adressen { get; } = [];

        public CheckRightsViewModel()
        {
            
        }

        /// <summary>
        /// Fills both pages' rows for the chosen user in the active client, with the rules
        /// RightsGuard applies to him (his groups, his responsibilities, the rights on persons and
        /// on address books).
        /// </summary>
        public void Load()
        {
            Personen.Clear();
            Adressen.Clear();
            if (UserID is not int userId) return;
            using var db = ConnectionManager.NewDataContext(nameof(CheckRightsViewModel));
            var gruppen = SecurityManager.GetGruppenIDs(db, userId);
            var zuständigkeiten = db.Zustaendigkeiten.AsNoTracking().ToDictionary(z => z.ID, z => z.Bezeichnung);
            var auftragsarten = db.AuftraegeTypen.AsNoTracking().ToDictionary(t => t.ID, t => t.Bezeichnung);
            foreach (var tn in LoadPersonen(db, userId, MainModule.ActMandant?.ID ?? 0, gruppen, db.ServerTime))
            {
                var art = tn.isTn ? "Teilnehmer" : tn.isMa ? "Mitarbeiter" : tn.isMg ? "Mitglied" : "Fall";
                Personen.Add(new ShowRight
                {
                    Name = tn.Tn.ToString(NameType.NameFormat.NachnameVorname),
                    Grund = tn.Zuständigkeit is not int z ? $"{art}: mandantenweites Recht auf Personen"
                        : $"{art}: Zuständigkeit „{zuständigkeiten.GetValueOrDefault(z)}“ bei {(tn.ZuständigkeitBei == null ? "der Teilnahme" : $"dem Projekt „{tn.ZuständigkeitBei}“")}"
                          + (tn.Auftragsart is int a ? $" (Auftragsart „{auftragsarten.GetValueOrDefault(a)}“)" : ""),
                });
            }
            foreach (var (Name, Grund) in LoadAdressen(db, userId, IdentityManager.ClientId, gruppen))
                Adressen.Add(new ShowRight { Name = Name, Grund = Grund });
        }

        /// <summary>
        /// The persons (participants, staff, members, cases) the user's rights on persons reach in
        /// the client, one row a person and responsibility: RightsGuard's rule (SecurityManager.
        /// GetTnFilterZuständigkeitenIDs) gives his current responsibilities whose right, by responsibility and order type, reaches
        /// level 10; a participation's responsibility reaches its person (ZuständigkeitBei null),
        /// an order's the persons of the order's participations (ZuständigkeitBei the order, with
        /// its order type). A client-wide right reaches every person, without a responsibility.
        /// </summary>
        internal static loadZTns[] LoadPersonen(QlDataContext db, int UserID, int MandantID, int[] GruppenIDs, DateTime Zeit)
        {
            var ids = SecurityManager.GetTnFilterZuständigkeitenIDs(db, UserID, MandantID, GruppenIDs, Zeit);
            var alle = ids.Any(id => id is null or -1);
            var zids = ids.OfType<int>().ToArray();
            var teilnahmen = db.Teilnahmeverlauf.Where(tv => !tv.TechDaten.Geloescht);
            var gründe = alle ? [] : db.TeilnehmerZustaendigkeiten.Where(z => zids.Contains(z.ID))
                    .Join(teilnahmen, z => z.TeilnahmeverlaufID, tv => tv.ID, (z, tv) => new loadZTns { Zuständigkeit = z.ZustaendigkeitID, TnID = tv.TeilnehmerID ?? 0 }).ToArray()
                .Concat(db.AuftraegeZustaendigkeiten.Where(z => zids.Contains(z.ID))
                    .Join(teilnahmen, z => (int?)z.AuftragID, tv => tv.AuftragID, (z, tv) => new loadZTns { Zuständigkeit = z.ZustaendigkeitID, Auftragsart = z.Auftrag.TypID, ZuständigkeitBei = z.Auftrag.Anzeigename, TnID = tv.TeilnehmerID ?? 0 }).ToArray())
                .DistinctBy(g => (g.Zuständigkeit, g.Auftragsart, g.ZuständigkeitBei, g.TnID)).ToArray();
            var tnIds = gründe.Select(g => g.TnID).Distinct().ToArray();
            var personen = db.PersonenBase.AsNoTracking()
                .Where(p => !p.TechDaten.Geloescht && (p is Teilnehmer || p is Mitarbeiter || p is Mitglieder || p is Fälle) && (alle || tnIds.Contains(p.ID)))
                .Select(p => new { p.ID, p.Name, isTn = p is Teilnehmer, isMa = p is Mitarbeiter, isMg = p is Mitglieder, isFa = p is Fälle })
                .ToDictionary(p => p.ID);
            if (alle) gründe = personen.Keys.Select(id => new loadZTns { TnID = id }).ToArray();
            gründe = gründe.Where(g => personen.ContainsKey(g.TnID)).ToArray();
            foreach (var g in gründe)
            {
                var p = personen[g.TnID];
                (g.Tn, g.isTn, g.isMa, g.isMg, g.isFa) = (p.Name, p.isTn, p.isMa, p.isMg, p.isFa);
            }
            return gründe;
        }

        /// <summary>
        /// The addresses (address book entries) the user's rights on address books reach in the
        /// client: RightsGuard's rule (SecurityManager.GetKontaktKategorien) gives the address books with a right for him
        /// and the level that wins; every entry of a book he may edit or read is a row, with the
        /// book and the level as its reason.
        /// </summary>
        internal static (string Name, string Grund)[] LoadAdressen(QlDataContext db, int UserID, int MandantID, int[] GruppenIDs)
        {
            var bücher = SecurityManager.GetKontaktKategorien(db, UserID, MandantID, GruppenIDs)
                .Where(k => k.Item2 != AccessLevelKontakt.NoAccess).ToDictionary(k => k.Item1, k => k.Item2);
            var ids = bücher.Keys.ToArray();
            return db.KontaktefilterReg.AsNoTracking()
                .Where(r => ids.Contains(r.KategorieID) && !r.Kategorie.TechDaten.Geloescht && !r.Kontakt.TechDaten.Geloescht)
                .Select(r => new { r.KategorieID, r.Kategorie.Bezeichnung, r.Kontakt.Anzeigename }).ToArray()
                .Select(r => (r.Anzeigename, $"Adressbuch „{r.Bezeichnung}“: {bücher[r.KategorieID].ToDescription()}")).ToArray();
        }

        /// <summary>
        /// This is only a visual class tho show right for the Check Rights bzw. Check Rights with Report 
        /// </summary>
        public class ShowRight
        {
            public string Name { get; set; }

            public string Grund { get; set; }

            /// <summary>
            /// Null leaves the name undecorated; assign a collection such as strikethrough to mark
            /// a right visually.
            /// </summary>
            public TextDecorationCollection Decoration { get; set; }

            /// <summary>
            /// Name and reason share the same default padding (4 left/right, 2 top/bottom), so a
            /// row's two cells line up unless one margin is changed on its own.
            /// </summary>
            public Thickness MarginName { get; set; } = new Thickness(4, 2, 4, 2);

            public Thickness MarginGrund { get; set; } = new Thickness(4, 2, 4, 2);
        }

        /// <summary>
        /// A row of the page Personenzugriff (see LoadPersonen): the person and its kind (one of the
        /// four flags), the responsibility and order type that reach it.
        /// </summary>
        internal class loadZTns
        {
            public int? Zuständigkeit;
            public int? Auftragsart;
            public string ZuständigkeitBei;
            public int TnID;
            public NameType Tn;
            public bool isTn = false;
            public bool isMa = false;
            public bool isMg = false;
            public bool isFa = false;
        }
        
        /// <summary>
        /// Change tracking is off because this model only displays rights and holds no edits to
        /// save.
        /// </summary>
        protected override bool ChangeTrackingEnabled => false;
    }
}
