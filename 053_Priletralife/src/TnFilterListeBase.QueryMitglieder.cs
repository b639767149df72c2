/*
 * Narrows a query of filter-list entries down to members, first by membership status (active, no
 * longer active, or both) and then by the filter mode chosen in the settings. The result is passed
 * back through the ref parameter Query.
 */
using DevExpress.Xpf.Grid;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Infrastructure.UI;
using Raldero.Types;

using Raldero.Types.Enums;

using Raldero.Infrastructure.Core;
using Priletra.life.data.Extensions;



using System;

using System.Linq;
using System.Linq.Expressions;
using System.Windows;

namespace Priletra.life.data.Extensions;

#region Abstrakter ViewModelBoard
public abstract partial class TnFilterListeBase<T> : ViewModelBase
{
	private void BuildQueryDo_MG(QlDataContext db, ref IQueryable<TnFilterListInternObject> Query, ref IQueryable<Teilnahmeverlauf> regQuery
		, ref bool GruppeFiltered, Int32[] Filterstatus, ref bool ShouldWait
		, FilterSettings Settings, ZeitraumType Zeitraum = null)
	{
		// Both flags come from the selected status codes. If neither is selected, the query
		// matches nothing. If both are selected, status does not narrow the query here.
		var aktiv = Filterstatus.Contains((int)FilterKriterium.Aktiv);
		var beendet = Filterstatus.Contains((int)FilterKriterium.Nichtmehraktiv);
		var ReferenceDateFrom = Zeitraum?.Von ?? DateTime.Now;
		var ReferenceDateTo = Zeitraum?.Bis ?? DateTime.Now;
		// Zunächst Liste der Mitglieder in Abhängigkeit der Filterkriterien ermitteln:
		if (!aktiv && !beendet) Query = Query.Where(x => false);
		else if (!(aktiv && beendet))
		{
			// Only one status is selected at this point. For example, if only Nichtmehraktiv is
			// selected, aktiv is false, so a person stays only if they have a non-deleted
			// membership with IstAktiv false.
			Query = Query.Where(x => db.Mitgliedschaften.Where(
				m =>
					m.MitgliedPersonID == x.ID &&
					m.IstAktiv == aktiv &&
					!m.TechDaten.Geloescht).Select(
				m => m.ID).Any()
			);
		}
			// Keeps persons who have a non-deleted membership of the given kind (null means any
			// kind). The membership's own state decides which selected flag applies: an active
			// membership needs aktiv, and an inactive one needs beendet.
			var mitgliedschafLambda = new Func<Mitgliedschaftsarten?, IQueryable<TnFilterListInternObject>, IQueryable<TnFilterListInternObject>>(
				(mitgliedschaftsArt, query) =>
				{
					return query.Where(
						x => db.Mitgliedschaften.Where(
							m =>
								m.MitgliedPersonID == x.ID &&
								(mitgliedschaftsArt == null || m.Mitgliedschaftsart == (int?)mitgliedschaftsArt) &&
								(m.IstAktiv ? aktiv : beendet) &&
								(m.TechDaten.Geloescht != true)).Select(
							m => m.ID).Any()
				);
				}
			);
			// If FilterMode is not a FilterModeMG, the cast gives null, and no mode filter is
			// applied.
			switch (Settings.FilterMode as FilterModeMG?)
			{
				case null:
				case FilterModeMG.Mitgliedsdaten:
					break;
				case FilterModeMG.ReinMitgliedsdaten:
					// Replaces the query built so far instead of narrowing it. The new query takes
					// Mitglieder of the current mandant, filtered on the deletion flag.
					Query = db.PersonenBase.OfType<Mitglieder>().Where(
							x => x.TechDaten.Geloescht == true &&
							x.MandantID == GetActMandant.ID).Select(
							x => new TnFilterListInternObject()
							{
								ID = x.ID,
								TnName = x.Name
							}
							);
					break;
				case FilterModeMG.AdressdatenReg:
					// Without a site, this keeps persons with no non-deleted registered firm
					// address. With a site, it keeps those registered at that site.
					if (Settings.StandortID == null)
					{
						Query = Query.Where(
							x => !db.PersonenFirmenadressenReg.Where(
								m =>
									m.PersonID == x.ID &&
									m.TechDaten.Geloescht == false).
								Select(m => m.ID).Any()
						);
					}
					else
					{
						Query = Query.Where(
							x => db.PersonenFirmenadressenReg.Where(
								m =>
									m.PersonID == x.ID &&
									m.FirmenadresseID == Settings.StandortID &&
									m.TechDaten.Geloescht == false).Select(m => m.ID).Any()
						);
					}
					break;
				case FilterModeMG.TL_ALLE_MitgliedschaftMG:
					Query = mitgliedschafLambda(null, Query);
					break;
				case FilterModeMG.TL_MITGLIED_STATUS_MG:
					Query = mitgliedschafLambda(Raldero.Types.Enums.Mitgliedschaftsarten.MitStA, Query);
					break;
				case FilterModeMG.TL_FUEHRER_STATUS_MG:
					Query = mitgliedschafLambda(Raldero.Types.Enums.Mitgliedschaftsarten.MitFA, Query);
					break;
				case FilterModeMG.TL_PATE_STATUS_MG:
					Query = mitgliedschafLambda(Raldero.Types.Enums.Mitgliedschaftsarten.Pate, Query);
					break;
				case FilterModeMG.TL_PFLEGEELTERN_STATUS_MG:
					Query = mitgliedschafLambda(Raldero.Types.Enums.Mitgliedschaftsarten.Pflegeeltern, Query);
					break;
            }
		
	}
	}
#endregion
