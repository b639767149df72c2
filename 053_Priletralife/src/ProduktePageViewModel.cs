/*
 * Drives the product page. It holds the loaded products and product groups and keeps a filtered
 * array of the products valid on a reference date, narrowed to one group when a group is selected.
 * It also runs the add/edit dialog for groups. Products come from LoadProdukte, which runs on a
 * BackgroundWorker and reports groups and the fiscal year as progress, and they are handed over
 * through ApplyProducts. AddProdukt, RemoveProdukt, the reference date and the selected group each
 * rebuild the filter. Saving a group opens a new database context for each attempt and asks the
 * user whether to retry when it fails. ProduktGruppeEditViewModel only wraps the group shown in
 * the dialog.
 */
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using Microsoft.EntityFrameworkCore;
using NLog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Windows.Data;

using Qualalix.Ifx.WPF.Dialogs;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Priletra.life.Resources;

using Raldero.Components.UI;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life
{
	public class ProduktePageViewModel : ViewModelBase, ISupportServices
	{
		/// <summary>
		/// These two commands are shared by every group dialog, and EditGroupByDialog switches on
		/// their ids: OK is the default button and Cancel the cancel button.
		/// </summary>
		internal readonly UICommand OkDialogCommand;
		internal readonly UICommand CancelDialogCommand;

		public ObservableCollection<Produkte> SelectedItems { get; private set; } = new ObservableCollection<Produkte>();

		public ProduktePageViewModel()
		{
			// This runs before the collections exist. InvalidateProductFilter returns early while
			// Produkte is null, so this first date change builds no filter.
			this.ResetReferenceDate();

			this.OkDialogCommand = new UICommand
			{
				Id = MessageResult.OK,
				Caption = Strings.ButtonTextSaveAndClose,
				IsCancel = false,
				IsDefault = true,
			};

			this.CancelDialogCommand = new UICommand
			{
				Id = MessageResult.Cancel,
				Caption = Strings.ButtonTextCancelAndDiscard,
				IsCancel = true,
				IsDefault = false,
			};

			this.IntializeCollections();
		}

		private void IntializeCollections()
		{
			this.Produkte = new ObservableCollection<Produkte>();
			this.ProduktGruppen = new ObservableCollection<ProduktGruppeViewModel>();

			// Each collection serves as its own lock, so WPF bindings can follow changes made from
			// other threads.
			BindingOperations.EnableCollectionSynchronization(this.ProduktGruppen, this.ProduktGruppen);
			BindingOperations.EnableCollectionSynchronization(this.Produkte, this.Produkte);
		}

		public ObservableCollection<Produkte> Produkte { get; set; }

		public DateTime ReferenceDate
		{
			get => this.GetValue<DateTime>();
			set => this.SetValue(value, this.OnReferenceDateChanged);
		}

		private void OnReferenceDateChanged()
		{
			this.InvalidateProductFilter();
		}

		private int? _WirtschaftsjahrID;
		/// <summary>
		/// Die Referenz-ID zu Wirtschafsjahr für das das Produkt gültig sein soll.
		/// </summary>
		public int? WirtschaftsjahrID
		{
			get => _WirtschaftsjahrID;
			set
			{
				_WirtschaftsjahrID = value;
				this.Changed("WirtschaftsjahrID");
			}
		}

		/// <summary>
		/// Null until the first filter run, and replaced as a whole array on each rebuild, never
		/// modified in place.
		/// </summary>
		Produkte[] produkteFiltered;
		public Produkte[] ProdukteFiltered
		{
			get => this.produkteFiltered;
		}

		/// <summary>
		/// The page's load: reports each product group of the client and of all clients, then the
		/// client's fiscal year holding the day (else its latest), and returns the groups' products
		/// with their changes, none deleted. Null when the worker is cancelled.
		/// </summary>
		internal static Produkte[] LoadProdukte(data.QlDataContext db, System.ComponentModel.BackgroundWorker worker, int ClientId, DateTime Day)
		{
			// Takes the groups of this client or of no client that are not deleted, sorted by
			// name. Cancellation is checked before each group is reported, and each report passes
			// progress 0 with the entity as user state.
			var Gruppen = db.Produktgruppen.Where(x => (x.MandantenID == ClientId || x.MandantenID == null) && x.TechDaten.Geloescht == false).OrderBy(x => x.Bezeichnung).ToArray();
			foreach (var Gruppe in Gruppen)
			{
				if (worker.CancellationPending) return null;
				worker.ReportProgress(0, Gruppe);
			}

			var Jahre = db.Wirtschaftsjahre.Where(x => x.MandantID == ClientId && x.TechDaten.Geloescht == false).OrderByDescending(x => x.Zeitraum.Bis).ToArray();
			// Years are sorted by Bis descending. When no year contains Day, the first element,
			// the one ending latest, is used, and an empty list reports nothing.
			var Jahr = Jahre.FirstOrDefault(x => x.Zeitraum.Von <= Day && x.Zeitraum.Bis >= Day) ?? Jahre.FirstOrDefault();
			if (Jahr != null)
				worker.ReportProgress(0, Jahr);

			if (worker.CancellationPending) return null;
			// Contains over the group ids limits the products to the reported groups.
			var GruppenIDs = Gruppen.Select(x => x.ID).ToArray();
			return db.Produkte.Where(x => GruppenIDs.Contains(x.ProduktgruppenID) && x.TechDaten.Geloescht == false).OrderBy(x => x.Bezeichnung).ToArray();
		}

		internal void AddProdukt(Produkte Entry)
		{
			this.Produkte.Add(Entry);
			// Rebuilding the filter lets a new product show up in ProdukteFiltered when its
			// validity contains the reference date and it matches the selected group.
			this.InvalidateProductFilter();
		}

		internal void RemoveProdukt(Produkte Entry)
		{
			this.Produkte.Remove(Entry);
			this.InvalidateProductFilter();
		}

		public ObservableCollection<ProduktGruppeViewModel> ProduktGruppen { get; set; }

		private Produkte _SelectedItem;
		public Produkte SelectedItem
		{
			get => this._SelectedItem;
			set
			{
				this._SelectedItem = value;
				this.Changed("SelectedItem");
			}
		}

		private ProduktGruppeViewModel _SelectedGruppe;
		public ProduktGruppeViewModel SelectedGruppe
		{
			get => this._SelectedGruppe;
			set
			{
				this._SelectedGruppe = value;
				this.Changed("SelectedGruppe");
			
				// Changing the group refilters the products. With null, products of every group
				// are shown.
				this.InvalidateProductFilter();
			}
		}

		private ProduktGruppeViewModel _SelectedZielGruppe;
		public ProduktGruppeViewModel SelectedZielGruppe
		{
			get => this._SelectedZielGruppe;
			set
			{
				this._SelectedZielGruppe = value;
				this.Changed("SelectedZielGruppe");
			}
		}

		public void StartAddGroup(ProduktGruppeViewModel NewEntry = null)
		{
			// Without a template, a blank group bound to the active client is edited. With a
			// template, its values are copied with Id 0 and fresh TechDaten, and OriginalItem
			// becomes a new empty entity with ID 0, so saving treats the copy as an addition.
			if (NewEntry == null)
			{
				NewEntry = new ProduktGruppeViewModel(new Produktgruppen()
				{
					MandantenID = MainModule.ActMandant.ID
				});
			}
			else
			{
				NewEntry = new ProduktGruppeViewModel(NewEntry.OriginalItem)
				{
					Id = 0,
					TechDaten = new data.ValueTypeClasses.TechDatenType(),
					OriginalItem = new Produktgruppen()
					{
						MandantenID = MainModule.ActMandant.ID
					}
				};
			}

			this.EditGroupByDialog("Gruppe hinzufügen", NewEntry);
		}

		public void StartEditGroup(ProduktGruppeViewModel Entry)
		{
			this.EditGroupByDialog("Gruppe bearbeiten", Entry);
		}


		public async void EditGroupByDialog(string Title, ProduktGruppeViewModel Entry)
		{
			// The dialog service must be registered under this name beforehand through
			// RegisterDialogService.
			IDialogService Dialog = this.ServiceContainer.GetService<IDialogService>("ProduktGruppeEditDialog");

			ProduktGruppeEditViewModel EditItem = new ProduktGruppeEditViewModel(Entry);

			do
			{
				this.ClearBusy();
				var dialogresult = Dialog.ShowDialog(dialogCommands: new[] { this.OkDialogCommand, this.CancelDialogCommand }, title: Title, viewModel: EditItem);
				switch (dialogresult.Id)
				{
					case MessageResult.OK:
						this.SetBusy("Gruppe wird gespeichert...");
						if (await UpdateGroupItemAsync(Entry))
						{
							this.ClearBusy();
							break;
						}
						// A failed save that the user chose not to retry reopens the dialog with
						// the edited values. Continue jumps to the while(true) check, and
						// ClearBusy runs at the top of the loop.
						continue;
					case MessageResult.Cancel:
						// Cancel reverts the group's edited values before the loop ends.
						Entry.RestoreOriginalValues();
						break;
					default:
						break;
				}

				break; //Kommt man hierher dann muss auch abgebrochen werden
			}
			while (true);
		}

		#region DI-Verwendung
		private async Task<bool> UpdateGroupItemAsync(ProduktGruppeViewModel Item)
		{
			Produktgruppen DbEntry = Item.OriginalItem;
			// An entity with ID 0 counts as new and is itself added to the context. An existing
			// group is reloaded by id, and the edits are written onto that fresh copy.
			bool IsAdding = DbEntry.ID == 0;
			bool Retry = false;

			do
			{
				try
				{
					await using (var db = ConnectionManager.NewDataContext())
					{
						Produktgruppen DbItem;
						if (IsAdding)
						{
							//beim neu hinzufügen wird nur noch mit diesem Item gearbeitet git 3936
							DbItem = DbEntry;
							db.Produktgruppen.Add(DbEntry);
						}
						else
						{
							DbItem = await db.Produktgruppen.SingleAsync(b => b.ID == DbEntry.ID);
						}

						Item.WriteValues(DbItem);

						// Timestamp, user acronym and save happen only when the context reports
						// changes. An edit that changes nothing still returns true without
						// writing.
						if (db.HasChanges())
						{
							DbItem.TechDaten.GeaendertDatum = DateTime.Now;
							DbItem.TechDaten.GeaendertUser = IdentityManager.User.Acronym;
							await db.SaveChangesAsync();
							Log.Info($"Produktgruppe {(IsAdding ? "hinzugefügt" : "aktualisiert")}: ID {Item.Id}");

							// Rereading the saved row lets a key assigned on save reach Id, and
							// that row becomes the new OriginalItem.
							Item.ReadValues(DbItem);
							Item.OriginalItem = DbItem;

							// Only new groups are appended and selected, and selecting one also
							// refilters the products to it.
							if (IsAdding)
							{
								this.ProduktGruppen.Add(Item);
								this.SelectedGruppe = Item;
							}

						}

						return true;
					}
				}
				catch (Exception ex)
				{
					Log.Info("ProduktePageViewModel::UpdateGroupItemAsync - Exception: " + ex.Message);
					// Yes repeats the whole attempt with a new context. No ends the loop, and
					// false goes back to the dialog loop.
					Retry = Msg.Show("Produkte", "Fehler beim Speichern", @"Es trat ein Fehler beim Speichern auf.<br/>Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Andernfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.", MsgButtons.YesNo, MsgIcons.Error, MsgResult.Yes, ex) == MsgResult.Yes;
				}

			} while (Retry);

			return false;
		}
		#endregion

		internal void RegisterDialogService(string Name, IDialogService Service)
		{
			this.ServiceContainer.RegisterService(Name, Service);
		}

		protected override bool ChangeTrackingEnabled => false;

		public void ApplyProducts(Produkte[] loadedData)
		{
			// Replaces the Produkte collection object itself with one built from the array, then
			// rebuilds the filter.
			this.Produkte = loadedData.ToObservableCollection();
			this.InvalidateProductFilter();
		}

		private void InvalidateProductFilter()
		{
			if (this.Produkte == null) return;
			// A product stays when its validity contains ReferenceDate and, if a group is
			// selected, its ProduktgruppenID equals that group's Id. A product of group 5 valid on
			// the day is left out while group 7 is selected.
			var filter = this.Produkte.Where(x => x.Gültigkeit.Contains(this.ReferenceDate));
			if (this.SelectedGruppe != null) filter = filter.Where(x => x.ProduktgruppenID == this.SelectedGruppe.Id);

			this.produkteFiltered = filter.ToArray();

			this.RaisePropertiesChanged(nameof(this.ProdukteFiltered));
		}

		/// <summary>
		/// Überschreibt den im EditView hinterlegten ReferenzDatum.
		/// </summary>
		internal void ApplyPredefinedReferenceDate(ISupportsProductSelection associatedObject)
		{
			if (associatedObject != null)
			{
				if (associatedObject.PredefinedReferenceDate.HasValue)
				{
					this.ReferenceDate = associatedObject.PredefinedReferenceDate.Value;
					return;
				}
			}

			// Without a predefined date, the reference date goes back to today. The check skips
			// ResetReferenceDate when the date already is today.
			if (this.ReferenceDate != DateTime.Now.Date)
			{
				this.ResetReferenceDate();
			}
		}

		internal void ResetReferenceDate()
		{
			this.ReferenceDate = DateTime.Now.Date;
		}
	}

	/// <summary>
	/// Dialog view model that exposes the edited group as Group. Edits go straight into that
	/// ProduktGruppeViewModel, which EditGroupByDialog then saves or restores.
	/// </summary>
	public class ProduktGruppeEditViewModel : ViewModelBase
	{
		protected override bool ChangeTrackingEnabled => false;

		public ProduktGruppeEditViewModel(ProduktGruppeViewModel Group)
		{
			this.Group = Group;
		}

		public ProduktGruppeViewModel Group
		{
			get => this.GetValue<ProduktGruppeViewModel>();
			set => this.SetValue(value);
		}
	}
}
