
/*
 * Builds participant filter queries against a data context that the derived class supplies, and
 * scores access rights by how broad they are. Derived classes provide the context factory, the
 * current user, the current client and the security settings through abstract members.
 * GetFilteredTvIDsOrderedByNameZeitraum calls BuildQuery, which calls BuildQueryAsync only when a
 * current client exists. BuildQueryAsync normalises the period, works out the status list and
 * passes the work to BuildQueryDo and BuildQueryFinalize according to the person mode. AfterFilter
 * and BeforeFilter do nothing by default, so subclasses can override them to adjust inputs or
 * results.
 */
using Raldero.Infrastructure.UI;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life.data.Extensions
{
    public abstract partial class TnFilterListeBase<T> : ViewModelBase
    {
        /// <summary>
        /// Time of the last responsibilities load; ReloadZuständigkeiten moves it back in time.
        /// </summary>
        private DateTime lastTnFilterZuständigkeitenload;
        /// <summary>
        /// GetGruppenIDs filters by this stored user ID, not by UserId.
        /// </summary>
        private int lastTnFilterZuständigkeitenUserID;
        private int lastTnFilterZuständigkeitenMandantID;
        private int?[] TnFilterZuständigkeiten;
        private int LastGruppenIdsCount;
        private int LastGruppenIdsHash;
        protected bool mustresume;

        protected abstract QlDataContext NewDb();
        protected abstract int UserId { get; }
        protected abstract bool UserIsClientAdmin { get; }
        protected abstract bool UserIsGlobalAdmin { get; }
        protected abstract Mandanten GetActMandant { get; }
        /// <summary>
        /// False both when there is no current client and when its ID is 0.
        /// </summary>
        protected bool HasActMandant => (GetActMandant?.ID ?? 0) != 0;
        protected abstract bool MandantDbSettingsEnableSecurity { get; }
        protected abstract bool MandantDbSettingsUseGroupResponsibilities { get; }

        /// <summary>
        /// static method for sorting a list of AccessRights by there user-context-quality, which specifies if a right should be assumed to be more important or not
        /// </summary>
        /// <param name="Right">The Right that sould be checked</param>
        /// <returns>returns a value that represents the userContext to be assigned</returns>
        [CLSCompliant(false)]
        public static uint SortRights(AccessRights Right)
        {
            uint r = 0;
            // Each unset scope adds a weight, so broader rights score higher; for example, a right
            // with only MandantID set and no dates scores 4000 + 8000 + 16000 + 600 = 28600 before
            // the level is applied.
            if (!Right.MandantID.HasValue) r += 2000;
            if (!Right.TeilnehmerfilterID.HasValue) r += 4000;
            // 1000 is added only when a responsibility is set but no job type is; without a
            // responsibility, 8000 is added instead.
            if (!Right.ZuständigkeitID.HasValue) r += 8000; else if (!Right.AuftragstypID.HasValue) r += 1000;
            if (!Right.PersonID.HasValue) r += 16000;

            if (!Right.Zeitraum.Von.HasValue) r += 300;
            if (!Right.Zeitraum.Bis.HasValue) r += 300;

            // For objects of type 20 the level raises the score, otherwise it lowers it; the
            // subtraction is unchecked, so r = 300 with level 500 wraps to 4294967096 instead of
            // throwing.
            if (Right.Object is not null && Right.Object.Objecttype == 20) r += (uint)Right.Level;
            else r = unchecked(r - (uint)Right.Level);

            return r;
        }

        public void ReloadZuständigkeiten()
        {
            // Backdates the last-load stamp by CacheTimeSec seconds.
            lastTnFilterZuständigkeitenload = DateTime.Now.AddSeconds(-CacheTimeSec);
        }


        protected virtual int[] GetGruppenIDs()
        {
            // Opens its own context and locks it, selects the category IDs of non-dynamic,
            // undeleted filters registered for lastTnFilterZuständigkeitenUserID, and materialises
            // them before the context is disposed.
            using var db = NewDb(); lock (db) return (from g in db.TeilnehmerfilterReg.OfType<TeilnehmerfilterReg>()
                          where g.PersonID == lastTnFilterZuständigkeitenUserID &&
                          g.Kategorie.IstDynamischerFilter == false &&
                          g.Kategorie.TechDaten.Geloescht == false
                          select g.KategorieID).ToArraySafe();
        }

        public int[] GetFilteredTvIDsOrderedByNameZeitraum(FilterSettings Settings, ZeitraumType Zeitraum, Raldero.Types.Enums.TnFilterStatusMode Mode, bool withArchiviert)
        {
            IEnumerable<TnFilterListInternQueryObject> res;
            using (var db = NewDb())
            {
                // The rows are materialised inside the using block because the context is disposed
                // afterwards; AfterFilter can then replace the array through its ref parameter.
                res = BuildQuery(Settings, db, Zeitraum, false, Mode, withArchiviert).ToArraySafe();
                AfterFilter(db, ref res, Settings, Zeitraum, Mode, withArchiviert);
            }
            // Sorts people by surname and then first name, expands each person into their
            // registration IDs in ascending order, and removes IDs that appear for more than one
            // person.
            return res.OrderBy(x => x.TnName.Nachname).ThenBy(x => x.TnName.Vorname).SelectMany(x => x.qRegIDs.ToArray().OrderBy(id => id)).Distinct().ToArray();
        }

        protected virtual IQueryable<TnFilterListInternQueryObject> BuildQuery(FilterSettings Settings, QlDataContext db = null, ZeitraumType Zeitraum = null,
            bool ExecuteAfterBuild = true, Raldero.Types.Enums.TnFilterStatusMode Mode = Raldero.Types.Enums.TnFilterStatusMode.ShowSelectedOnly, bool withArchiviert = false)
        {
            // Without a current client nothing is queried, and the empty result at the end is
            // returned.
            if (GetActMandant != null)
                if (Zeitraum != null)
                {
                    // With a period, the caller's context is passed through as given, even when it
                    // is null, and the query stays deferred.
                    var r = BuildQueryAsync(db, Zeitraum, Settings, Mode, withArchiviert).Item1;

                    if (r != null)
                        return r;
                }
                else if (db == null)
                    using (var tdb = NewDb())
                    {
                        // With neither a period nor a context, a temporary context is opened, so
                        // the rows are fetched into an array and returned as an in-memory
                        // queryable before that context is disposed.
                        var q = BuildQueryAsync(tdb, null, Settings, Mode, withArchiviert).Item1;

                        var queryRes = q?.ToArraySafe();
                        if (queryRes != null)
                            return queryRes.AsQueryable();
                    }
                else
                {
                    // The caller's context stays open, so the query is returned unexecuted.
                    var q = BuildQueryAsync(db, null, Settings, Mode, withArchiviert).Item1;
                    if (q != null)
                        return q;
                }

            // Used when there is no current client or when the query comes back null.
            return new TnFilterListInternQueryObject[0].AsQueryable();
        }

        protected Tuple<IQueryable<TnFilterListInternQueryObject>, bool, FilterSettings> BuildQueryAsync(QlDataContext db, object Obj, FilterSettings Settings)
        {
            return BuildQueryAsync(db, Obj, Settings, Raldero.Types.Enums.TnFilterStatusMode.ShowSelectedOnly, false);
        }
        protected Tuple<IQueryable<TnFilterListInternQueryObject>, bool, FilterSettings> BuildQueryAsync(QlDataContext db, object Obj, FilterSettings Settings, Raldero.Types.Enums.TnFilterStatusMode Mode, bool WithArchiviert)
        {
            // Obj must be null or a ZeitraumType, or the cast throws; a period with neither Von
            // nor Bis set is treated as no period.
            ZeitraumType Zeitraum = (ZeitraumType)Obj;
            if (Zeitraum != null)
                if (Zeitraum.Von == null)
                    if (Zeitraum.Bis == null)
                        Zeitraum = null;

            var ShouldWait = false;
            IQueryable<TnFilterListInternObject> qName = null;
            IQueryable<Teilnahmeverlauf> tvq = null;

            // each user uses the selected filtered state
            var Filterstatus = Mode switch
            {
                Raldero.Types.Enums.TnFilterStatusMode.ShowSelectedOnly => (Settings.Filterstatus).ToArray()
                , Raldero.Types.Enums.TnFilterStatusMode.ShowAll => typeof(Raldero.Types.Enums.TeilnahmestatusBase).GetEnumValues().Cast<int>().ToArray()
                , Raldero.Types.Enums.TnFilterStatusMode.QualyWebError => new int[1],

                _ => new int[0],
            };
            // For ShowAll the list covers every TeilnahmestatusBase value cast to int, for
            // QualyWebError it holds only status 0, and for unknown modes only the -1 remains.
            Filterstatus = Filterstatus.Concat(new[] { -1 }).ToArray(); // need a unique but unused int, because for Anyone(db) a EmptyArray is verry Process-buring

            switch (Settings.Modus)
            {
                case Raldero.Types.Enums.PersonenFilterMode.Teilnehmer:
                case Raldero.Types.Enums.PersonenFilterMode.Fälle:
                case Raldero.Types.Enums.PersonenFilterMode.Mitglieder:
                    {
                        // BuildQueryDo returns the name query together with the enrolment query,
                        // and it receives ShouldWait by reference.
                        var qNames = BuildQueryDo(db, Filterstatus, Settings, ref ShouldWait, WithArchiviert, Zeitraum);
                        qName = qNames.Item1;
                        tvq = qNames.Item2;
                    }

                    break;
                // Staff mode uses only the name query; no enrolment query is passed on.
                // Unknown modes leave both queries null.
                case Raldero.Types.Enums.PersonenFilterMode.Mitarbeiter: qName = BuildQueryDo(db, Filterstatus, Settings, ref ShouldWait, WithArchiviert, Zeitraum).Item1; tvq = null; break;
                default: break;
            }


            // The tuple's flag is always false, whatever ShouldWait ends up as, and the settings
            // are returned unchanged.
            return new Tuple<IQueryable<TnFilterListInternQueryObject>, bool, FilterSettings>(BuildQueryFinalize(db, qName, tvq, Settings, WithArchiviert), false, Settings);
        }

        /// <summary>
        /// Runs on the materialised rows while the context is still open; the default keeps them
        /// unchanged.
        /// </summary>
        protected virtual void AfterFilter(QlDataContext db, ref IEnumerable<TnFilterListInternQueryObject> Personen, FilterSettings Settings, ZeitraumType Zeitraum, Raldero.Types.Enums.TnFilterStatusMode Mode, bool WithArchiviert)
        {
        }


        /// <summary>
        /// The default leaves every ref argument as it was passed in.
        /// </summary>
        protected virtual void BeforeFilter(QlDataContext db, ref int[] Filterstatus, FilterSettings Settings, ref bool ShouldWait, bool WithArchiviert, ref bool GruppeFiltered, ref ZeitraumType Zeitraum, ref IEnumerable<int> TnIds, ref IEnumerable<int> TvIds)
        {

        }
    }
}
