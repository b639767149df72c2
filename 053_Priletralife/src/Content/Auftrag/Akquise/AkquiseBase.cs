/*
 * Lists the acquisition entries of the active order and prints them. AkquisePageViewModel keeps
 * one of two list view models in Data, which LoadData picks by order type, and takes its action
 * menu from that list. Printing reads the entry ids from the list in Data and reloads those
 * entities from a new context. It then fetches the linked companies and contact persons in batches
 * through UserSettingsSupport and wraps everything in one of two print-model sets.
 * UserSettingsSupport holds no state beyond its two loader objects, and each call opens and
 * disposes its own context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

using DevExpress.Xpf.Core;

using Microsoft.EntityFrameworkCore;

using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Printing;
using Priletra.life.Types.Entities;
using Priletra.life.UserSettings.MyOutlook;
using Priletra.life.XpfControls.ModalDialog;
using Priletra.Resources;

using Raldero.Components.ActionMenu;
using Raldero.Components.BaseClasses;
using Raldero.Components.UI;
using Raldero.Types.Enums;
using Priletra.life.Auftragsdaten;

using Priletra.life.Content.Auftrag.Akquise.Models;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Priletra.life.data;
using Priletra.life.Reporting;
using Priletra.life.Auftragsdaten.Models;
using Priletra.life.Content.Auftrag.Akquise;
using Raldero.Components;
using Priletra.life.infrastructure;

namespace Priletra.life.Content.Auftrag.Akquise
{
	/// <summary>
	/// Overrides that give the generic base its concrete item view model, edit model and item list
	/// for plain acquisitions.
	/// </summary>
	public class AkquiseDataViewModel : AkquiseBaseDataViewModel<AkquisitionViewModel>
	{
		protected override AkquisitionViewModel CreateNewViewModel(data.EntityClasses.Akquise newDbItem)
		{
			return new AkquisitionViewModel(newDbItem);
		}

		protected override AkquisitionEditViewModel<AkquisitionViewModel> CreateEditViewModel(AkquisitionViewModel dataItem)
		{
			return new AkquisitionEditViewModel<AkquisitionViewModel>(dataItem);
		}

		/// <summary>
		/// Wraps each entity in array order and replaces Items with a new collection instead of
		/// adding to the old one; an empty array gives an empty list.
		/// </summary>
		protected override void InitializeItems(data.EntityClasses.Akquise[] dbItems)
		{
			var items = new System.Collections.ObjectModel.ObservableCollection<AkquisitionViewModel>();
			foreach (var item in dbItems.Select(i => new AkquisitionViewModel(i)))
				items.Add(item);

			Items = items;
		}
	}

	public class AkquisePageViewModel : ViewModelBase, ISupportsActionMenu, ISupportPrinting
	{
		public PrintDocument PrintDocument { get; set; } = PrintDocument.VAkquise;
	public PrintDataTypes PrintDataType { get; set; } = PrintDataTypes.Auftrag;
		/// <summary>
		/// Data starts as a list model that has not been loaded; LoadData replaces it with a loaded
		/// one.
		/// </summary>
		public AkquisePageViewModel()
		{
			Data = new AkquiseDataViewModel();
		}

		public object Data
		{
			get => GetValue<object>();
			set => SetValue(value);
		}

		public void LoadData()
		{
			var id = AuftragContainer.AktivAuftragID;

			// Any of the three ASP order types gets the ASA list and a print sub-id, and every
			// other type gets the plain list with the sub-id cleared; GetPrintDataAsync later
			// reads that sub-id to choose the print model.
			if (AuftragContainer.IsAuftragstyp(Auftragstyp.AspAsaVbO) || AuftragContainer.IsAuftragstyp(Auftragstyp.ASP) || AuftragContainer.IsAuftragstyp(Auftragstyp.AspAsaVbU))
			{
				var dataviewModel = new AkquiseAsaDataViewModel();
				dataviewModel.LoadData(new Raldero.Infrastructure.Messages.LoadEventMessage(this, Raldero.Infrastructure.Messages.LoadReasons.GridView));
				this.PrintSubId = 323140;

				Data = dataviewModel;
			}
			else
			{
				var dataviewModel = new AkquiseDataViewModel();
				dataviewModel.LoadData(new Raldero.Infrastructure.Messages.LoadEventMessage(this, Raldero.Infrastructure.Messages.LoadReasons.GridView));
				this.PrintSubId = null;

				Data = dataviewModel;
			}

			// Raised after Data is replaced so the listener can reread ActionMenuItems, which now
			// come from the new list; with no handler set, nothing happens.
			UpdateActionMenuItems?.Invoke(this);
		}

		protected override bool ChangeTrackingEnabled => false;

		public ActionItemBase[] ActionMenuItems => GetActionItems();

		/// <summary>
		/// This is a direct cast: a Data that does not implement ISupportsActionMenu throws
		/// InvalidCastException, and a null Data gives null items.
		/// </summary>
		private ActionItemBase[] GetActionItems()
		{
			return ((ISupportsActionMenu)Data)?.ActionMenuItems;
		}

		public ActionItemBase[] ContextMenuItems => [];

		public Action<ISupportsActionMenu> UpdateActionMenuItems { get; set; }
		public int? PrintSubId { get; set; }
		public bool OneTimeDefinitionRequest { get; set; }
		public bool IsExport { get; set; }

		/// <summary>
		/// Builds the tree of navigation names for the entity data provider. "Einträge" is the root
		/// with five plain children, AusbBetrieb goes two levels deeper (HA and KA each to
		/// Anschrift, plus Adressen), and AusbBetriebAp and Referenznummern are added last.
		/// </summary>
		public EntityDataProvider.NavigationProperties GetPrintNavigationParameter()
		{
			var result = new EntityDataProvider.NavigationProperties("Einträge")
			{
				"Name",
				"Kommunikation",
				"Anschrift",
				"Bedarfsträger",
				"BedarfsträgerAp"
			};

			var betrieb = result.Add("AusbBetrieb");
			betrieb.Add("HA").Add("Anschrift");
			betrieb.Add("KA").Add("Anschrift");
			betrieb.Add("Adressen");

			result.Add("AusbBetriebAp");

			result.Add("Referenznummern");

			return result;
		}

		public Dictionary<string, object> GetPrintVariables()
		{
			return new()
			{
				{ "Auftrag", AuftragContainer.AktivAuftragName }
			};
		}

		public async Task<object> GetPrintDataAsync()
		{
			await using var db = new QlDataContext();

			// Copies the list's current entries. A Data of any other type gives no ids, so every
			// query below returns an empty array and an empty print set is returned.
			AkquisitionViewModel[] items = Data switch
			{
				AkquiseDataViewModel akquise => [.. akquise.Items],
				AkquiseAsaDataViewModel akquiseAsa => [.. akquiseAsa.Items],
				_ => []
			};

			var ids = items.Select(d => d.Id).ToArray();

			// Only VAkquise with a sub-id set, which LoadData sets for the ASA list, builds
			// Asaflex print models. Any other document, or a null sub-id, takes the default
			// branch. The two branches differ only in the print-model types they create.
			switch (PrintDocument)
			{
				case PrintDocument.VAkquise when PrintSubId != null:
					{
						var data = await db.Akquise
							.Include(a => a.Referenznummern)
							.Where(a => ids.Contains(a.ID))
							.ToArrayAsync();

						var aufträgedebitorenIds = data
							.Select(a => a.DebitorID)
							.ToArray();

						var referenznummern = await db.AuftraegeDebitoren
							.Include(r => r.Debitor.Referenznummern)
							.Where(r => aufträgedebitorenIds.Contains(r.ID))
							.ToArrayAsync();

						// Company and contact ids come from the stored entities, with null ids
						// dropped, so each lookup below queries only ids that exist.
						var AusbBetriebIds = data
							.Select(a => a.EnhancedProps.AusbBetriebId)
							.Where(id => id != null)
							.Select(id => id.Value)
							.ToList();

						var AusbBetriebApIds = data
							.Select(a => a.EnhancedProps.AusbBetriebApId)
							.Where(id => id != null)
							.Select(id => id.Value)
							.ToList();

						var DebitorApIds = data
							.Select(a => a.DebitorApID)
							.Where(id => id != null)
							.Select(id => id.Value)
							.ToList();

						// Three batch queries are awaited one after another, and each opens its
						// own context apart from db.
						var betriebe = await UserSettingsSupport.StammdatenFirma.GetForCollectionAsync(AusbBetriebIds);

						var betriebeAp = await UserSettingsSupport.StammdatenPerson.GetForCollectionAsync(AusbBetriebApIds);

						var debitorAp = await UserSettingsSupport.StammdatenPerson.GetForCollectionAsync(DebitorApIds);

						// Each entity is matched to its list entry by ID, and that entry's ids
						// pick the company (by Kontakt.ID) and the persons (by ID). The loaded
						// sets follow the stored entity, but the match keys follow the view model;
						// for example, an entry whose view model holds AusbBetriebId 7 while the
						// entity stores 5 gets null for the company.
						return new AkquisitionAsaflexPrintModels([.. data.Select(d => new AkquisitionAsaflexPrintModel(d, betriebe.FirstOrDefault(b => b.Kontakt.ID == items.FirstOrDefault(s => s.Id == d.ID)?.AusbBetriebId), betriebeAp.FirstOrDefault(b => b.ID == items.FirstOrDefault(s => s.Id == d.ID)?.AusbBetriebApId), debitorAp.FirstOrDefault(b => b.ID == items.FirstOrDefault(s => s.Id == d.ID)?.BedarfsträgerApId)))]);
					}
				default:
					{
						var data = await db.Akquise
							.Include(a => a.Referenznummern)
							.Where(a => ids.Contains(a.ID))
							.ToArrayAsync();

						var aufträgedebitorenIds = data
							.Select(a => a.DebitorID)
							.ToArray();

						var referenznummern = await db.AuftraegeDebitoren
							.Include(r => r.Debitor.Referenznummern)
							.Where(r => aufträgedebitorenIds.Contains(r.ID))
							.ToArrayAsync();

						var AusbBetriebIds = data
							.Select(a => a.EnhancedProps.AusbBetriebId)
							.Where(id => id != null)
							.Select(id => id.Value)
							.ToList();

						var AusbBetriebApIds = data
							.Select(a => a.EnhancedProps.AusbBetriebApId)
							.Where(id => id != null)
							.Select(id => id.Value)
							.ToList();

						var DebitorApIds = data
							.Select(a => a.DebitorApID)
							.Where(id => id != null)
							.Select(id => id.Value)
							.ToList();

						var betriebe = await UserSettingsSupport.StammdatenFirma.GetForCollectionAsync(AusbBetriebIds);

						var betriebeAp = await UserSettingsSupport.StammdatenPerson.GetForCollectionAsync(AusbBetriebApIds);

						var debitorAp = await UserSettingsSupport.StammdatenPerson.GetForCollectionAsync(DebitorApIds);

						return new AkquisitionPrintModels([.. data.Select(d => new AkquisitionPrintModel(d, betriebe.FirstOrDefault(b => b.Kontakt.ID == items.FirstOrDefault(s => s.Id == d.ID)?.AusbBetriebId), betriebeAp.FirstOrDefault(b => b.ID == items.FirstOrDefault(s => s.Id == d.ID)?.AusbBetriebApId), debitorAp.FirstOrDefault(b => b.ID == items.FirstOrDefault(s => s.Id == d.ID)?.BedarfsträgerApId)))]);
					}
			}
		}
		public void BeforeDesignExecute(object sender, BeforeDesignEventArgs e)
		{
		}

		/// <summary>
		/// There is nothing to prepare before printing, so this returns a completed task and an
		/// awaiting caller continues at once.
		/// </summary>
		public Task BeforePrintExecute(object sender, Priletra.life.Printing.BeforePrintEventArgs e)
		{
			return Task.CompletedTask;
		}

		public void AfterPrintExecute(object sender, AfterPrintEventArgs e)
		{
		}

		public void PrintFinished(object sender, EventArgs e)
		{
		}
	}
}

namespace Priletra.life.Content.Auftrag.Akquise
{
	/// <summary>
	/// Master data (companies and their contact persons) of a list's entries, each kind loaded in one
	/// query for all the ids the list holds. Written from its caller, the acquisition list's print.
	/// </summary>
	internal static class UserSettingsSupport
	{
		public static readonly Firmen StammdatenFirma = new();
		public static readonly Personen StammdatenPerson = new();

		internal class Firmen
		{
			/// <summary>The companies with their addresses.</summary>
			public async Task<AusbBetriebModel[]> GetForCollectionAsync(IEnumerable<int> IDs)
			{
				// Opens a fresh context per call that is disposed on return. The read is
				// untracked, includes the addresses, and filters with one Contains query; empty
				// ids give an empty array.
				await using var db = ConnectionManager.NewDataContext(nameof(Firmen));
				var Kontakte = await db.Kontakte.AsNoTracking().Include(k => k.Adressen).Where(k => IDs.Contains(k.ID)).ToArrayAsync();
				// Each company is paired with an array copy of its addresses, so the model does
				// not hold the entity's own collection.
				return Kontakte.Select(k => new AusbBetriebModel { Kontakt = k, Adressen = [.. k.Adressen] }).ToArray();
			}
		}

		internal class Personen
		{
			/// <summary>The contact persons.</summary>
			public async Task<KontakteAnsprechpartner[]> GetForCollectionAsync(IEnumerable<int> IDs)
			{
				await using var db = ConnectionManager.NewDataContext(nameof(Personen));
				// Same pattern for contact persons: one untracked query per call in its own
				// context, with no related data included.
				return await db.KontakteAnsprechpartner.AsNoTracking().Where(p => IDs.Contains(p.ID)).ToArrayAsync();
			}
		}
	}
}
