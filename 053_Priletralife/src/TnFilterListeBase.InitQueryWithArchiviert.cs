/*
 * Builds a database query listing the people of one subtype, chosen by the filter mode, as ID and
 * name pairs for the filter list. Each branch takes the shared person set, narrows it to one
 * subtype with OfType, and keeps only rows not marked deleted that belong to the current mandant.
 * When an ID list is given, it also keeps only those IDs. The result is still an unexecuted query,
 * so callers can add further clauses before anything reaches the database.
 */
using DevExpress.Mvvm.POCO;


using Priletra.life.data;
using Priletra.life.data.Extensions;



using System;
using System.Collections.Generic;

using System.Linq;
using System.Linq.Expressions;
using System.Windows;

namespace Priletra.life.data.Extensions
{
    public abstract partial class TnFilterListeBase<T> : Raldero.Infrastructure.UI.ViewModelBase
    {
        /// <summary>
        /// Picks one of four subtype queries from Settings.Modus and from whether TnIds is null,
        /// giving eight possible query shapes. Each shape projects to TnFilterListInternObject with
        /// only ID and TnName set. A mode outside the four handled ones throws
        /// NotImplementedException, so no query is returned for it.
        /// </summary>
        private IQueryable<TnFilterListeBase<T>.TnFilterListInternObject> BuildQueryDo_InitQueryWithArchiviert(QlDataContext db, IEnumerable<int> TnIds,TnFilterListeBase<T>.FilterSettings Settings) 
        { 
            // Every branch below either assigns this variable or throws, which is what lets the
            // return at the end compile without an initial value.
            IQueryable<TnFilterListInternObject> baseQuery;
            
            #region Tn-Query
            // The participant subtype exposes its mandant key as MandantenID, while the other
            // three subtypes use MandantID, so this branch cannot be merged with the others by
            // swapping the type alone.
            if (Settings.Modus == Raldero.Types.Enums.PersonenFilterMode.Teilnehmer)
            {

                // A null TnIds means no ID restriction, while an empty list matches nothing. For
                // example, TnIds {3, 7} returns at most two rows, and only if those IDs are
                // non-deleted participants of the current mandant. An ID of another subtype or
                // mandant is dropped silently.
                if (TnIds != null) baseQuery = db.PersonenBase.OfType<Priletra.life.data.EntityClasses.Teilnehmer>().Where(x => x.TechDaten.Geloescht == false && TnIds.Contains(x.ID) && x.MandantenID == this.GetActMandant.ID)
                                                        .Select(x => new TnFilterListInternObject()
                                                        {
                                                            ID = x.ID,
                                                            TnName = x.Name,
                                                        }
                                                     );
                else baseQuery = db.PersonenBase.OfType<Priletra.life.data.EntityClasses.Teilnehmer>().Where(x => x.TechDaten.Geloescht == false && x.MandantenID == this.GetActMandant.ID)
                                                        .Select(x => new TnFilterListInternObject()
                                                        {
                                                            ID = x.ID,
                                                            TnName = x.Name,
                                                        }
                                                     );
            }
            #endregion

            #region MA-Query
            else if (Settings.Modus == Raldero.Types.Enums.PersonenFilterMode.Mitarbeiter)
            {
                // Same pattern for the employee subtype: not deleted, matching MandantID, and
                // restricted to TnIds only when it is not null.
                if (TnIds != null) baseQuery = db.PersonenBase.OfType<Priletra.life.data.EntityClasses.Mitarbeiter>().Where(x => x.TechDaten.Geloescht == false && TnIds.Contains(x.ID) && x.MandantID == this.GetActMandant.ID)
                                        .Select(x => new TnFilterListInternObject()
                                        {
                                            ID = x.ID,
                                            TnName = x.Name,
                                        });
                else baseQuery = db.PersonenBase.OfType<Priletra.life.data.EntityClasses.Mitarbeiter>().Where(x => x.TechDaten.Geloescht == false && x.MandantID == this.GetActMandant.ID)
                                        .Select(x => new TnFilterListInternObject()
                                        {
                                            ID = x.ID,
                                            TnName = x.Name,
                                        });
                
            }
            #endregion

            #region Mitglieder-Query
            else if (Settings.Modus == Raldero.Types.Enums.PersonenFilterMode.Mitglieder)
            {
                // Same pattern for the member subtype, with an identical projection, so the caller
                // gets the same row shape whatever the mode.
                if (TnIds != null) baseQuery = db.PersonenBase.OfType<Priletra.life.data.EntityClasses.Mitglieder>().Where(x => x.TechDaten.Geloescht == false && TnIds.Contains(x.ID) && x.MandantID == this.GetActMandant.ID)
                                        .Select(x => new TnFilterListInternObject()
                                        {
                                            ID = x.ID,
                                            TnName = x.Name,
                                        });
                else baseQuery = db.PersonenBase.OfType<Priletra.life.data.EntityClasses.Mitglieder>().Where(x => x.TechDaten.Geloescht == false && x.MandantID == this.GetActMandant.ID)
                                        .Select(x => new TnFilterListInternObject()
                                        {
                                            ID = x.ID,
                                            TnName = x.Name,
                                        });
            }
            #endregion

            #region Kontakte-Query
            else if (Settings.Modus == Raldero.Types.Enums.PersonenFilterMode.Fälle)
            {
                // Cases mode queries the Fälle subtype.
                if (TnIds != null) baseQuery = db.PersonenBase.OfType<Priletra.life.data.EntityClasses.Fälle>().Where(x => x.TechDaten.Geloescht == false && TnIds.Contains(x.ID) && x.MandantID == this.GetActMandant.ID)
                                        .Select(x => new TnFilterListInternObject()
                                        {
                                            ID = x.ID,
                                            TnName = x.Name,
                                        });
                else baseQuery = db.PersonenBase.OfType<Priletra.life.data.EntityClasses.Fälle>().Where(x => x.TechDaten.Geloescht == false && x.MandantID == this.GetActMandant.ID)
                                        .Select(x => new TnFilterListInternObject()
                                        {
                                            ID = x.ID,
                                            TnName = x.Name,
                                        });
            }
            #endregion

            else { throw new NotImplementedException("unbekannter Personentyp"); }

            // The query is returned without being enumerated, so it runs only when the caller
            // iterates it, and it must run while db is still usable.
            return baseQuery;
        }
    }
}
