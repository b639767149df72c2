/*
 * Wraps one settlement item (AbrechnungItemBase) for editing in the UI. Scalar properties read and
 * write straight through to that item and raise change notifications only when the value really
 * differs. Services, conditions and documents are held in observable collections. These are copied
 * from the item on first access and written back only by the Apply methods. The add, edit, show
 * and delete commands branch on the runtime type of their parameter and call dialog overloads that
 * add to or refresh those collections. Adding a document also uploads the file into a document
 * library that is created on first use and then reused by the show command.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Windows;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;
using static Priletra.life.data.EnhancedProperties.TnEnhancedProperties;
using Priletra.life.data.ValueTypeClasses;
using System;
using DevExpress.Mvvm.Xpf;
using static DevExpress.Mvvm.DialogServiceExtensions;

namespace Priletra.life.Content.Personen.Teilnahme.ViewModels {

	/// <summary>
	/// Base view model for one kind of settlement item; subclasses supply only SettlementTypeName,
	/// and every other member works on the shared baseItem.
	/// </summary>
	public abstract class SettlementItemViewModel : ViewModelBase {
		/// <summary>
		/// The wrapped model object, which every property getter and setter reads and writes
		/// directly; the collections, however, reach it only through ApplyLeistungen,
		/// ApplyBedingungen and ApplyDokumente.
		/// </summary>
		internal readonly AbrechnungItemBase baseItem;

		#region Fields

		/// <summary>
		/// Die (vorderkonfigurierte) Dokumentenbibliothek.
		/// </summary>
		private OnlineDokumentenBibliothek Library;

		#endregion Fields

		#region Properties

		/// <summary>
		/// Read inside the base constructor, before any subclass constructor body has run, so an
		/// override must not depend on state set in the subclass constructor.
		/// </summary>
		public abstract string SettlementTypeName { get; }

		#endregion Properties

		#region Constructors

		protected SettlementItemViewModel(AbrechnungItemBase item) {
			this.baseItem = item;
			// Sets the type name as the default label only when the item has none; this goes
			// through the Bezeichnung setter, so the value lands in baseItem.
			this.Bezeichnung ??= this.SettlementTypeName;
			this.ItemAddCommand = new RelayCommand<Type>(this.ItemAddCommandExecuted, this.ItemAddCommandCanExecute);
			this.ItemEditCommand = new RelayCommand<object>(this.ItemEditCommandExecuted, this.ItemEditCommandCanExecute);
			this.ItemShowCommand = new RelayCommand<AbrechnungItemBase.Dokument>(this.ItemShowCommandExecuted, this.ItemShowCommandCanExecute);
			this.ItemDeleteCommand = new RelayCommand<object>(this.ItemDeleteCommandExecuted, this.ItemDeleteCommandCanExecute);
		}

		#endregion Constructors

		#region ItemDeleteCommand

		public RelayCommand<object> ItemDeleteCommand { get; set; }
		/// <summary>
		/// Null disables the button, while a parameter of an unsupported type throws rather than
		/// returning false, so any such binding fails as soon as the UI queries it.
		/// </summary>
		private bool ItemDeleteCommandCanExecute(object item) {
			switch (item) {
				case AbrechnungItemBase.Dokument:
				case AbrechnungItemBase.BedingungenBase:
				case AbrechnungItemBase.LeistungBase:
					return true;
				case null:
					return false;
				default:
					throw new NotImplementedException();
			}
		}
		/// <summary>
		/// Asks for confirmation first and removes afterwards, so a second switch is needed; the
		/// prompt defaults to No, and removal only changes the view-model collection until the
		/// matching Apply method copies it back to baseItem.
		/// </summary>
		private void ItemDeleteCommandExecuted(object item) {
			MsgResult result;
			switch (item) {
				case AbrechnungItemBase.Dokument document:
					result = Msg.Show("Teilnahme", "Dokument löschen", $"Bei dieser Aktion wird nur der Eintrag \"{document.Bezeichnung}\" gelöscht, jedoch nicht das Dokument selbst.<br/><br/>Fortfahren?", MsgButtons.YesNo, MsgIcons.Quest, MsgResult.No);
					break;
				case AbrechnungItemBase.BedingungenBase bedingung:
					result = Msg.Show("Teilnahme", "Bedingung löschen", $"Soll die Bedingung \"{bedingung.Bezeichnung ?? bedingung.Bedingungstyp}\" wirklich gelöscht werden?. Diese Änderung kann auf zukünftige Abrechnungen und Auswertungen Auswirkung haben, jedoch nicht auf vergangene.<br/><br/>Fortfahren?", MsgButtons.YesNo, MsgIcons.Quest, MsgResult.No);
					break;
				case AbrechnungItemBase.LeistungBase leistung:
					result = Msg.Show("Teilnahme", "Leistung löschen", $"Soll die Leistung \"{leistung.Bezeichnung ?? leistung.Leitungstyp}\" wirklich gelöscht werden?. Diese Änderung kann auf zukünftige Abrechnungen und Auswertungen Auswirkung haben, jedoch nicht auf vergangene.<br/><br/>Fortfahren?", MsgButtons.YesNo, MsgIcons.Quest, MsgResult.No);
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(item), item, null);
			}
			// Any answer other than Yes, including closing the prompt, leaves all collections
			// unchanged.
			if (result != MsgResult.Yes) {
				return;
			}
			// Needs no default branch, because the first switch has already thrown for any other
			// type.
			switch (item) {
				case AbrechnungItemBase.Dokument document:
					this.Dokumente.Remove(document);
					break;
				case AbrechnungItemBase.BedingungenBase bedingung:
					this.Bedingungen.Remove(bedingung);
					break;
				case AbrechnungItemBase.LeistungBase leistung:
					this.Leistungen.Remove(leistung);
					break;
			}
		}

		#endregion ItemDeleteCommand

		#region ItemShowCommand

		public RelayCommand<AbrechnungItemBase.Dokument> ItemShowCommand { get; set; }
		/// <summary>
		/// The library is created here with the database connection string only if no earlier show
		/// or add has created one; whichever path runs first decides which library instance both
		/// paths reuse.
		/// </summary>
		private void ItemShowCommandExecuted(AbrechnungItemBase.Dokument document) {
			//Eine Dokumentenbibliothek ist ein Zwischenspeicher für verwendete Dokumente. Ist die Bibliothek undefiniert, ist es das erste ein Dokument aus der Datenbank angefordert wird.
			this.Library ??= new OnlineDokumentenBibliothek("Berichtelib", MainModule.DbConnectionString, "[intern] Tn-Abrechnung-Dokumente", InterneBibliotheksarten.Abrechnungsdokument);
			this.Library.GetFileByID(document.DocumentId, false).Open();
		}
		private bool ItemShowCommandCanExecute(AbrechnungItemBase.Dokument item) {
			// A DocumentId of 0 means no stored file, for example an add whose library entry
			// returned no ID, so there is nothing to open.
			return item != null && item.DocumentId != 0;
		}

		#endregion ItemShowCommand

		#region ItemEditCommand

		public RelayCommand<object> ItemEditCommand { get; set; }
		private bool ItemEditCommandCanExecute(object item) {
			return item != null;
		}
		/// <summary>
		/// The is-checks decide which typed overload runs, always in edit mode (isAdd false); any
		/// other non-null type falls through to the throw.
		/// </summary>
		private void ItemEditCommandExecuted(object item) {
			//Leistungen
			if (item is AbrechnungItemBase.LeistungBase leistung) {
				this.StartEditSettlementItemByDialog(leistung, false);
				return;
			}

			//Bedingungen
			if (item is AbrechnungItemBase.BedingungenBase bedingung) {
				this.StartEditSettlementItemByDialog(bedingung, false);
				return;
			}

			//Dokumente
			if (item is AbrechnungItemBase.Dokument dokument) {
				this.StartEditSettlementItemByDialog(dokument, false);
				return;
			}

			#region Wenn der Typ nicht unterstützt wird

			throw new NotImplementedException();

			#endregion Wenn der Typ nicht unterstützt wird
		}
		/// <summary>
		/// Shows the shared EditDialog with the entry itself as view model, so the dialog edits it
		/// in place; on OK a new entry is added and an existing one is refreshed in the collection.
		/// </summary>
		private void StartEditSettlementItemByDialog(AbrechnungItemBase.LeistungBase entry, bool isAdd) {
			#region Prüfung

			if (entry == null) {
				throw new ArgumentNullException(nameof(entry));
			}

			var dlg = this.GetDialogService("EditDialog");
			if (dlg == null) {
				throw new ArgumentNullException(nameof(dlg));
			}

			#endregion Prüfung

			//Dialog initialisieren
			var result = dlg.ShowDialog(MessageBoxButton.OKCancel, $"{entry.Leitungstyp} {(isAdd ? "hinzufügen" : "ändern")}", entry);
			//Änderungen nur Übernehmen, wenn der Benutzer die Änderungen Bestätigt
			if (result != MessageBoxResult.OK) {
				return;
			}
			// A new entry reaches the collection only after OK, so cancelling an add simply drops
			// the freshly created object.
			if (isAdd) {
				this.Leistungen.Add(entry);
			} else {
				this.Leistungen.RefreshItem(entry);
			}
		}
		/// <summary>
		/// Same flow as the services overload, but it targets the Bedingungen collection and uses
		/// Bedingungstyp in the dialog title.
		/// </summary>
		private void StartEditSettlementItemByDialog(AbrechnungItemBase.BedingungenBase entry, bool isAdd) {

			#region Prüfung

			if (entry == null) {
				throw new ArgumentNullException(nameof(entry));
			}

			var dlg = this.GetDialogService("EditDialog");
			if (dlg == null) {
				throw new ArgumentNullException(nameof(dlg));
			}

			#endregion Prüfung

			//Dialog initialisieren
			var result = dlg.ShowDialog(MessageBoxButton.OKCancel, $"{entry.Bedingungstyp} {(isAdd ? "hinzufügen" : "ändern")}", entry);
			//Änderungen nur Übernehmen, wenn der Benutzer die Änderungen Bestätigt
			if (result != MessageBoxResult.OK) {
				return;
			}
			if (isAdd) {
				this.Bedingungen.Add(entry);
			} else {
				this.Bedingungen.RefreshItem(entry);
			}
		}
		/// <summary>
		/// Unlike the other overloads, this one edits a separate DokumentItemViewModel, so name and
		/// remarks reach the entry only after OK; a file can be chosen only when adding.
		/// </summary>
		private void StartEditSettlementItemByDialog(AbrechnungItemBase.Dokument entry, bool isAdd) {
			#region Prüfung

			if (entry == null) {
				throw new ArgumentNullException(nameof(entry));
			}

			var dlg = this.GetDialogService("DocEditDialog");
			if (dlg == null) {
				throw new ArgumentNullException(nameof(dlg));
			}
			var viewModel = new DokumentItemViewModel(entry) {
				CanChooseDocument = isAdd
			};

			#endregion Prüfung

			//Dialog initialisieren
			var result = dlg.ShowDialog(MessageBoxButton.OKCancel, $"Dokument {(isAdd ? "hinzufügen" : "ändern")}", viewModel);
			//Änderungen nur Übernehmen, wenn der Benutzer die Änderungen Bestätigt
			if (result != MessageBoxResult.OK) {
				return;
			}
			if (isAdd) {
				// The chosen document can come back as a path string, a FileInfo or an existing
				// library file; a path is turned into a FileInfo first so the checks below deal
				// with fewer types.
				if (viewModel.Document is string documentPath) {
					viewModel.Document = new FileInfo(documentPath);
				}
				// A file that is missing or cannot be reached stops the add before the splash
				// screen is shown or anything is uploaded.
				if (viewModel.Document is FileInfo { Exists: false }) {
					Msg.Show("Teilnahme", "Dokument nicht (mehr) vorhanden", $"Das Dokument \"{((FileInfo)viewModel.Document).Name}\" ist nicht mehr vorhanden oder es kann darauf nicht zugegriffen werden.");
					return;
				}
				//das neue Dokument in die vorgegebene Bibliothek übertragen
				MainModule.ActivateSplashScreen("Dokument wird gespeichert...", true, true, SplashScreenPosition.CenterPage);
				this.Library ??= new InterneDokumentenBibliothek(InterneBibliotheksarten.Abrechnungsdokument);
				// A file that is already in the library is kept as is, while a local FileInfo is
				// uploaded into the library's root node; any other value, including null, throws.
				viewModel.Document = viewModel.Document switch {
					OnlineDirectoryEntryFile onlineFile =>
						onlineFile,
					FileInfo fileInfo =>
						(OnlineDirectoryEntryFile)this.Library.DirectoryRootTreeNode.AddFile(fileInfo.FullName, null),
					_ => throw new ArgumentException("Document has wrong type.")
				};
				MainModule.DeactivateSplashScreen();
				// Only a library file yields the stored ID; a null ID becomes 0 through
				// GetValueOrDefault, which then keeps ItemShowCommand disabled for this entry.
				if (viewModel.Document is OnlineDirectoryEntryFile entity) {
					entry.DocumentId = entity.ID.GetValueOrDefault();
					// A label the user typed wins; without one, the library entry's name is used,
					// and Filename always takes the library entry's name.
					entry.Bezeichnung = viewModel.Bezeichnung ?? entity.Bezeichnung;
					entry.Bemerkungen = viewModel.Bemerkungen;
					entry.Filename = entity.Bezeichnung;
					this.Dokumente.Add(entry);
				} else {
					Msg.Show("Teilnahme", "Dokument fehlt", $"Ohne das Dokument selbst, kein hier kein Eintrag vorgenommen werden.");
				}
			} else {
				// When editing, the dialog values are copied as they are, so clearing the label in
				// the dialog stores null on the entry.
				entry.Bezeichnung = viewModel.Bezeichnung;
				entry.Bemerkungen = viewModel.Bemerkungen;
				this.Dokumente.RefreshItem(entry);
			}
		}

		#endregion ItemEditCommand

		#region ItemAddCommand

		public RelayCommand<Type> ItemAddCommand { get; set; }
		/// <summary>
		/// Enables only the eight types that ItemAddCommandExecuted can create; null disables the
		/// command, and any other type throws instead of returning false.
		/// </summary>
		private bool ItemAddCommandCanExecute(Type type) {
			//Es werden nur Typen unterstützt, die auch über den EditDialog unterstützt werden
			if (type == null) {
				return false;
			}
			if (type == typeof(AbrechnungItemBase.ZeitraumLeistung)) {
				return true;
			}
			if (type == typeof(AbrechnungItemBase.UnterrichtLeistung)) {
				return true;
			}
			if (type == typeof(AbrechnungItemBase.FinanzLeistung)) {
				return true;
			}
			if (type == typeof(AbrechnungItemBase.TextBedingung)) {
				return true;
			}
			if (type == typeof(AbrechnungItemBase.EnumBedingung)) {
				return true;
			}
			if (type == typeof(AbrechnungItemBase.FinanzBedingung)) {
				return true;
			}
			if (type == typeof(AbrechnungItemBase.TextLeistung)) {
				return true;
			}
			if (type == typeof(AbrechnungItemBase.Dokument)) {
				return true;
			}
			throw new NotImplementedException($"Der Typ {type} wurde hier nicht implementiert.");
		}
		/// <summary>
		/// Each branch creates a fresh instance, and its static type picks the services, conditions
		/// or documents overload at compile time; isAdd true means the item is added only after the
		/// user confirms.
		/// </summary>
		private void ItemAddCommandExecuted(Type type) {
			//Leistungen
			if (type == typeof(AbrechnungItemBase.ZeitraumLeistung)) {
				this.StartEditSettlementItemByDialog(new AbrechnungItemBase.ZeitraumLeistung(), true);
				return;
			}
			if (type == typeof(AbrechnungItemBase.UnterrichtLeistung)) {
				this.StartEditSettlementItemByDialog(new AbrechnungItemBase.UnterrichtLeistung(), true);
				return;
			}
			if (type == typeof(AbrechnungItemBase.FinanzLeistung)) {
				this.StartEditSettlementItemByDialog(new AbrechnungItemBase.FinanzLeistung(), true);
				return;
			}
			if (type == typeof(AbrechnungItemBase.TextLeistung)) {
				this.StartEditSettlementItemByDialog(new AbrechnungItemBase.TextLeistung(), true);
				return;
			}

			//Bedingungen
			if (type == typeof(AbrechnungItemBase.TextBedingung)) {
				this.StartEditSettlementItemByDialog(new AbrechnungItemBase.TextBedingung(), true);
				return;
			}
			if (type == typeof(AbrechnungItemBase.FinanzBedingung)) {
				this.StartEditSettlementItemByDialog(new AbrechnungItemBase.FinanzBedingung(), true);
				return;
			}
			if (type == typeof(AbrechnungItemBase.EnumBedingung)) {
				this.StartEditSettlementItemByDialog(new AbrechnungItemBase.EnumBedingung(), true);
				return;
			}

			//Dokumente
			if (type == typeof(AbrechnungItemBase.Dokument)) {
				this.StartEditSettlementItemByDialog(new AbrechnungItemBase.Dokument(), true);
				return;
			}

			#region Wenn der Typ nicht unterstützt wird

			throw new NotImplementedException($"Der Typ {type} wurde hier nicht implementiert.");

			#endregion Wenn der Typ nicht unterstützt wird
		}

		#endregion ItemAddCommand

		#region Id

		/// <summary>
		/// Read-only and taken from the wrapped item, so it never raises a change notification from
		/// this class.
		/// </summary>
		[Required]
		public Guid Id => this.baseItem.Id;

		#endregion Id

		#region AusgestelltKontaktId

		/// <summary>
		/// Like every setter below, it returns early on an equal value, so re-setting the same
		/// value raises no PropertyChanged and marks no change.
		/// </summary>
		public int? AusgestelltKontaktId {
			get => this.baseItem.AusgestelltKontaktId;
			set {
				if (this.baseItem.AusgestelltKontaktId == value) {
					return;
				}
				this.baseItem.AusgestelltKontaktId = value;
				this.RaisePropertyChanged(nameof(this.AusgestelltKontaktId));
			}
		}

		#endregion AusgestelltKontaktId

		#region AusgestelltKontaktApId

		public int? AusgestelltKontaktApId {
			get => this.baseItem.AusgestelltKontaktApId;
			set {
				if (this.baseItem.AusgestelltKontaktApId == value) {
					return;
				}
				this.baseItem.AusgestelltKontaktApId = value;
				this.RaisePropertyChanged(nameof(this.AusgestelltKontaktApId));
			}
		}

		#endregion AusgestelltKontaktApId

		#region Bezeichnung

		public string Bezeichnung {
			get => this.baseItem.Bezeichnung;
			set {
				if (this.baseItem.Bezeichnung == value) {
					return;
				}
				this.baseItem.Bezeichnung = value;
				this.RaisePropertyChanged(nameof(this.Bezeichnung));
			}
		}

		#endregion Bezeichnung

		#region Ausstellungsdatum

		[Required]
		public DateTime Ausstellungsdatum {
			get => this.baseItem.Ausstellungsdatum;
			set {
				if (this.baseItem.Ausstellungsdatum == value) {
					return;
				}
				this.baseItem.Ausstellungsdatum = value;
				this.RaisePropertyChanged(nameof(this.Ausstellungsdatum));
			}
		}

		#endregion Ausstellungsdatum

		#region Seriennummer

		public string Seriennummer {
			get => this.baseItem.Seriennummer;
			set {
				if (this.baseItem.Seriennummer == value) {
					return;
				}
				this.baseItem.Seriennummer = value;
				this.RaisePropertyChanged(nameof(this.Seriennummer));
			}
		}

		#endregion Seriennummer

		#region GesetzlicheGrundlage

		/// <summary>
		/// Fixed list of choices for GesetzlicheGrundlage, built as a new array on each read; the
		/// setter below does not restrict the value to these entries.
		/// </summary>
		public string[] GesetzlicheGrundlagen => ["§ 45 SGB III", "§ 81 SGB III", "§ 82 SGB III", "§ 85 SGB III", "§ 28 SGB II", "§ 34 SGB XII", "§ 6b BKGG", "§ 3 AsylbLG"];
		public string GesetzlicheGrundlage {
			get => this.baseItem.GesetzlicheGrundlage;
			set {
				if (this.baseItem.GesetzlicheGrundlage == value) {
					return;
				}
				this.baseItem.GesetzlicheGrundlage = value;
				this.RaisePropertyChanged(nameof(this.GesetzlicheGrundlage));
			}
		}

		#endregion GesetzlicheGrundlage

		#region Gültigkeit

		/// <summary>
		/// Read-only pass-through with no notification of its own, so views only pick up a new
		/// value when something else raises a change for it.
		/// </summary>
		public string Gültigkeit => this.baseItem.Gültigkeit;
		/// <summary>
		/// Definierter Zeitraum der Gültigkeit.
		/// </summary>
		public ZeitraumType Gültigkeitszeitraum {
			get => this.baseItem.Gültigkeitszeitraum;
			set {
				if (this.baseItem.Gültigkeitszeitraum == value) {
					return;
				}
				this.baseItem.Gültigkeitszeitraum = value;
				this.RaisePropertyChanged(nameof(this.Gültigkeitszeitraum));
			}
		}
		/// <summary>
		/// Gültigkeitszeitraum im Sinne von "maximaler Zeitraum der Nutzung für Leistungsarten, die zeitraumunabhängig angeboten werden können."
		/// </summary>
		public RelativerZeitraumType Gültigkeitsdauer {
			get => this.baseItem.Gültigkeitsdauer;
			set {
				if (this.baseItem.Gültigkeitsdauer == value) {
					return;
				}
				this.baseItem.Gültigkeitsdauer = value;
				this.RaisePropertyChanged(nameof(this.Gültigkeitsdauer));
			}
		}

		#endregion Gültigkeit

		#region DfZeitraum

		public ZeitraumType DfZeitraum {
			get => this.baseItem.DfZeitraum;
			set {
				if (this.baseItem.DfZeitraum == value) {
					return;
				}
				this.baseItem.DfZeitraum = value;
				this.RaisePropertyChanged(nameof(this.DfZeitraum));
			}
		}
		/// <summary>
		/// Relative duration that goes with DfZeitraum, just as Gültigkeitsdauer goes with
		/// Gültigkeitszeitraum.
		/// </summary>
		public RelativerZeitraumType DfDauer {
			get => this.baseItem.DfDauer;
			set {
				if (this.baseItem.DfDauer == value) {
					return;
				}
				this.baseItem.DfDauer = value;
				this.RaisePropertyChanged(nameof(this.DfDauer));
			}
		}

		#endregion DfZeitraum

		#region Genehmigungspflichtig

		public bool Genehmigungspflichtig {
			get => this.baseItem.Genehmigungspflichtig;
			set {
				if (this.baseItem.Genehmigungspflichtig == value) {
					return;
				}
				this.baseItem.Genehmigungspflichtig = value;
				this.RaisePropertyChanged(nameof(this.Genehmigungspflichtig));
			}
		}

		#endregion Genehmigungspflichtig

		#region Leistungen

		/// <summary>
		/// Replaces the item's list with a snapshot of the current collection, so adds and removes
		/// made through the commands persist only after this call; later changes to the collection
		/// need another call.
		/// </summary>
		public void ApplyLeistungen() {
			this.baseItem.Leistungen = this.Leistungen.ToList();
		}
		private ObservableCollection<AbrechnungItemBase.LeistungBase>? _Leistungen;
		/// <summary>
		/// Filled once from baseItem on first read; later changes to baseItem.Leistungen are not
		/// reflected because the cached collection is returned from then on.
		/// </summary>
		public ObservableCollection<AbrechnungItemBase.LeistungBase> Leistungen {
			get {
				if (this._Leistungen == null) {
					this._Leistungen = new ObservableCollection<AbrechnungItemBase.LeistungBase>();
					foreach (var leistung in this.baseItem.Leistungen) {
						this._Leistungen.Add(leistung);
					}
				}
				return this._Leistungen;
			}
		}

		#endregion Leistungen

		#region Bedingungen

		/// <summary>
		/// Snapshot write-back for conditions, with the same rules as ApplyLeistungen.
		/// </summary>
		public void ApplyBedingungen() {
			this.baseItem.Bedingungen = this.Bedingungen.ToList();
		}
		private ObservableCollection<AbrechnungItemBase.BedingungenBase>? _Bedingungen;
		/// <summary>
		/// Lazily copied from baseItem.Bedingungen on first read, then cached.
		/// </summary>
		public ObservableCollection<AbrechnungItemBase.BedingungenBase> Bedingungen {
			get {
				if (this._Bedingungen == null) {
					this._Bedingungen = new ObservableCollection<AbrechnungItemBase.BedingungenBase>();
					foreach (var bedingung in this.baseItem.Bedingungen) {
						this._Bedingungen.Add(bedingung);
					}
				}
				return this._Bedingungen;
			}
		}

		#endregion Bedingungen

		#region Dokumente

		/// <summary>
		/// Snapshot write-back for documents, which the delete and add commands change only in the
		/// collection.
		/// </summary>
		public void ApplyDokumente() {
			this.baseItem.Dokumente = this.Dokumente.ToList();
		}
		private ObservableCollection<AbrechnungItemBase.Dokument>? _Dokumente;
		/// <summary>
		/// Lazily copied from baseItem.Dokumente on first read, then cached.
		/// </summary>
		public ObservableCollection<AbrechnungItemBase.Dokument> Dokumente {
			get {
				if (this._Dokumente == null) {
					this._Dokumente = new ObservableCollection<AbrechnungItemBase.Dokument>();
					foreach (var dokument in this.baseItem.Dokumente) {
						this._Dokumente.Add(dokument);
					}
				}
				return this._Dokumente;
			}
		}

		#endregion Dokumente

		#region ChangeTracking

		/// <summary>
		/// Turns on the base class change tracking, which the RaisePropertyChanged calls in the
		/// setters feed.
		/// </summary>
		protected override bool ChangeTrackingEnabled => true;

		#endregion ChangeTracking
	}
}
