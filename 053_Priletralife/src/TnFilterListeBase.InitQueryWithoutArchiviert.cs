
/*
 * Builds a query that lists persons of one kind, chosen by the filter mode, as ID and name pairs.
 * Each branch keeps only rows that are neither deleted nor archived and that belong to the current
 * mandant. A branch can also narrow the rows to a given set of IDs. The query runs only when the
 * caller enumerates it, not when this method returns.
 */
using Raldero.Infrastructure.UI;
using Priletra.life.data.EntityClasses;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Raldero.Types.Enums;


namespace Priletra.life.data.Extensions
{
	public abstract partial class TnFilterListeBase<T>: ViewModelBase
	{


		/// <summary>
		/// Each mode has two branches that differ only in the ID condition, so any change to the
		/// shared filter must be repeated in all eight queries.
		/// </summary>
		private IQueryable<TnFilterListInternObject> BuildQueryDo_InitQueryWithoutArchiviert(QlDataContext db,
		  IEnumerable<int> TnIds, FilterSettings Settings)
		{
			switch (Settings.Modus)
			{
				// TN
				case PersonenFilterMode.Teilnehmer:
					// A null list means no ID restriction, while an empty list makes Contains
					// false for every row, so the query returns nothing; for example TnIds = {4,
					// 7} yields at most persons 4 and 7.
					if (TnIds != null)
						{
						return
						from x in db.PersonenBase.OfType<Teilnehmer>()
						where
						  x.TechDaten.Geloescht == false &&
						  x.TechDaten.Archiviert == false &&
						  TnIds.Contains(x.ID) &&
						  x.MandantenID == GetActMandant.ID
						select new TnFilterListInternObject
						{
							// Only ID and name are copied into the result object; no other person
							// data reaches the caller.
							ID = x.ID,
							TnName = x.Name
						};

					}
					else
						{
						return
						from x in db.PersonenBase.OfType<Teilnehmer>()
						where
						  x.TechDaten.Geloescht == false &&
						  x.TechDaten.Archiviert == false && x.MandantenID == GetActMandant.ID
						select new TnFilterListInternObject
						{
							ID = x.ID,
							TnName = x.Name
						};
					}

				// MA
				case PersonenFilterMode.Mitarbeiter:
					// Staff and the later branches filter on MandantID, whereas the participant
					// branch above uses MandantenID, as each entity class names it.
					if (TnIds != null)
						{
						return
						from x in db.PersonenBase.OfType<Mitarbeiter>()
						where
						  x.TechDaten.Geloescht == false &&
						  x.TechDaten.Archiviert == false &&
						  TnIds.Contains(x.ID) &&
						  x.MandantID == GetActMandant.ID
						select new TnFilterListInternObject
						{
							ID = x.ID,
							TnName = x.Name
						};
					}
					else
						{
						return
						from x in db.PersonenBase.OfType<Mitarbeiter>()
						where
						  x.TechDaten.Geloescht == false &&
						  x.TechDaten.Archiviert == false && x.MandantID == GetActMandant.ID
						select new TnFilterListInternObject
						{
							ID = x.ID,
							TnName = x.Name
						};
					}

				// MG
				case PersonenFilterMode.Mitglieder:
					if (TnIds != null)
						{
						return
						from x in db.PersonenBase.OfType<Mitglieder>()
						where
						  x.TechDaten.Geloescht == false &&
						  x.TechDaten.Archiviert == false &&
						  TnIds.Contains(x.ID) &&
						  x.MandantID == GetActMandant.ID
						select new TnFilterListInternObject
						{
							ID = x.ID,
							TnName = x.Name
						};
					}
					else
						{
						return
						from x in db.PersonenBase.OfType<Mitglieder>()
						where
						  x.TechDaten.Geloescht == false &&
						  x.TechDaten.Archiviert == false && x.MandantID == GetActMandant.ID
						select new TnFilterListInternObject
						{
							ID = x.ID,
							TnName = x.Name
						};
					}

				// Fälle
				case PersonenFilterMode.Fälle:
					if (TnIds != null)
						{
						return
						from x in db.PersonenBase.OfType<Fälle>()
						where
						  x.TechDaten.Geloescht == false &&
						  x.TechDaten.Archiviert == false &&
						  TnIds.Contains(x.ID) &&
						  x.MandantID == GetActMandant.ID
						select new TnFilterListInternObject
						{
							ID = x.ID,
							TnName = x.Name
						};
					}
					else
						{
						return
						from x in db.PersonenBase.OfType<Fälle>()
						where
						  x.TechDaten.Geloescht == false &&
						  x.TechDaten.Archiviert == false && x.MandantID == GetActMandant.ID
						select new TnFilterListInternObject
						{
							ID = x.ID,
							TnName = x.Name
						};
					}
				// Any other mode value ends here with an exception instead of an empty query.
				default:
					throw new NotImplementedException("unbekannter Personentyp");
			}
		}
	}

}
