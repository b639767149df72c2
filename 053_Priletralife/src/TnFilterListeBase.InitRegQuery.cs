/*
 * Builds an unexecuted query of Teilnahmeverlauf rows whose own TechDaten.Geloescht flag is false,
 * narrowed by the filter mode, an optional StandortID and an optional list of ids. For
 * ImMeinStandort and ImGanzenMandant, each row is joined to its Auftraege record through AuftragID
 * and kept only if that record belongs to GetActMandant.ID and is not deleted. AlleMeine queries
 * the table without the join, and any other mode yields null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

using Raldero.Infrastructure.UI;
using Raldero.Types.Enums;



using Teilnahmeverlauf = Priletra.life.data.EntityClasses.Teilnahmeverlauf;

namespace Priletra.life.data.Extensions
{ 
    public abstract partial class TnFilterListeBase<T> : ViewModelBase
    {
        /// <summary>
        /// Nothing runs against the database here; the IQueryable is evaluated only when a caller
        /// enumerates it.
        /// </summary>
        private IQueryable<Teilnahmeverlauf> BuildQueryDo_InitRegQueryWithoutArchiviert(QlDataContext db, ZeitraumType Zeitraum, IEnumerable<int> TvIds, FilterSettings Settings)
        {
            // Stays null when Settings.Modus matches none of the handled modes, so callers receive
            // null rather than an empty query.
            IQueryable<Teilnahmeverlauf> qry = null;

            // Both modes take exactly the same path here; nothing below tells them apart.
            if (Settings.Modus == PersonenFilterMode.ImMeinStandort || Settings.Modus == PersonenFilterMode.ImGanzenMandant)
            {
                // A null StandortID drops the location condition, so every non-deleted Auftrag of
                // the current Mandant qualifies.
                if (Settings.StandortID == null)
                {
                    // A null TvIds means no id restriction, while an empty list keeps no rows
                    // because Contains is then false for every ID.
                    if (TvIds != null)
                        qry = (from Auftrag in db.Teilnahmeverlauf.OfType<Teilnahmeverlauf>()
                               join AuftragAuftrag in db.Auftraege.OfType<Auftraege>() on Auftrag.AuftragID equals AuftragAuftrag.ID
                               where (AuftragAuftrag.MandantenID == GetActMandant.ID
                                      && AuftragAuftrag.TechDaten.Geloescht == false
                                      && Auftrag.TechDaten.Geloescht == false
                                      && TvIds.Contains(Auftrag.ID))
                               select Auftrag);
                    else
                        qry = (from Auftrag in db.Teilnahmeverlauf.OfType<Teilnahmeverlauf>()
                               join AuftragAuftrag in db.Auftraege.OfType<Auftraege>() on Auftrag.AuftragID equals AuftragAuftrag.ID
                               where (AuftragAuftrag.MandantenID == GetActMandant.ID
                                      && AuftragAuftrag.TechDaten.Geloescht == false
                                      && Auftrag.TechDaten.Geloescht == false)
                               select Auftrag);
                }
                else if (TvIds != null)
                {
                    // The location condition compares the Auftrag's StandortID with the one in
                    // Settings, on top of the Mandant check.
                    qry = (from Auftrag in db.Teilnahmeverlauf.OfType<Teilnahmeverlauf>()
                           join AuftragAuftrag in db.Auftraege.OfType<Auftraege>() on Auftrag.AuftragID equals AuftragAuftrag.ID
                           where (AuftragAuftrag.MandantenID == GetActMandant.ID
                                  && AuftragAuftrag.StandortID == Settings.StandortID
                                  && AuftragAuftrag.TechDaten.Geloescht == false
                                  && Auftrag.TechDaten.Geloescht == false
                                  && TvIds.Contains(Auftrag.ID))
                           select Auftrag);
                }
                else
                {
                    qry = (from Auftrag in db.Teilnahmeverlauf.OfType<Teilnahmeverlauf>()
                           join AuftragAuftrag in db.Auftraege.OfType<Auftraege>() on Auftrag.AuftragID equals AuftragAuftrag.ID
                           where (AuftragAuftrag.MandantenID == GetActMandant.ID
                                  && AuftragAuftrag.StandortID == Settings.StandortID
                                  && AuftragAuftrag.TechDaten.Geloescht == false
                                  && Auftrag.TechDaten.Geloescht == false)
                           select Auftrag);
                }
            }
            else if (Settings.Modus == PersonenFilterMode.AlleMeine)
            {
                // This branch checks neither the Mandant nor the linked Auftrag's deletion flag,
                // only the row's own flag and, if given, TvIds.
                if (TvIds != null)
                    qry = db.Teilnahmeverlauf.OfType<Teilnahmeverlauf>().Where(Auftrag => Auftrag.TechDaten.Geloescht == false
                                                                                          && TvIds.Contains(Auftrag.ID));
                else
                    qry = db.Teilnahmeverlauf.OfType<Teilnahmeverlauf>().Where(Auftrag => Auftrag.TechDaten.Geloescht == false);
            }
            // Callers must handle a null result for unhandled modes.
            return qry;
        }
    }
}
