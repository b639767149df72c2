/*
 * Keeps locally stored report and participant entries in step with the event statuses that the
 * view model reports, and turns loaded event rows into display entries. CreateEreignisse wraps
 * each loaded event, fills in its order name and sets rights for participant events.
 * CheckEmawBerichte and CheckEmawDaten look up each open entry's ID with
 * ViewModel.GetEreignisById. Status 13 marks the entry done and copies the transfer time; status
 * 14 clears it. Both methods then save, and either reload a page or notify the view so it shows
 * the new state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Priletra.Resources;
using Priletra.emaw.Core.emaw218;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;

namespace Priletra.life
{
	public abstract partial class PostfachPageBase : BasePage
	{
		/// <summary>
		/// Returns null when BezugIdUntyped is null, empty or whitespace; any other text goes to
		/// the Guid constructor, which throws FormatException if the text is not a GUID.
		/// </summary>
		private Guid? GetBezugID( EreignisTyp e )
		{
			if( !string.IsNullOrWhiteSpace( e.BezugIdUntyped ) )
				return new Guid( e.BezugIdUntyped );
			
			return default(Guid?);
		}

		/// <summary>
		/// Data is enumerated once. AuftragName, when given, is used as the order name for every
		/// event; otherwise each name is looked up in _emawMnData.
		/// </summary>
		private IEnumerable<EmawEreignis> CreateEreignisse(
			BackgroundWorker worker,
			IEnumerable<LoadEmawEreignis> Data,
			Dictionary<RoutedCommand, IEnumerable<int>> rights, bool GeloeschtTvTnOrAuftragOrNotEmawAktiv,
			Func<LoadEmawEreignis, EmawEreignis.EreignissType> Type,
			IEnumerable<LoadTnEmawData> tnData,
			string AuftragName = null )
		{
			List<EmawEreignis> list = new List<EmawEreignis>();
			
			foreach( LoadEmawEreignis ford in Data )
			{
				// On cancellation the partial list is dropped and an empty array is returned, so
				// callers never get a half-built result.
				if( worker.CancellationPending )
					return Array.Empty<EmawEreignis>();
				
				EmawEreignis emaw = new EmawEreignis( ViewModel, ford, Type( ford ), GeloeschtTvTnOrAuftragOrNotEmawAktiv );
				
				// Only events with a MassnahmeCoSachId get a name. The first visible _emawMnData
				// entry with the same ID supplies Anzeigename; the name stays null if _emawMnData
				// is null or nothing matches.
				if( emaw.MassnahmeCoSachId.HasValue )
					emaw.Auftrag = AuftragName ?? _emawMnData?.Where( ( x ) => x.Sichtbar && x.MassnahmeCoSachId == emaw.MassnahmeCoSachId.Value )
						          ?.Select( ( x ) => x.Anzeigename )?.FirstOrDefault();
				
				// Rights are set only for participant events; other event types keep whatever the
				// EmawEreignis constructor set.
				if( emaw.Type == EmawEreignis.EreignissType.Teilnehmer )
					SetRights( emaw, rights, tnData );
				
				list.Add( emaw );
			}
			
			return list;
		}

		/// <summary>
		/// Uses its own short-lived data context rather than the shared db, so it needs no dbLock.
		/// </summary>
		private void CheckEmawBerichte()
		{
			using( QlDataContext dataContext = ConnectionManager.NewDataContext( "CheckEmawBerichte", null ) )
			{
				// Set once any report is saved, so the page is reloaded only when something
				// changed.
				bool flag = false;
				var query = from t in dataContext.AghBerichte
				            where t.TechDaten.Geloescht == false 
				                  && t.Bericht.Erledigt == false
				                  && t.Bericht.ID != null
				            select t;
				// The array holds every result before the loop starts, so SaveChanges runs against
				// loaded objects rather than while the query is still being read. The Where
				// repeats the database filter in memory on the loaded rows.
				using( IEnumerator<AghBerichte> enumerator = query.ToArray()
					       .Where( ( AghBerichte t ) => t.TechDaten.Geloescht == false && !t.Bericht.Erledigt && t.Bericht.ID != null )
					       .GetEnumerator() )
				{
					while( enumerator.MoveNext() )
					{
						// Reports whose ID is unknown to the view model are skipped and left as
						// they are.
						LoadEmawEreignis loadEmawEreignis = ViewModel.GetEreignisById( enumerator.Current.Bericht.ID.Value );
						if( loadEmawEreignis == null )
							continue;
						
						// Status 13 marks the report done with the transfer time, status 14 clears
						// it, and any other status skips the save for this report.
						if( loadEmawEreignis.Status == 13 )
						{
							enumerator.Current.Bericht.Erledigt = true;
							enumerator.Current.Bericht.Datum = loadEmawEreignis.Uebertragungszeit;
						}
						else if( loadEmawEreignis.Status != 14 )
							continue;
						else
						{
							// The query only returns reports not yet done, so in practice this
							// branch just clears Datum, then saves.
							enumerator.Current.Bericht.Datum = default(DateTime?);
							enumerator.Current.Bericht.Erledigt = false;
						}
						
						// Saves after each changed report, not once at the end, so earlier changes
						// stay stored if a later lookup or save throws.
						dataContext.SaveChanges();
						flag = true;
					}
				}

				if( !flag )
					return;
				
				// At least one report changed, so AuftragFormularePage is marked to reload and
				// will show the new done flags.
				MustReload( typeof( AuftragFormularePage ), null );
			}
		}

		/// <summary>
		/// Checks the nine tracked steps of every stored row for registration tvid. Each step is
		/// looked at only if it is not done and has an ID.
		/// </summary>
		private void CheckEmawDaten( int tvid )
		{
			// The shared db is read into a local once, so the query and the later saves below use
			// the same context.
			QlDataContext localdb = db;
			IEnumerable<TeilnehmerEmawDaten> source;
			// The query runs under dbLock and ToArray loads it, so the loop below runs without the
			// lock. The lock is taken again only for each save.
			using( dbLock.EnterScope() )
				source = localdb.TeilnehmerEmawDaten.Where( t => t.RegistrierungID == tvid ).OrderByDescending( t => t.ID ).ToArray();
			
			foreach( TeilnehmerEmawDaten teilnehmerEmawDaten in source )
			{
				Guid? nullable;
				// Each block below handles one step. A missing event leaves the step unchanged.
				// For example, a step with an ID whose event has status 13 becomes done with Datum
				// set to Uebertragungszeit.
				if( !teilnehmerEmawDaten.RueckmeldungKontakt.Erledigt )
				{
					nullable = teilnehmerEmawDaten.RueckmeldungKontakt.ID;
					if( nullable.HasValue )
					{
						emawPostfachPageBaseViewModel pageBaseViewModel = ViewModel;
						nullable = teilnehmerEmawDaten.RueckmeldungKontakt.ID;
						LoadEmawEreignis ereignisById = 
							pageBaseViewModel.GetEreignisById( nullable.Value );
						
						if( ereignisById != null && ereignisById.Status == 13 )
						{
							teilnehmerEmawDaten.RueckmeldungKontakt.Erledigt = true;
							teilnehmerEmawDaten.RueckmeldungKontakt.Datum = ereignisById.Uebertragungszeit;
							NotifyRefreshEmawView();
						}
						else if( ereignisById != null && ereignisById.Status == 14 )
						{
							// Status 14 here clears the feedback ID and resets
							// RueckmeldungKontakt.Erledigt, which was already false to reach
							// this branch.
							teilnehmerEmawDaten.RueckmeldungKontakt.ID = default(Guid?);
							teilnehmerEmawDaten.RueckmeldungKontakt.Erledigt = false;
							NotifyRefreshEmawView();
						}
					}
				}
				// Differs from the other steps: a change marks ErgebnissePage for reload instead
				// of refreshing the view, and status 14 only clears the ID.
				if( !teilnehmerEmawDaten.FragebogenEsf.Erledigt )
				{
					nullable = teilnehmerEmawDaten.FragebogenEsf.ID;
					if(nullable.HasValue )
					{
						emawPostfachPageBaseViewModel pageBaseViewModel = ViewModel;
						nullable = teilnehmerEmawDaten.FragebogenEsf.ID;
						LoadEmawEreignis ereignisById = pageBaseViewModel.GetEreignisById( nullable.Value );
						if( ereignisById != null && ereignisById.Status == 13 )
						{
							teilnehmerEmawDaten.FragebogenEsf.Erledigt = true;
							teilnehmerEmawDaten.FragebogenEsf.Datum = ereignisById.Uebertragungszeit;
							MustReload( typeof( ErgebnissePage ), null );
						}
						else if( ereignisById != null && ereignisById.Status == 14 )
						{
							teilnehmerEmawDaten.FragebogenEsf.ID = default(Guid?);
							MustReload( typeof( ErgebnissePage ), null );
						}
					}
				}
				// Same check as above for the entry step, with a view refresh on either change.
				if( !teilnehmerEmawDaten.Eintritt.Erledigt )
				{
					nullable = teilnehmerEmawDaten.Eintritt.ID;
					if( nullable.HasValue )
					{
						emawPostfachPageBaseViewModel pageBaseViewModel = ViewModel;
						nullable = teilnehmerEmawDaten.Eintritt.ID;
						LoadEmawEreignis ereignisById = pageBaseViewModel.GetEreignisById( nullable.Value );
						if( ereignisById != null && ereignisById.Status == 13 )
						{
							teilnehmerEmawDaten.Eintritt.Erledigt = true;
							teilnehmerEmawDaten.Eintritt.Datum = ereignisById.Uebertragungszeit;
							NotifyRefreshEmawView();
						}
						else if( ereignisById != null && ereignisById.Status == 14 )
						{
							teilnehmerEmawDaten.Eintritt.Erledigt = false;
							teilnehmerEmawDaten.Eintritt.ID = default(Guid?);
							NotifyRefreshEmawView();
						}
					}
				}
				// Same check for the end of phase one.
				if( !teilnehmerEmawDaten.AsaPhase1Ende.Erledigt )
				{
					nullable = teilnehmerEmawDaten.AsaPhase1Ende.ID;
					if( nullable.HasValue )
					{
						emawPostfachPageBaseViewModel pageBaseViewModel = ViewModel;
						nullable = teilnehmerEmawDaten.AsaPhase1Ende.ID;
						LoadEmawEreignis ereignisById = pageBaseViewModel.GetEreignisById( nullable.Value );
						if( ereignisById != null && ereignisById.Status == 13 )
						{
							teilnehmerEmawDaten.AsaPhase1Ende.Erledigt = true;
							teilnehmerEmawDaten.AsaPhase1Ende.Datum = ereignisById.Uebertragungszeit;
							NotifyRefreshEmawView();
						}
						else if( ereignisById != null && ereignisById.Status == 14 )
						{
							teilnehmerEmawDaten.AsaPhase1Ende.ID = default(Guid?);
							teilnehmerEmawDaten.AsaPhase1Ende.Erledigt = false;
							NotifyRefreshEmawView();
						}
					}
				}
				// Same check for the exit step.
				if( !teilnehmerEmawDaten.Austritt.Erledigt )
				{
					nullable = teilnehmerEmawDaten.Austritt.ID;
					if( nullable.HasValue )
					{
						emawPostfachPageBaseViewModel pageBaseViewModel = ViewModel;
						nullable = teilnehmerEmawDaten.Austritt.ID;
						LoadEmawEreignis ereignisById = pageBaseViewModel.GetEreignisById( nullable.Value );
						if( ereignisById != null && ereignisById.Status == 13 )
						{
							teilnehmerEmawDaten.Austritt.Erledigt = true;
							teilnehmerEmawDaten.Austritt.Datum = ereignisById.Uebertragungszeit;
							NotifyRefreshEmawView();
						}
						else if( ereignisById != null && ereignisById.Status == 14 )
						{
							teilnehmerEmawDaten.Austritt.ID = default(Guid?);
							teilnehmerEmawDaten.Austritt.Erledigt = false;
							NotifyRefreshEmawView();
						}
					}
				}
				// Same check for the provider cancellation step. The three blocks that follow
				// repeat it for acceptance, early exit and non-start.
				if( !teilnehmerEmawDaten.AbsageTräger.Erledigt )
				{
					nullable = teilnehmerEmawDaten.AbsageTräger.ID;
					if( nullable.HasValue )
					{
						emawPostfachPageBaseViewModel pageBaseViewModel = ViewModel;
						nullable = teilnehmerEmawDaten.AbsageTräger.ID;
						LoadEmawEreignis ereignisById = pageBaseViewModel.GetEreignisById( nullable.Value );
						if( ereignisById != null && ereignisById.Status == 13 )
						{
							teilnehmerEmawDaten.AbsageTräger.Erledigt = true;
							teilnehmerEmawDaten.AbsageTräger.Datum = ereignisById.Uebertragungszeit;
							NotifyRefreshEmawView();
						}
						else if( ereignisById != null && ereignisById.Status == 14 )
						{
							teilnehmerEmawDaten.AbsageTräger.ID = default(Guid?);
							teilnehmerEmawDaten.AbsageTräger.Erledigt = false;
							NotifyRefreshEmawView();
						}
					}
				}
				if( !teilnehmerEmawDaten.ZusageTräger.Erledigt )
				{
					nullable = teilnehmerEmawDaten.ZusageTräger.ID;
					if( nullable.HasValue )
					{
						emawPostfachPageBaseViewModel pageBaseViewModel = ViewModel;
						nullable = teilnehmerEmawDaten.ZusageTräger.ID;
						LoadEmawEreignis ereignisById = pageBaseViewModel.GetEreignisById( nullable.Value );
						if( ereignisById != null && ereignisById.Status == 13 )
						{
							teilnehmerEmawDaten.ZusageTräger.Erledigt = true;
							teilnehmerEmawDaten.ZusageTräger.Datum = ereignisById.Uebertragungszeit;
							NotifyRefreshEmawView();
						}
						else if( ereignisById != null && ereignisById.Status == 14 )
						{
							teilnehmerEmawDaten.ZusageTräger.ID = default(Guid?);
							teilnehmerEmawDaten.ZusageTräger.Erledigt = false;
							NotifyRefreshEmawView();
						}
					}
				}
				if( !teilnehmerEmawDaten.AustrittVorzeitigTräger.Erledigt )
				{
					nullable = teilnehmerEmawDaten.AustrittVorzeitigTräger.ID;
					if( nullable.HasValue )
					{
						emawPostfachPageBaseViewModel pageBaseViewModel = ViewModel;
						nullable = teilnehmerEmawDaten.AustrittVorzeitigTräger.ID;
						LoadEmawEreignis ereignisById = pageBaseViewModel.GetEreignisById( nullable.Value );
						if( ereignisById != null && ereignisById.Status == 13 )
						{
							teilnehmerEmawDaten.AustrittVorzeitigTräger.Erledigt = true;
							teilnehmerEmawDaten.AustrittVorzeitigTräger.Datum = ereignisById.Uebertragungszeit;
							NotifyRefreshEmawView();
						}
						else if( ereignisById != null && ereignisById.Status == 14 )
						{
							teilnehmerEmawDaten.AustrittVorzeitigTräger.ID = default(Guid?);
							teilnehmerEmawDaten.AustrittVorzeitigTräger.Erledigt = false;
							NotifyRefreshEmawView();
						}
					}
				}
				if( !teilnehmerEmawDaten.NichtantrittTräger.Erledigt )
				{
					nullable = teilnehmerEmawDaten.NichtantrittTräger.ID;
					if( nullable.HasValue )
					{
						emawPostfachPageBaseViewModel pageBaseViewModel = ViewModel;
						nullable = teilnehmerEmawDaten.NichtantrittTräger.ID;
						LoadEmawEreignis ereignisById = pageBaseViewModel.GetEreignisById( nullable.Value );
						if( ereignisById != null && ereignisById.Status == 13 )
						{
							teilnehmerEmawDaten.NichtantrittTräger.Erledigt = true;
							teilnehmerEmawDaten.NichtantrittTräger.Datum = ereignisById.Uebertragungszeit;
							NotifyRefreshEmawView();
						}
						else if( ereignisById != null && ereignisById.Status == 14 )
						{
							teilnehmerEmawDaten.NichtantrittTräger.ID = default(Guid?);
							teilnehmerEmawDaten.NichtantrittTräger.Erledigt = false;
							NotifyRefreshEmawView();
						}
					}
				}
				// Runs for each row even if nothing changed. Saving and detaching under dbLock
				// keeps other users of the shared context out while this row is written and then
				// let go.
				using( dbLock.EnterScope() )
				{
					localdb.SaveChanges();
					localdb.Detach( teilnehmerEmawDaten );
				}
			}
		}
	}
}
