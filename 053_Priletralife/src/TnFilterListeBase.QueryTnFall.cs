/*
 * Builds the LINQ queries behind a participant and case filter list. BuildQueryDo_TN and
 * BuildQueryDo_Fall switch on the settings' filter mode. They either replace the person query with
 * deleted records of the current mandant, or hand off to branch helpers that narrow the
 * registration query by status, group and measure. The ref parameters carry the state being
 * composed: Query and regQuery are the queries themselves, and GruppeFiltered records whether the
 * group condition is already applied. ShouldWait is set to true by the Standort-based branches.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

using Raldero.Infrastructure.UI;

using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;

namespace Priletra.life.data.Extensions
{
    public abstract partial class TnFilterListeBase<T> : ViewModelBase
    {
        /// <summary>
        /// Always appends the status predicate, built from the server date, the period and the
        /// status codes. The group predicate is appended only while GruppeFiltered is false. For
        /// example, the first call in a build adds status and group, and a second call with the
        /// same flag adds only status.
        /// </summary>
        private static IQueryable<Teilnahmeverlauf> FilterByStatusAndEvtlGroup(QlDataContext db, IQueryable<Teilnahmeverlauf> regQuery, DateTime time, ref bool GruppeFiltered, int[] Filterstatus, FilterSettings Settings, ZeitraumType Zeitraum)
        {
            // Nach Status filtern
            regQuery = regQuery.Where(BuildQueryDo_FilterByStatus(time, Zeitraum, Filterstatus));

            // Nach Gruppe filtern?
            if (GruppeFiltered == false)
            {
                // The flag is set before the group filter is appended. Because it is passed by
                // ref, the caller and any later call see it, so the group condition never appears
                // twice in one query.
                GruppeFiltered = true;
                regQuery = regQuery.Where(BuildQueryDo_FilterByGroup(db, Settings));
            }

            return regQuery;
        }

        /// <summary>
        /// Narrows only the registration query, by status and group. Query is passed through
        /// untouched so the signature matches the other branch builders.
        /// </summary>
        private void BuildQueryDo_TN_Fall_Standort(QlDataContext db, ref IQueryable<TnFilterListInternObject> Query, ref IQueryable<Teilnahmeverlauf> regQuery, ref bool GruppeFiltered, int[] Filterstatus, ref bool ShouldWait, FilterSettings Settings, ZeitraumType Zeitraum = null)
        {
            // Only the date part of the database server's time is used, so status checks compare
            // against the server's calendar day rather than a client clock.
            var time = db.ServerTime.Date;
            ShouldWait = true;

            // Filtern nach Status und Gruppe
            regQuery = FilterByStatusAndEvtlGroup(db, regQuery, time, ref GruppeFiltered, Filterstatus, Settings, Zeitraum);
        }

        /// <summary>
        /// The measure condition on AuftragID is appended after status and group. All three
        /// conditions combine as AND on regQuery.
        /// </summary>
        private void BuildQueryDo_TN_Fall_MassnahmeOhneStufe(QlDataContext db, ref IQueryable<TnFilterListInternObject> Query, ref IQueryable<Teilnahmeverlauf> regQuery, ref bool GruppeFiltered, int[] Filterstatus, ref bool ShouldWait, FilterSettings Settings, ZeitraumType Zeitraum = null)
        {
            var time = db.ServerTime.Date;
            ShouldWait = true;

            // Filtern nach Status und Gruppe
            regQuery = FilterByStatusAndEvtlGroup(db, regQuery, time, ref GruppeFiltered, Filterstatus, Settings, Zeitraum);

            // Nach Massnahme filtern
            regQuery = regQuery.Where(Auftrag => Auftrag.AuftragID == Settings.MassnahmeID);
        }

        /// <summary>
        /// Picks the narrowest branch the settings allow. With no MassnahmeID it filters only by
        /// status and group. With a MassnahmeID but no StufeID it matches AuftragID. Only when both
        /// are set does it use the MassnahmeStufe builder.
        /// </summary>
        private void BuildQueryDo_TN_Fall_Massnahme(QlDataContext db, ref IQueryable<TnFilterListInternObject> Query, ref IQueryable<Teilnahmeverlauf> regQuery, ref bool GruppeFiltered, int[] Filterstatus, ref bool ShouldWait, FilterSettings Settings, ZeitraumType Zeitraum = null)
        {
            // Solange es nach Massnahme und ohne Stufe geht, gehen wir den einfachen Weg
            // Im anderen Fall gehen wir den komplexen Weg über Auftragzuordnung
            if (Settings.MassnahmeID == null)
            {
                BuildQueryDo_TN_Fall_Standort(db, ref Query, ref regQuery, ref GruppeFiltered, Filterstatus, ref ShouldWait, Settings, Zeitraum);
            }
            else if (Settings.StufeID == null)
            {
                BuildQueryDo_TN_Fall_MassnahmeOhneStufe(db, ref Query, ref regQuery, ref GruppeFiltered, Filterstatus, ref ShouldWait, Settings, Zeitraum);
            }
            else
            {
                // Nach Massnahme/Stufe filtern
                BuildQueryDo_TN_Fall_MassnahmeStufe(db, ref Query, ref regQuery, ref GruppeFiltered, Filterstatus, ref ShouldWait, Settings, Zeitraum);
            }
        }

        private void BuildQueryDo_TN(QlDataContext db, ref IQueryable<TnFilterListInternObject> Query, ref IQueryable<Teilnahmeverlauf> regQuery, ref bool GruppeFiltered, int[] Filterstatus, ref bool ShouldWait, FilterSettings Settings, ZeitraumType Zeitraum = null)
        {
            // If FilterMode does not hold a FilterModeTn value, the as-cast yields null. No case
            // matches, so the default branch runs.
            switch (Settings.FilterMode as FilterModeTn?)
            {
                case FilterModeTn.Abwesend_100:
                    // In the deleted-records mode regQuery is set to null. Query is rebuilt from
                    // Teilnehmer flagged as deleted for the current mandant, projected to ID and
                    // name only.
                    regQuery = null;

                    Query = db.PersonenBase
                        .OfType<Teilnehmer>()
                        .Where(x => x.TechDaten.Geloescht == true && x.MandantenID == GetActMandant.ID)
                        .Select(x => new TnFilterListInternObject() { ID = x.ID, TnName = x.Name });
                    break;
                case FilterModeTn.Alle_02:
                    BuildQueryDo_TN_Fall_Alle(db, ref Query, ref regQuery, ref GruppeFiltered, Filterstatus, ref ShouldWait, Settings, Zeitraum);
                    break;
                case FilterModeTn.NachAusbildungsberuf_04:
                    // A null, empty or whitespace-only Ausbildungsberuf counts as no profession
                    // and takes the KeinAusbildungsberuf branch.
                    if (String.IsNullOrWhiteSpace(Settings.Ausbildungsberuf))
                        BuildQueryDo_TN_KeinAusbildungsberuf(db, ref Query, ref regQuery, ref GruppeFiltered, Filterstatus, ref ShouldWait, Settings, Zeitraum);
                    else
                        BuildQueryDo_TN_Ausbildungsberuf(db, ref Query, ref regQuery, ref GruppeFiltered, Filterstatus, ref ShouldWait, Settings, Zeitraum);
                    break;
                case FilterModeTn.MeineTeilnehmer_01:
                    // A null Zuständigkeit selects the branch for persons without
                    // responsibilities, not an unfiltered list.
                    if (Settings.Zuständigkeit == null)
                        BuildQueryDo_TN_Fall_KeineZustaendigkeiten(db, ref Query, ref regQuery, ref GruppeFiltered, Filterstatus, ref ShouldWait, Settings, Zeitraum);
                    else
                        BuildQueryDo_TN_Fall_Zustaendigkeiten(db, ref Query, ref regQuery, ref GruppeFiltered, Filterstatus, ref ShouldWait, Settings, Zeitraum);
                    break;
                case FilterModeTn.MeineMassnahmen_03:
                    BuildQueryDo_TN_Fall_Massnahme(db, ref Query, ref regQuery, ref GruppeFiltered, Filterstatus, ref ShouldWait, Settings, Zeitraum);
                    break;
                case FilterModeTn.NachRechtskreis_05:
                    BuildQueryDo_TN_Rechtskreis(db, ref Query, ref regQuery, ref GruppeFiltered, Filterstatus, ref ShouldWait, Settings, Zeitraum);
                    break;
                case FilterModeTn.NachMigrationshintergrund_06:
                    BuildQueryDo_TN_Migrationshintergrund(db, ref Query, ref regQuery, ref GruppeFiltered, Filterstatus, ref ShouldWait, Settings, Zeitraum);
                    break;
                case FilterModeTn.NachReha_07:
                    BuildQueryDo_TN_Reha(db, ref Query, ref regQuery, ref GruppeFiltered, Filterstatus, ref ShouldWait, Settings, Zeitraum);
                    break;
                default:
                    // An unknown mode keeps Query composable but makes it return no rows. regQuery
                    // is left as it came in.
                    Query = Query.Where(x => false);
                    break;
            }

        }

        private void BuildQueryDo_Fall(QlDataContext db, ref IQueryable<TnFilterListInternObject> Query, ref IQueryable<Teilnahmeverlauf> regQuery, ref bool GruppeFiltered, int[] Filterstatus, ref bool ShouldWait, FilterSettings Settings, ZeitraumType Zeitraum = null)
        {
            // Mirrors BuildQueryDo_TN for cases, using FilterModeFl and only the four modes cases
            // support. Any other value, or a null from the cast, falls to the empty-result
            // default.
            switch (Settings.FilterMode as FilterModeFl?)
            {
                case FilterModeFl.Abwesend_100:
                    regQuery = null;

                    // Cases are filtered through MandantID, whereas participants use MandantenID,
                    // so the two deleted-records queries are not interchangeable.
                    Query = db.PersonenBase
                        .OfType<Fälle>()
                        .Where(x => x.TechDaten.Geloescht == true && x.MandantID == GetActMandant.ID)
                        .Select(x => new TnFilterListInternObject() { ID = x.ID, TnName = x.Name });
                    break;
                case FilterModeFl.Alle_02:
                    BuildQueryDo_TN_Fall_Alle(db, ref Query, ref regQuery, ref GruppeFiltered, Filterstatus, ref ShouldWait, Settings, Zeitraum);
                    break;
                case FilterModeFl.MeineFälle_01:
                    if (Settings.Zuständigkeit == null)
                        BuildQueryDo_TN_Fall_KeineZustaendigkeiten(db, ref Query, ref regQuery, ref GruppeFiltered, Filterstatus, ref ShouldWait, Settings, Zeitraum);
                    else
                        BuildQueryDo_TN_Fall_Zustaendigkeiten(db, ref Query, ref regQuery, ref GruppeFiltered, Filterstatus, ref ShouldWait, Settings, Zeitraum);
                    break;
                case FilterModeFl.MeineMassnahmen_03:
                    BuildQueryDo_TN_Fall_Massnahme(db, ref Query, ref regQuery, ref GruppeFiltered, Filterstatus, ref ShouldWait, Settings, Zeitraum);
                    break;
                default:
                    Query = Query.Where(x => false);
                    break;
            }
        }

        /// <summary>
        /// When AlleTn reports that the given status codes cover all participants, regQuery is set
        /// to null. Otherwise status and group filters are applied as in the other branches. Unlike
        /// the Standort and Massnahme branches, ShouldWait is not set here.
        /// </summary>
        private void BuildQueryDo_MA_Alle(QlDataContext db, ref IQueryable<TnFilterListInternObject> Query, ref IQueryable<Teilnahmeverlauf> regQuery, ref bool GruppeFiltered, int[] Filterstatus, ref bool ShouldWait, FilterSettings Settings, ZeitraumType Zeitraum = null)
        {
            var time = db.ServerTime.Date;

            if (Settings.AlleTn(Filterstatus))
                regQuery = null;
            else
                // Filtern nach Status und Gruppe
                regQuery = FilterByStatusAndEvtlGroup(db, regQuery, time, ref GruppeFiltered, Filterstatus, Settings, Zeitraum);
        }
    }
}
