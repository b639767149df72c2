/*
 * Acts as the shared base view model for lists of services (Leistungen), giving subclasses
 * commands, dialog titles, grid unit switching and a duration total, with add, edit, save and
 * delete flows whose hooks they override. User actions enter through ActionCommand, which goes to
 * StartAdd, StartEdit or StartDelete; StartAdd and StartEdit open an edit dialog. UpdateItemAsync
 * writes one item to the database and then calls back so the Items list can follow.
 * HandleContingents queues participant quota rows in a caller's data context, splitting a quota's
 * range into monthly pieces. Changing Period after its first value reloads the data through
 * LoadData.
 */
using Priletra.life.Content.Doku.Leistungserfassung;
using DevExpress.Mvvm;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using DevExpress.XtraScheduler;
using Priletra.life.Content.Auftrag.Asa;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Managers;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Editors;
using Raldero.Components.UI;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Messages;
using Raldero.Infrastructure.Services;
using Raldero.Types.Enums;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace Priletra.life.Content.Doku
{
	public abstract partial class LeistungenBaseViewModel : Raldero.Infrastructure.BaseClasses.ListDataItemsViewModel<LeistungBaseViewModel>, ILeistungenViewModel
	{
		#region Backing Fields ...
		/// <summary>
		/// Set only by the page-based constructor; the dialog-based constructor leaves it null.
		/// </summary>
		internal LeistungenPageViewModel Parent;
		internal IDialogService SpecificDialogService;
		private readonly UICommand OkDialogCommand;
		private readonly UICommand CancelDialogCommand;
		/// <summary>
		/// Running total kept between the Start, Calculate and Finalize calls of
		/// CustomSummaryCommandExecuted, so it belongs to one summary pass at a time.
		/// </summary>
		private double dauerAutoSum;

		#endregion

		public abstract string RightsTitle { get; }
		public abstract string RightsDescription { get; }
		public abstract BasePage.NeededTnTeilnahmestatus NeededTnStatus { get; }


		public abstract LeistungBaseViewModel CreateNewLeistungViewModel(Leistungsart Type, Leistungen OriginalItem = null);
		public abstract LeistungEditBaseViewModel CreateNewEditViewModel(LeistungBaseViewModel item, object parameter);

		/// <summary>
		/// Both public constructors chain here, so every instance gets its commands and dialog
		/// buttons before any subclass state is set.
		/// </summary>
		protected LeistungenBaseViewModel()
		{
			#region CommandInitialization ...

			ChangeUnitCommand = new RelayCommand<IEnumerable>(ChangeUnitCommandExecuted, ChangeUnitCommandCanExcute);

			ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);

			CustomSummaryCommand = new RelayCommand<TreeListCustomSummaryEventArgs>(CustomSummaryCommandExecuted);

			#endregion

			OkDialogCommand = new UICommand { Id = MessageResult.OK, Caption = "_Speichern & schließen", IsCancel = false, IsDefault = true };
			CancelDialogCommand = new UICommand { Id = MessageResult.Cancel, Caption = "Abbre_chen und Änderungen verwerfen", IsCancel = true, IsDefault = false };
		}

		public LeistungenBaseViewModel(LeistungenPageViewModel parent) : this()
		{
			Parent = parent;
		}

		public LeistungenBaseViewModel(IDialogService dialogService) : this()
		{
			SpecificDialogService = dialogService;
		}

		#region Commands ...

		#region ChangeUnit ...

		public RelayCommand<IEnumerable> ChangeUnitCommand { get; private set; }

		private bool ChangeUnitCommandCanExcute(IEnumerable Parameter)
		{
			return true;
		}

		private void ChangeUnitCommandExecuted(IEnumerable Parameter)
		{
			// The parameter is a mixed list, so the column and the unit string are picked out by
			// type; if no GridColumn is in it, ChangeUnit gets null and fails when it reads the
			// name.
			GridColumn column = Parameter.OfType<GridColumn>().FirstOrDefault();
			string einheit = Parameter.OfType<string>().FirstOrDefault();

			ChangeUnit(column, einheit);
		}

		#endregion

		#region ActionCommand

		public RelayCommand<string> ActionCommand { get; private set; }

		/// <summary>
		/// DUPLICATE, EDIT and DEL need a selection; an unknown parameter disables the command
		/// rather than throwing, unlike ActionCommandExecuted.
		/// </summary>
		internal virtual bool ActionCommandCanExecute(string Parameter)
		{
			switch (Parameter)
			{
				case "ADD":
					return true;

				case "DUPLICATE":
				case "EDIT":
				case "DEL":
					return SelectedItem != null;

				default:
					return false;
			}
		}

		internal virtual void ActionCommandExecuted(string Parameter)
		{
			switch (Parameter)
			{
				case "ADD":
					StartAdd(Leistungsart.Leistung);
					break;

				case "DUPLICATE":
					StartAdd(SelectedItem);
					break;

				case "EDIT":
					StartEdit(SelectedItem);
					break;

				case "DEL":
					// Deletion uses the whole multi-selection, while DUPLICATE and EDIT use only
					// SelectedItem.
					StartDelete(SelectedItems.ToArray());
					break;

				default: throw new ArgumentException("KontingenteViewModel::ActionCommandExecuted - Parameter is not supported!");
			}
		}

		#endregion

		#region CustomSummaryCommand ...

		public RelayCommand<TreeListCustomSummaryEventArgs> CustomSummaryCommand { get; }

		internal virtual void CustomSummaryCommandExecuted(TreeListCustomSummaryEventArgs e)
		{
			// Start and Finalize with a null node mark the grand total, so the sum is reset and
			// then written only for the total and not for group summaries.
			if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Start && e.Node == null)
			{
				dauerAutoSum = 0;
			}
			else if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Calculate && e.Node.Level == 0 && e.FieldValue != null)
			{
				dauerAutoSum += (double)e.FieldValue;
			}
			if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Finalize && e.Node == null)
			{
				// Rounded to two places, e.g. root values 1.234 and 2.5 give 3.734, shown as 3.73.
				e.TotalValue = Math.Round(dauerAutoSum, 2);
			}
		}

		#endregion

		#endregion

		#region Properties ...

		#region DisplayNames ...

		public virtual string ItemDisplayName => "Leistung";
		public virtual string GroupDisplayName => "Leistungsgruppe";

		public string AddItemDisplayName => ItemDisplayName + " hinzufügen";
		public string EditItemDisplayName => ItemDisplayName + " bearbeiten";
		public string DeleteItemDisplayName => ItemDisplayName + " löschen";

		public string AddGroupDisplayName => GroupDisplayName + " hinzufügen";
		public string EditGroupDisplayName => GroupDisplayName + " bearbeiten";
		public string DeleteGroupDisplayName => GroupDisplayName + " löschen";

		#endregion

		public TimeInterval Period
		{
			get => GetValue<TimeInterval>();
			set
			{
				// The old value is read before the store so that the first assignment, where
				// previous is null, sets the period without reloading.
				var previous = Period;
				SetValue(value);
				if (previous != null) { OnPeriodChanged(); }
			}
		}

		private void OnPeriodChanged()
		{
			LoadData(null);
		}

		public TimeSpanComboEditItemViewModel TimeSpanEditValue
		{
			get => GetValue<TimeSpanComboEditItemViewModel>();
			set => SetValue(value);
		}

		public ObservableCollection<LeistungGroupViewModel> Groups
		{
			get => GetValue<ObservableCollection<LeistungGroupViewModel>>();
			set => SetValue(value);
		}

		public Dictionary<int, int> OrderUeMinutes
		{
			get => GetValue<Dictionary<int, int>>();
			set => SetValue(value);
		}

		public ObservableCollection<Raldero.Components.GridControl.FormatConditionModel> FormatConditions
		{
			get => GetValue<ObservableCollection<Raldero.Components.GridControl.FormatConditionModel>>();
			set => SetValue(value);
		}

		public virtual string HelpUrl => "LeistungenPage";

		#endregion

		#region Methods ...

		/// <summary>
		/// Rebinds a duration column to the property for the chosen unit: e.g. column
		/// "GesamtDauerIstUnitColumn" with "UE" gives FieldName "GesamtDauerUEIst" and format
		/// "{0:N2} UE", while any other column name with "MINUTEN" gives "DauerMinuten"; an unknown
		/// unit throws.
		/// </summary>
		internal void ChangeUnit(GridColumn Column, string Einheit)
		{
			bool IstSpalte = (Column.Name == "GesamtDauerIstUnitColumn");
			bool SollSpalte = (Column.Name == "GesamtDauerSollUnitColumn");
			// The three named total columns bind to the "Gesamt" properties; every other column
			// binds to the plain "Dauer" ones.
			string BasisDauer = ((IstSpalte || SollSpalte || Column.Name == "GesamtDauerUnitColumn") ? "Gesamt" : "") + "Dauer";

			switch (Einheit)
			{
				case "MINUTEN":
					{
						Column.FieldName = BasisDauer + "Minuten";
						Column.EditSettings.DisplayFormat = "{0:N2} Min";
						break;
					}
				case "UE":
					{
						Column.FieldName = BasisDauer + "UE";
						Column.EditSettings.DisplayFormat = "{0:N2} UE";
						break;
					}
				case "STUNDEN":
					{
						Column.FieldName = BasisDauer + "Stunden";
						Column.EditSettings.DisplayFormat = "{0:N2} Std";
						break;
					}
				default: throw new System.NotImplementedException("Die Einheit " + Einheit + " ist nicht implementiert!");
			}

			// The Ist/Soll suffix follows the unit part, matching the order of the names built
			// above.
			Column.FieldName += IstSpalte ? "Ist" : SollSpalte ? "Soll" : "";
			Column.UnboundExpression = Einheit;
		}

		public void StartAdd(Leistungsart type, LeistungBaseViewModel template = null, bool CanEditDate = false)
		{
			LeistungBaseViewModel item;

			if (template == null)
			{
				item = CreateNewLeistungViewModel(type);
			}
			else
			{
				// A copy starts from the template's database entity; resetting Id to 0 and the
				// technical data makes it a new record, and UpdateItemAsync then adds it rather
				// than loading one.
				item = CreateNewLeistungViewModel(type, template.OriginalItem);
				item.Id = 0;
				item.TechDaten = new TechdatenType();
			}

			EditByDialog(GetDialogTitle(type, isAdding: true), item, CanEditDate: CanEditDate);
		}

		public void StartAdd(LeistungBaseViewModel Template)
		{
			StartAdd(Template.Art, Template);
		}

		/// <summary>
		/// The read-only state is worked out before the dialog opens; an item with Id 0 counts as
		/// being added for the title.
		/// </summary>
		public async void StartEdit(LeistungBaseViewModel Item, Func<QlDataContext, Task> AdditionalUpdateProcess = null, object parameter = null)
		{
			await Item.EvaluateReadOnlyStateAsync();

			EditByDialog(GetDialogTitle(Item.Art, isAdding: Item.Id == 0), Item, AdditionalUpdateProcess, parameter);
		}

		/// <summary>
		/// Queues new quota rows in db for the edited quota's participant and cancels and relinks
		/// the existing rows they replace; it adds objects but does not save, so the caller must
		/// call SaveChanges. It returns true if any row was created or relinked.
		/// </summary>
		private bool HandleContingents(QlDataContext db, AsaFlexLeistungGroupEditViewModel editItem)
		{
			//Prüfen, ob eine neue Teilnahmehistorie für die Kontingente angelegt wirden muss

			AsaFlexTnKontingentGroupViewModel rootItem = editItem.Leistung;

			bool UebungAngelegt = false;
			List<ZeitraumType> contRangesToDelete = new List<ZeitraumType>();
			if (editItem.IsEdit)
			{
				//Prüfen, ob sich der Zeitraum ändert und Kontingente gelöscht werden müssen
				ZeitraumType currentRange = rootItem.Zeitraum;
				ZeitraumType initialRange = rootItem.OriginalItem.Zeitraum;
				if (currentRange != initialRange)
				{
					// If the new range does not overlap the old one at all, the whole old range is
					// listed; otherwise only the month-aligned part before the new start is, e.g.
					// old start 1 Jan and new start 10 Mar give 1 Jan to the last day of February.
					if (!currentRange.Intersect(initialRange))
					{
						contRangesToDelete.Add(initialRange);
					}
					else
					{
						var curVon = DateTimeHelper.FirstDayInMonth(currentRange.Von.Value);
						var origVon = DateTimeHelper.FirstDayInMonth(initialRange.Von.Value);
						if (curVon > origVon)
						{
							contRangesToDelete.Add(new ZeitraumType(origVon, curVon.AddDays(-1)));
						}

						var curBis = DateTimeHelper.FirstDayInMonth(currentRange.Bis.Value);
						var origBis = DateTimeHelper.FirstDayInMonth(initialRange.Bis.Value);

						if (curBis < origBis)
						{
							contRangesToDelete.Add(new ZeitraumType(origVon, curVon.AddDays(-1)));
						}
					}
				}
			}

			//Teilnehmerkontingente anlegen
			//Kontingentzeitraum ggf in Monatsstücke aufteilen

			ZeitraumType KontZeitraum = rootItem.Zeitraum;
			int monate = KontZeitraum.GetTotalMonths();
			Managers.LeistungenManager lm = Managers.LeistungenManager.Instance;
			List<Leistungen> dbDatesToCreate = new List<Leistungen>(monate + 1);

			bool IsSbb = rootItem.IsSbb;
			bool IsUb = rootItem.IsUb;

			Raldero.Types.Enums.AufwandEinheiten KontingentEinheit = rootItem.DauerEinheit;
			double? KontingentDauer = rootItem.DauerWert;

			int TnId = rootItem.TeilnahmeverlaufId.Value;
			// The participant's existing quotas of the matching kind (UB, SBB, or otherwise SUF)
			// are loaded synchronously, and only those with the same CoSachId are kept as
			// candidates for orphan handling below.
			var existingKontingente = AsyncHelper.RunSync(() =>
			{
				if (IsUb)
				{
					return lm.GetTnUbKontingenteAsync(TnId);
				}
				if (IsSbb)
				{
					return lm.GetTnSbbKontingenteAsync(TnId);
				}
				return lm.GetTnSufKontingenteAsync(TnId);
			});
			var existingConts = existingKontingente
				.Where(x => x.CoSachId == rootItem.CoSachId)
				.ToList();

			// For a quota that already has a database ID, a whole-range quota is created carrying
			// the root's values, and the root is reset to its stored values and marked cancelled
			// and duplicate, pointing to its own Id.
			if (rootItem.OriginalItem.ID != 0)
			{
				//Erstkontingent! Wir brauchen noch eins
				AsaFlexTnKontingentViewModel cont;
				if (IsUb)
				{
					cont = AsyncHelper.RunSync(() => lm.CreateEmawTnUbKontingentAsync(TnId));
				}
				else if (IsSbb)
				{
					cont = AsyncHelper.RunSync(() => lm.CreateEmawTnSbbKontingentAsync(TnId));
				}
				else
				{
					cont = AsyncHelper.RunSync(() => lm.CreateEmawTnSufKontingentAsync(TnId));
				}
				cont.CoSachId = rootItem.OriginalItem.CoSachId;
				cont.Zeitraum = KontZeitraum;
				cont.Bezeichnung = rootItem.Bezeichnung;
				cont.DauerEinheit = KontingentEinheit;
				cont.DauerWert = KontingentDauer;
				if (!IsUb)
				{
					//Für alle anderen Typen wird die Anzahl der Monate des Zeitraums verwendet
					cont.LbrAnzahlAbs = KontZeitraum.GetTotalMonths();
				}
				cont.State = ContingentState.Active;
				cont.Bemerkungen = rootItem.Bemerkungen;
				if (editItem.Leistung.InitialSaveAction == InitialSaveAction.SendLater)
					cont.HasPendingKontingentChanges = true;

				cont.AcceptValues();
				dbDatesToCreate.Add(cont.OriginalItem);

				//Leistung Originalzustand überschreiben (Datenbankzustand)
				rootItem.RestoreOriginalValues();
				// State is changed after RestoreOriginalValues, so these flags are not overwritten
				// by the restore.
				rootItem.State = ContingentState.Storniert | ContingentState.Dublette;
				rootItem.OriginalLeistungId = rootItem.Id;
			}

			// The range is split into one quota per month. Month 0 starts on the real start day;
			// later months start on the first day of the month. For example, a start on 15 Mar
			// gives 15 Mar–31 Mar, then 1 Apr–30 Apr, and so on. Each end is the last day of its
			// month unless the overall end lies before that day. If monate is 0, no
			// monthly rows are created.
			for (int monat = 0; monat < monate; monat++)
			{
				DateTime from = (monat == 0) ? KontZeitraum.Von.Value : DateTimeHelper.FirstDayInMonth(KontZeitraum.Von.Value);
				var von = from.AddMonths(monat);
				var bis = DateTimeHelper.FirstDayInMonth(von).AddMonths(1).AddDays(-1);
				if (KontZeitraum.Bis.Value < bis) { bis = KontZeitraum.Bis.Value; }

				ZeitraumType KontingentZeitraum = new ZeitraumType(von, bis);

				AsaFlexTnKontingentViewModel newcont;
				if (IsUb)
				{
					newcont = AsyncHelper.RunSync(() => lm.CreateTnUbKontingentAsync(TnId));
				}
				else if (IsSbb)
				{
					newcont = AsyncHelper.RunSync(() => lm.CreateTnSbbKontingentAsync(TnId));
				}
				else
				{
					newcont = AsyncHelper.RunSync(() => lm.CreateTnSufKontingentAsync(TnId));
				}

				newcont.CoSachId = rootItem.CoSachId;
				newcont.Zeitraum = KontingentZeitraum;
				newcont.EreignisIdInitial = null;
				newcont.DauerEinheit = KontingentEinheit;
				newcont.Bezeichnung = AsaHelper.GenerateTnContingentName(KontingentZeitraum);
				// UB durations are spread evenly, e.g. 12 over 3 months gives 4 per monthly quota;
				// other kinds repeat the full value in every month. The division is reached only
				// when monate is at least 1, because the loop body then runs.
				newcont.DauerWert = IsUb ? KontingentDauer / monate : KontingentDauer;
				newcont.State = ContingentState.Active;
				if (editItem.Leistung.InitialSaveAction == InitialSaveAction.SendLater)
					newcont.HasPendingKontingentChanges = true;

				newcont.AcceptValues();
				dbDatesToCreate.Add(newcont.OriginalItem);

				// Existing config rows with exactly this month's range are superseded: they are
				// removed from the orphan candidates, and their database rows are relinked to the
				// new quota.
				var notinc = existingKontingente.Where(x => x.Zeitraum == KontingentZeitraum && x.Art == Leistungsart.LeistungsrunConfig).ToArray();
				if (notinc.Any())
				{
					UebungAngelegt = true;
					foreach (var b in notinc)
					{
						existingConts.Remove(b);
					}

					//Bestehende Kontingente desselben Zeitraums holen und auf das neue Kontingent verweisen lassen

					var ids = notinc.Select(x => x.Id).ToArray();

					foreach (Leistungen lstg in db.Leistungen.Where(x => ids.Contains(x.ID)))
					{
						//Nicht annehmbare Status nehmen wir ausdrücklich vom Stornieren aus!
						if (lstg.Status == null || !AsaHelper.NotAcceptableStatus.Contains(lstg.Status.Value))
						{
							lstg.Status = ContingentState.Storniert | ContingentState.Dublette;
						}
						lstg.OriginalLeistung = newcont.OriginalItem;
						lstg.TechDaten.GeaendertDatum = DateTime.Now;
						lstg.TechDaten.GeaendertUser = "SYS";
					}
				}
			}

			//Verwaiste Kontingente durch technische Kontingente ersetzen
			if (existingConts.Any())
			{
				// What is left after the monthly matching and has no OriginalLeistungId, apart
				// from Trainingsrun rows, gets a zero-duration technical quota over its own range
				// that takes its place.
				var orphans = existingConts.Where(x => !x.OriginalLeistungId.HasValue && x.Art != Leistungsart.Trainingsrun).ToArray();
				foreach (var cont in orphans)
				{
					ZeitraumType contZeitraum = new ZeitraumType(cont.Zeitraum);

					AsaFlexTnKontingentViewModel techCont;
					if (IsUb)
					{
						techCont = AsyncHelper.RunSync(() => lm.CreateTnUbKontingentAsync(TnId));
					}
					else if (IsSbb)
					{
						techCont = AsyncHelper.RunSync(() => lm.CreateTnSbbKontingentAsync(TnId));
					}
					else
					{
						techCont = AsyncHelper.RunSync(() => lm.CreateTnSufKontingentAsync(TnId));
					}

					techCont.CoSachId = rootItem.CoSachId;
					techCont.Zeitraum = contZeitraum;
					techCont.EreignisIdInitial = null;
					techCont.DauerEinheit = KontingentEinheit;
					techCont.Bezeichnung = AsaHelper.GenerateTnContingentName(contZeitraum);
					techCont.DauerWert = 0.0;
					techCont.State = ContingentState.Storniert | ContingentState.Technisch;
					if (editItem.Leistung.InitialSaveAction != InitialSaveAction.SendLater)
						techCont.HasPendingKontingentChanges = false;

					techCont.AcceptValues();
					dbDatesToCreate.Add(techCont.OriginalItem);

					// Both the orphan row and every row already pointing to it are moved to the
					// technical quota, so no row is left pointing to a cancelled quota.
					foreach (Leistungen curCont in db.Leistungen.Where(x => x.ID == cont.Id || x.OriginalLeistungId == cont.Id).OrderByDescending(x => x.ID).ToArray())
					{
						UebungAngelegt = true;
						if (!curCont.Status.HasValue || !AsaHelper.NotAcceptableStatus.Contains(curCont.Status.Value))
						{
							curCont.Status = ContingentState.Storniert | ContingentState.Dublette;
						}
						curCont.OriginalLeistung = techCont.OriginalItem;
						curCont.TechDaten.GeaendertDatum = DateTime.Now;
						curCont.TechDaten.GeaendertUser = "SYS";
					}
				}
			}

			foreach (Leistungen item in dbDatesToCreate)
			{
				db.Leistungen.AddObject(item);
			}
			// The result is also true when only new rows were queued and no existing row was
			// relinked.
			UebungAngelegt = UebungAngelegt || dbDatesToCreate.Any();
			return UebungAngelegt;
		}
		
		/// <summary>
		/// Hook methods below do nothing by default (valid, no-op, proceed, no veto) so subclasses
		/// override only what they need.
		/// </summary>
		internal virtual Task<ValidationResult> ValidateUpdatePrerequisitesAsync(LeistungBaseViewModel item)
		{
			return Task.FromResult(ValidationResult.ValidResult);
		}

		internal virtual Task AfterSuccessfulUpdate(LeistungEditBaseViewModel item, bool isAdding)
		{
			return Task.CompletedTask;
		}

		internal virtual Task<bool> BeforeUpdate(LeistungEditBaseViewModel item, bool isAdding)
		{
			return Task.FromResult(true);
		}

		/// <summary>
		/// Only added items are appended, because an edited item is already in Items.
		/// </summary>
		internal virtual void SuccessfulUpdateCallback(LeistungBaseViewModel item, bool isAdding)
		{
			if (isAdding)
				Items.Add(item);
		}

		internal virtual bool BeforeDeletionCallback(LeistungBaseViewModel[] ItemsToDelete)
		{
			return true;
		}

		internal virtual void SuccessfulDeletionCallback(LeistungBaseViewModel[] items)
		{
			foreach (var item in items)
			{
				Items.Remove(item);
			}
		}

		/// <summary>
		/// async void, so callers cannot await it; the busy indicator is cleared only after
		/// DeleteItemAsync finishes.
		/// </summary>
		internal virtual async void StartDelete(LeistungBaseViewModel[] ItemsToDelete)
		{
			bool Single = ItemsToDelete.Length == 1;

			// A subclass can veto the deletion before the user is asked.
			if (!(BeforeDeletionCallback(ItemsToDelete)))
			{
				return;
			}

			// The prompt names the item for a single deletion and gives only the count for
			// several; Cancel is the default answer.
			if (Msg.Show(
				"Leistungen",
				"Vorgehensweise bestätigen",
				"Wollen Sie " + (Single ? "die Leistung<br/><br/>\"" + ItemsToDelete.First().Bezeichnung + "\"<br/><br/>" : $"die {ItemsToDelete.Length} gewählten Leistungen") + " wirklich löschen?",
				MsgButtons.OkCancel, MsgIcons.Question, MsgResult.Cancel) == MsgResult.OK)
			{
				SetBusy("Leistungen werden gelöscht...");

				await DeleteItemAsync(ItemsToDelete);

				ClearBusy();
			}
		}

		/// <summary>
		/// Saves one item and returns true when done or skipped, false when the user ends the retry
		/// loop after a failure. A context passed in as dbExist is used and left open; otherwise a
		/// new one is created and disposed here.
		/// </summary>
		internal async Task<bool> UpdateItemAsync(LeistungBaseViewModel Item, Action<LeistungBaseViewModel, bool> successfulUpdateCallback = null,
			Func<QlDataContext, Task> AdditionalUpdateProcess = null, QlDataContext dbExist = null)
		{
			while (true)
			{
				try
				{
					QlDataContext db = dbExist ?? ConnectionManager.NewDataContext(nameof(UpdateItemAsync));

					// The entity reference is kept so that a change to Item.OriginalItem made by
					// AdditionalUpdateProcess can be seen afterwards.
					var origItem = Item.OriginalItem;

					if (AdditionalUpdateProcess != null)
					{
						await AdditionalUpdateProcess(db);
					}

					if (origItem != Item.OriginalItem)
					{
						//unzulässige Änderungen während des Aktualisierens - daher nicht speichern!
						return true;
					}

					bool IsAdding = (Item.Id == 0);

					Leistungen DbItem;

					if (IsAdding)
					{
						DbItem = Item.OriginalItem;
						db.Leistungen.AddObject(DbItem);
					}
					else
					{
						// SingleAsync throws if no row or more than one row has this ID; the catch
						// below handles that like any other save error.
						DbItem = await db.Leistungen.SingleAsync(b => b.ID == Item.Id);
					}

					Item.WriteValues(DbItem);

					// Nothing is saved, and the callback does not run, when writing the values
					// leaves the context unchanged; the method still returns true.
					if (db.HasChanges(true))
					{
						DbItem.TechDaten.ChangedNow();

						await ((ObjectContext) db).SaveChangesAsync();
						Log.Info($"LeistungenBaseViewModel::UpdateItemAsync - Leistung {(IsAdding ? "hinzugefügt" : "aktualisiert")}: Id {Item.Id}");

						// After saving, the item reads the stored state back (for a new row this
						// includes its generated Id), and the saved entity becomes its new
						// OriginalItem.
						Item.ReadValues(DbItem);
						Item.OriginalItem = DbItem;

						successfulUpdateCallback?.Invoke(Item, IsAdding);
					}

					if (dbExist == null)
					{
						db.Dispose();
					}

					return true;
				}
				catch (Exception ex)
				{
					Log.Info("LeistungenBaseViewModel::UpdateItemAsync - Exception: " + ex.Message);
					// Choosing Analyse (also the default) starts the whole save again from the
					// top; any other answer leaves the loop and the method returns false.
					if (Msg.Show("Leistung", "Fehler beim Speichern", "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
						MsgButtons.OkAnalyse, MsgIcons.Error, MsgResult.Analyse, ex) == MsgResult.Analyse) continue;
					break;
				}
			}

			return false;
		}

		/// <summary>
		/// Leistung and CoFremdleistung use the item titles and the two group kinds use the group
		/// titles; any other kind throws.
		/// </summary>
		internal virtual string GetDialogTitle(Leistungsart type, bool isAdding)
		{
			switch (type)
			{
				case Leistungsart.Leistung:
				case Leistungsart.CoFremdleistung:
					return isAdding ? AddItemDisplayName : EditItemDisplayName;
				case Leistungsart.LeistungsrunConfig:
				case Leistungsart.Trainingsrun:
					return isAdding ? AddGroupDisplayName : EditGroupDisplayName;
				default:
					throw new NotSupportedException($"LeistungenBaseViewModel::GetDialogTitle - {type} not supported!");
			}
		}

		/// <summary>
		/// async void wrapper that shows a busy message around LoadDataAsync, which does nothing
		/// here until a subclass overrides it.
		/// </summary>
		public override async void LoadData(LoadEventMessage data)
		{
			SetBusy("Leistungen werden abgerufen...");

			await LoadDataAsync(data);

			ClearBusy();
		}

		public virtual bool CheckLoadPrerequisites()
		{
			return true;
		}

		public void EnsureOrderType()
		{
		}

		internal virtual Task LoadDataAsync(LoadEventMessage data)
		{
			return Task.CompletedTask;
		}

		public override bool LoadDataRequested(LoadEventMessage data)
		{
			return true;
		}

		public override bool SaveDataRequested(SaveEventMessage data)
		{
			return true;
		}

		public override bool SaveData(SaveEventMessage data)
		{
			return true;
		}

		#endregion
    }
}
