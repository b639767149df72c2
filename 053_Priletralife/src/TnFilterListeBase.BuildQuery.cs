using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Infrastructure.UI;
using Raldero.Types.Enums;

namespace Priletra.life.data.Extensions
{
    /// <summary>
    /// Status values of the member filter (Filterstatus of FilterModeMG): active or no longer
    /// active memberships, the two values AlleTn checks for members.
    /// </summary>
    public enum FilterKriterium
    {
        Aktiv = TeilnahmestatusBase.Heute,
        Nichtmehraktiv = TeilnahmestatusBase.Nachhinein,
    }

    /// <summary>
    /// The query steps the other parts call: the frame (BuildQueryDo, BuildQueryFinalize), the
    /// status and group conditions on enrolments and the participant/case filter kinds.
    /// </summary>
    public abstract partial class TnFilterListeBase<T> : ViewModelBase
    {
        /// <summary>
        /// Builds the person query and the enrolment query for Settings.Modus. A null enrolment
        /// query means the persons are not limited by enrolments.
        /// </summary>
        private Tuple<IQueryable<TnFilterListInternObject>, IQueryable<Teilnahmeverlauf>> BuildQueryDo(QlDataContext db, int[] Filterstatus, FilterSettings Settings, ref bool ShouldWait, bool WithArchiviert, ZeitraumType Zeitraum)
        {
            var GruppeFiltered = false;
            IEnumerable<int> TnIds = null, TvIds = null;
            BeforeFilter(db, ref Filterstatus, Settings, ref ShouldWait, WithArchiviert, ref GruppeFiltered, ref Zeitraum, ref TnIds, ref TvIds);

            var Query = WithArchiviert
                ? BuildQueryDo_InitQueryWithArchiviert(db, TnIds, Settings)
                : BuildQueryDo_InitQueryWithoutArchiviert(db, TnIds, Settings);

            // Enrolments of persons, limited to the chosen location when one is set.
            var regQuery = BuildQueryDo_InitRegQueryWithoutArchiviert(db, Zeitraum, TvIds, Settings);
            if (regQuery == null)
            {
                regQuery = db.Teilnahmeverlauf.Where(tv => tv.TechDaten.Geloescht == false);
                if (TvIds != null) regQuery = regQuery.Where(tv => TvIds.Contains(tv.ID));
                if (Settings.StandortID != null) regQuery = regQuery.Where(tv => tv.Auftrag.StandortID == Settings.StandortID);
            }

            switch (Settings.Modus)
            {
                case PersonenFilterMode.Teilnehmer:
                    BuildQueryDo_TN(db, ref Query, ref regQuery, ref GruppeFiltered, Filterstatus, ref ShouldWait, Settings, Zeitraum);
                    break;
                case PersonenFilterMode.Fälle:
                    BuildQueryDo_Fall(db, ref Query, ref regQuery, ref GruppeFiltered, Filterstatus, ref ShouldWait, Settings, Zeitraum);
                    break;
                case PersonenFilterMode.Mitglieder:
                    // Members are filtered by their memberships, not by enrolments.
                    regQuery = null;
                    BuildQueryDo_MG(db, ref Query, ref regQuery, ref GruppeFiltered, Filterstatus, ref ShouldWait, Settings, Zeitraum);
                    break;
                case PersonenFilterMode.Mitarbeiter:
                    BuildQueryDo_MA_Alle(db, ref Query, ref regQuery, ref GruppeFiltered, Filterstatus, ref ShouldWait, Settings, Zeitraum);
                    break;
            }

            return Tuple.Create(Query, regQuery);
        }

        /// <summary>
        /// Joins persons and enrolments: with an enrolment query only persons with a matching
        /// enrolment stay, and RegIDs are those enrolments; without one, RegIDs are all
        /// non-deleted enrolments of the person.
        /// </summary>
        private IQueryable<TnFilterListInternQueryObject> BuildQueryFinalize(QlDataContext db, IQueryable<TnFilterListInternObject> qName, IQueryable<Teilnahmeverlauf> tvq, FilterSettings Settings, bool WithArchiviert)
        {
            if (qName == null) return null;

            if (tvq == null)
                return qName.Select(x => new TnFilterListInternQueryObject
                {
                    ID = x.ID,
                    TnName = x.TnName,
                    qRegIDs = db.Teilnahmeverlauf.Where(tv => tv.TeilnehmerID == x.ID && tv.TechDaten.Geloescht == false).Select(tv => tv.ID).ToList().AsQueryable(),
                });

            return qName.Where(x => tvq.Any(tv => tv.TeilnehmerID == x.ID))
                .Select(x => new TnFilterListInternQueryObject
                {
                    ID = x.ID,
                    TnName = x.TnName,
                    qRegIDs = tvq.Where(tv => tv.TeilnehmerID == x.ID).Select(tv => tv.ID).ToList().AsQueryable(),
                });
        }

        /// <summary>
        /// An enrolment matches when its status is one of Filterstatus. With a period it must also
        /// overlap the period; without one, "Heute" (5) matches enrolments running at time.
        /// </summary>
        private static Expression<Func<Teilnahmeverlauf, bool>> BuildQueryDo_FilterByStatus(DateTime time, ZeitraumType Zeitraum, int[] Filterstatus)
        {
            var heute = Filterstatus.Contains((int)TeilnahmestatusBase.Heute);
            if (Zeitraum != null)
            {
                var von = Zeitraum.Von ?? DateTime.MinValue;
                var bis = Zeitraum.Bis ?? DateTime.MaxValue;
                return tv => Filterstatus.Contains(tv.Status)
                             && (tv.Zeitraum.Von == null || tv.Zeitraum.Von <= bis)
                             && (tv.Zeitraum.Bis == null || tv.Zeitraum.Bis >= von);
            }
            return tv => Filterstatus.Contains(tv.Status)
                         || (heute && tv.Zeitraum.Von <= time && (tv.Zeitraum.Bis == null || tv.Zeitraum.Bis >= time));
        }

        /// <summary>
        /// With a group (TnGroupID) only enrolments of that group stay: the enrolment itself or,
        /// for a group entry without enrolment, the person.
        /// </summary>
        private static Expression<Func<Teilnahmeverlauf, bool>> BuildQueryDo_FilterByGroup(QlDataContext db, FilterSettings Settings)
        {
            var gruppe = Settings.TnGroupID;
            if (gruppe == null) return tv => true;
            return tv => db.TeilnehmerfilterReg.Any(g => g.KategorieID == gruppe
                                                         && (g.TeilnahmeverlaufID == tv.ID || (g.TeilnahmeverlaufID == null && g.PersonID == tv.TeilnehmerID)));
        }

        /// <summary>
        /// All persons of the kind: with every status chosen the enrolments do not limit the list.
        /// </summary>
        private void BuildQueryDo_TN_Fall_Alle(QlDataContext db, ref IQueryable<TnFilterListInternObject> Query, ref IQueryable<Teilnahmeverlauf> regQuery, ref bool GruppeFiltered, int[] Filterstatus, ref bool ShouldWait, FilterSettings Settings, ZeitraumType Zeitraum = null)
        {
            var time = db.ServerTime.Date;
            if (Settings.AlleTn(Filterstatus) && Settings.TnGroupID == null)
                regQuery = null;
            else
                regQuery = FilterByStatusAndEvtlGroup(db, regQuery, time, ref GruppeFiltered, Filterstatus, Settings, Zeitraum);
        }

        private void BuildQueryDo_TN_Fall_MassnahmeStufe(QlDataContext db, ref IQueryable<TnFilterListInternObject> Query, ref IQueryable<Teilnahmeverlauf> regQuery, ref bool GruppeFiltered, int[] Filterstatus, ref bool ShouldWait, FilterSettings Settings, ZeitraumType Zeitraum = null)
        {
            var time = db.ServerTime.Date;
            ShouldWait = true;

            regQuery = FilterByStatusAndEvtlGroup(db, regQuery, time, ref GruppeFiltered, Filterstatus, Settings, Zeitraum);

            // Nach Massnahme und Stufe filtern (Stufen des Teilnahmeverlaufs)
            regQuery = regQuery.Where(tv => tv.AuftragID == Settings.MassnahmeID
                                            && db.TeilnahmeverlaufsStufen.Any(s => s.TeilnahmeverlaufID == tv.ID
                                                                                   && s.AuftraegeStufenID == Settings.StufeID
                                                                                   && s.TechDaten.Geloescht == false));
        }

        private void BuildQueryDo_TN_Ausbildungsberuf(QlDataContext db, ref IQueryable<TnFilterListInternObject> Query, ref IQueryable<Teilnahmeverlauf> regQuery, ref bool GruppeFiltered, int[] Filterstatus, ref bool ShouldWait, FilterSettings Settings, ZeitraumType Zeitraum = null)
        {
            var time = db.ServerTime.Date;
            regQuery = FilterByStatusAndEvtlGroup(db, regQuery, time, ref GruppeFiltered, Filterstatus, Settings, Zeitraum);
            var beruf = Settings.Ausbildungsberuf;
            regQuery = regQuery.Where(tv => db.BerufsdatenAusbildungen.Any(a => a.TeilnahmeverlaufID == tv.ID && a.TechDaten.Geloescht == false && a.Ausbildungsberuf == beruf));
        }

        private void BuildQueryDo_TN_KeinAusbildungsberuf(QlDataContext db, ref IQueryable<TnFilterListInternObject> Query, ref IQueryable<Teilnahmeverlauf> regQuery, ref bool GruppeFiltered, int[] Filterstatus, ref bool ShouldWait, FilterSettings Settings, ZeitraumType Zeitraum = null)
        {
            var time = db.ServerTime.Date;
            regQuery = FilterByStatusAndEvtlGroup(db, regQuery, time, ref GruppeFiltered, Filterstatus, Settings, Zeitraum);
            regQuery = regQuery.Where(tv => !db.BerufsdatenAusbildungen.Any(a => a.TeilnahmeverlaufID == tv.ID && a.TechDaten.Geloescht == false && a.Ausbildungsberuf != null && a.Ausbildungsberuf != ""));
        }

        private void BuildQueryDo_TN_Rechtskreis(QlDataContext db, ref IQueryable<TnFilterListInternObject> Query, ref IQueryable<Teilnahmeverlauf> regQuery, ref bool GruppeFiltered, int[] Filterstatus, ref bool ShouldWait, FilterSettings Settings, ZeitraumType Zeitraum = null)
        {
            var time = db.ServerTime.Date;
            regQuery = FilterByStatusAndEvtlGroup(db, regQuery, time, ref GruppeFiltered, Filterstatus, Settings, Zeitraum);
            var rechtskreis = Settings.RechtskreisFilter;
            Query = Query.Where(x => db.TeilnehmerInfos.Any(i => i.TeilnehmerID == x.ID && i.Rechtskreis == rechtskreis));
        }

        /// <summary>
        /// A missing value in TeilnehmerInfos counts as "no migration background".
        /// </summary>
        private void BuildQueryDo_TN_Migrationshintergrund(QlDataContext db, ref IQueryable<TnFilterListInternObject> Query, ref IQueryable<Teilnahmeverlauf> regQuery, ref bool GruppeFiltered, int[] Filterstatus, ref bool ShouldWait, FilterSettings Settings, ZeitraumType Zeitraum = null)
        {
            var time = db.ServerTime.Date;
            regQuery = FilterByStatusAndEvtlGroup(db, regQuery, time, ref GruppeFiltered, Filterstatus, Settings, Zeitraum);
            var migration = Settings.MigrationFilter;
            Query = Query.Where(x => db.TeilnehmerInfos.Any(i => i.TeilnehmerID == x.ID && i.Migrationshintergrund == true) == migration);
        }

        /// <summary>
        /// A missing value in TeilnehmerInfos counts as "no rehabilitation case".
        /// </summary>
        private void BuildQueryDo_TN_Reha(QlDataContext db, ref IQueryable<TnFilterListInternObject> Query, ref IQueryable<Teilnahmeverlauf> regQuery, ref bool GruppeFiltered, int[] Filterstatus, ref bool ShouldWait, FilterSettings Settings, ZeitraumType Zeitraum = null)
        {
            var time = db.ServerTime.Date;
            regQuery = FilterByStatusAndEvtlGroup(db, regQuery, time, ref GruppeFiltered, Filterstatus, Settings, Zeitraum);
            var reha = Settings.RehaFilter;
            Query = Query.Where(x => db.TeilnehmerInfos.Any(i => i.TeilnehmerID == x.ID && i.RehaFall == true) == reha);
        }

        /// <summary>
        /// "Meine": enrolments the user is responsible for, of any kind.
        /// </summary>
        private void BuildQueryDo_TN_Fall_KeineZustaendigkeiten(QlDataContext db, ref IQueryable<TnFilterListInternObject> Query, ref IQueryable<Teilnahmeverlauf> regQuery, ref bool GruppeFiltered, int[] Filterstatus, ref bool ShouldWait, FilterSettings Settings, ZeitraumType Zeitraum = null)
        {
            var time = db.ServerTime.Date;
            ShouldWait = true;
            regQuery = FilterByStatusAndEvtlGroup(db, regQuery, time, ref GruppeFiltered, Filterstatus, Settings, Zeitraum);
            var zust = GetTnFilterZuständigkeiten(db);
            regQuery = regQuery.Where(tv => zust.Contains(tv.ID));
        }

        /// <summary>
        /// "Meine" with a kind of responsibility: enrolments where the user holds that responsibility.
        /// </summary>
        private void BuildQueryDo_TN_Fall_Zustaendigkeiten(QlDataContext db, ref IQueryable<TnFilterListInternObject> Query, ref IQueryable<Teilnahmeverlauf> regQuery, ref bool GruppeFiltered, int[] Filterstatus, ref bool ShouldWait, FilterSettings Settings, ZeitraumType Zeitraum = null)
        {
            var time = db.ServerTime.Date;
            ShouldWait = true;
            regQuery = FilterByStatusAndEvtlGroup(db, regQuery, time, ref GruppeFiltered, Filterstatus, Settings, Zeitraum);
            var user = UserId;
            var art = Settings.Zuständigkeit;
            regQuery = regQuery.Where(tv => db.TeilnehmerZustaendigkeiten.Any(z => z.TeilnahmeverlaufID == tv.ID
                                                                                   && z.MitarbeiterID == user
                                                                                   && z.ZustaendigkeitID == art
                                                                                   && z.TechDaten.Geloescht == false));
        }

        /// <summary>
        /// The enrolment ids the user is responsible for (own responsibilities and, with group
        /// responsibilities switched on, those of the user's groups). Kept for CacheTimeSec per user
        /// and client; ReloadZuständigkeiten or another group set loads them again.
        /// </summary>
        private int?[] GetTnFilterZuständigkeiten(QlDataContext db)
        {
            var user = UserId;
            var mandant = GetActMandant?.ID ?? 0;
            var cached = TnFilterZuständigkeiten != null
                         && lastTnFilterZuständigkeitenUserID == user
                         && lastTnFilterZuständigkeitenMandantID == mandant
                         && lastTnFilterZuständigkeitenload.AddSeconds(CacheTimeSec) > DateTime.Now;
            // GetGruppenIDs reads the groups of lastTnFilterZuständigkeitenUserID.
            lastTnFilterZuständigkeitenUserID = user;
            var gruppen = MandantDbSettingsUseGroupResponsibilities ? GetGruppenIDs() : Array.Empty<int>();
            var hash = gruppen.Aggregate(17, (h, id) => unchecked(h * 31 + id));
            if (cached && LastGruppenIdsCount == gruppen.Length && LastGruppenIdsHash == hash)
                return TnFilterZuständigkeiten;

            var ids = db.TeilnehmerZustaendigkeiten
                .Where(z => z.MitarbeiterID == user && z.TechDaten.Geloescht == false)
                .Select(z => (int?)z.TeilnahmeverlaufID).ToArraySafe();
            if (gruppen.Length > 0)
                ids = ids.Concat(db.TeilnehmerfilterReg.Where(g => gruppen.Contains(g.KategorieID) && g.TeilnahmeverlaufID != null)
                                     .Select(g => g.TeilnahmeverlaufID).ToArraySafe()).ToArray();

            TnFilterZuständigkeiten = ids.Distinct().ToArray();
            lastTnFilterZuständigkeitenMandantID = mandant;
            LastGruppenIdsCount = gruppen.Length;
            LastGruppenIdsHash = hash;
            lastTnFilterZuständigkeitenload = DateTime.Now;
            return TnFilterZuständigkeiten;
        }
    }
}
