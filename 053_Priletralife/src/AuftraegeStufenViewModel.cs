/*
 * Lists and counts the sections (Abschnitte) of an order. ApplyAuftrag binds an order, links each
 * section back to this view model and fills its participant counters from the database. AddStufe
 * counts a new section and re-sorts all sections by start date. Items always reads through
 * Auftrag, so replacing the order or its section collection changes what Items returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

using Ql;
using Raldero.Components.Rest;
using Raldero.Infrastructure;

using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

using Priletra.life.Infrastructure;

using Priletra.life.Components;

using DevExpress.Xpf.Grid;
using DevExpress.Mvvm;

using Microsoft.EntityFrameworkCore;
using Components = Raldero.Components;

namespace Priletra.life
{
  public class AuftraegeStufenViewModel : Raldero.Components.UI.ViewModelBase
	{
		public AuftraegeStufenViewModel()
		{
			ShowAbschnittStatistik = true;
		}

		public Content.Auftrag.Stammdaten.AuftragViewModel Auftrag
		{
			get => GetValue<Content.Auftrag.Stammdaten.AuftragViewModel>();
			set => SetValue<Content.Auftrag.Stammdaten.AuftragViewModel>(value);
		}

		public bool ShowAbschnittStatistik
		{
			get => GetValue<bool>();
			set => SetValue<bool>(value);
		}


		internal async void ApplyAuftrag(Content.Auftrag.Stammdaten.AuftragViewModel auftrag)
		{
			// Set before counting, because CalcTnCountAsync reads IsInge to decide whether to fill
			// the funded and unfunded counters.
			this.IsInge = auftrag.Typ.InGeUnterstuetzung;
			this.Auftrag = auftrag;
			
			foreach(var x in Items)
			{
				x.Parent = this;

				// Sections are counted one after another, and the caller of this async void method
				// does not wait for them.
				await CalcTnCountAsync(x);
			}

			// Items has no setter, so after Auftrag changes its change must be announced here.
			RaisePropertyChanged(nameof(Items));
		}

		public ObservableCollection<AuftraegeStufenEntryViewModel> Items
		{
			get => Auftrag?.Abschnitte;
		}

		internal async void AddStufe(AuftraegeStufenEntryViewModel Item)
		{
			this.Items.Add(Item);
			// Last() is still the item just added, because Reorder runs only after the count.
			await CalcTnCountAsync(Items.Last());
			Reorder();
		}

		internal void RemoveStufe(AuftraegeStufenEntryViewModel Item)
		{
			this.Items.Remove(Item);
		}

		public bool IsInge
		{
			get => GetValue<bool>();
			private set => SetValue<bool>(value);
		}

		async Task CalcTnCountAsync(AuftraegeStufenEntryViewModel Item)
		{
			// Sections with ID 0 are not yet stored, so there is nothing to count and their
			// counters keep their previous values. The count is taken with the statistics hidden
			// as well, because deleting a section checks Eingebucht.
			if(Item.DbEntry.ID != 0)
			{
				await using var db = ConnectionManager.NewDataContext(nameof(CalcTnCountAsync));

				// Stage rows whose own record, registration and participant are all undeleted;
				// only the IDs are loaded.
				var Stufen = await db.TeilnahmeverlaufsStufen
				.Where(d => d.TechDaten.Geloescht == false
					&& d.Registrierung.TechDaten.Geloescht == false
					&& d.Registrierung.Teilnehmer.TechDaten.Geloescht == false
					&& d.AuftraegeStufenID == Item.DbEntry.ID)
				.Select(d => new { d.ID, d.TeilnahmeverlaufID })
				.ToArrayAsync();

				var TnvIDs = Stufen
				.Select(d => d.TeilnahmeverlaufID)
				.Distinct()
				.ToList();

				var Tnv = await db.Teilnahmeverlauf
				.Where(d => TnvIDs.Contains(d.ID)
					&& d.TechDaten.Geloescht == false
					&& d.Teilnehmer.TechDaten.Geloescht == false)
				.Select(d => new { d.ID, d.Status, d.DebitorID }).ToArrayAsync();

				// Counts stage rows, not distinct progress records, so two stage rows on one
				// progress record add 2.
				Item.Eingebucht = Stufen.Length;
				if (Item.Eingebucht > 0)
				{
					// A stage row whose progress record was filtered out as deleted counts in
					// neither the status 0 nor the status 4 total.
					int cAktiv = Stufen.Where(d => Tnv.Where(c => c.ID == d.TeilnahmeverlaufID).FirstOrDefault()?.Status == 0).Count();
					int cWartend = Stufen.Where(d => Tnv.Where(c => c.ID == d.TeilnahmeverlaufID).FirstOrDefault()?.Status == 4).Count();

					Item.UpdateEingebuchtAktivWartend(cAktiv, cWartend);
					
					if (IsInge)
					{
						// These count distinct progress records, so their sum can differ from
						// Eingebucht.
						Item.EingebuchtGefördert = Tnv.Where(d => d.DebitorID != null).Count();
						Item.EingebuchtUngefördert = Tnv.Where(d => d.DebitorID == null).Count();
					}
				}
			}
		}

		internal void Reorder()
		{
			// A section without a start date sorts as if it started today. For example, sections
			// starting yesterday, undated and tomorrow keep that order. A new collection replaces
			// Abschnitte, so views bound to the old instance do not see it.
			this.Auftrag.Abschnitte = new ObservableCollection<AuftraegeStufenEntryViewModel>(Items.OrderBy(d => d.Zeitraum.Von ?? DateTime.Now.Date).ToArray());
			Changed(nameof(Items));
		}

		protected override bool ChangeTrackingEnabled => false;
	}
}
