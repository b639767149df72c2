/*
 * Drives a hamburger-menu page that lists a participant's building blocks (Bausteine), one
 * navigation entry per block plus a trailing "Neuer Baustein" command item. LoadData fills the
 * Bausteine list from the database, builds the menu from it and then loads the active report book
 * in the background. Adding, copying, deleting and re-sorting blocks all work on that list and the
 * menu together, so both must stay in the same order. Deletion is a soft delete followed by
 * renumbering. The printing members turn the selected block, its sections and all loaded blocks
 * into print data, navigation properties and variables.
 */
using Priletra.note.common;
using Types = Raldero.Types;
using CmnCls = Priletra.life.data.EntityClasses;
using ComponentsCommands = Raldero.Components.Commands;
using Dialogs = Raldero.Components.Dialogs;
using HamburgerMenu = Raldero.Components.HamburgerMenu;
using Infrastructure = Raldero.Infrastructure.Messages;
using Messaging = Raldero.Components.Messaging;
using LogFrame = Ql.Logging;
using Miscellaneous = Raldero.Components.Miscellaneous;
using Printing = Priletra.life.Printing;
using Windows = System.Windows;
using Models = Priletra.life.Content.Doku.Bausteine.Models;
using System;
using System.Collections.ObjectModel;
using UiManaged = Priletra.life.Content.Doku.Bausteine.ViewModels.BausteinViewModel;
using static Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider;
using evrilix.Reporting;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Threading.Tasks;
using System.Runtime.ExceptionServices;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.Content.Controls;
using Priletra.life.Content.Meldungen.Dialogs;
using Priletra.life.Enumerations;
using Path = System.IO.Path;

namespace Priletra.life.Content.Doku.Bausteine.Views
{
	public partial class BausteinePageViewModel : HamburgerMenu.HamburgerMenuViewModelBase, Raldero.Infrastructure.Interfaces.ILoadDataAware, Printing.ISupportPrinting
	{
		#region Members

		/// <summary>
		/// Glyph colours: purple for the add command, and blue, green or orange for QB, Ausbildung
		/// and general blocks in CreateNavigationItem.
		/// </summary>
		private static readonly SolidColorBrush PurpleBrush = (SolidColorBrush)App.GetBrush("QlPurpleDark");
		private static readonly SolidColorBrush BlueBrush = (SolidColorBrush)App.GetBrush("QlBlueLight");
		private static SolidColorBrush GreenBrush = (SolidColorBrush)App.GetBrush("QlGreenLight");
		private static readonly SolidColorBrush OrangeBrush = (SolidColorBrush)App.GetBrush("QlYellowDark");

		private readonly System.Windows.Thickness DefaultBorderThickness = new (1);
		private readonly System.Windows.CornerRadius DefaultCornerRadius = new (4);

		/// <summary>
		/// The loaded blocks, in the same order as the navigation items in HamburgerMenuItems;
		/// Reihenfolge values are renumbered from this order after a delete.
		/// </summary>
		private List<UiManaged> Bausteine;
		/// <summary>
		/// Registration id taken from the load parameters; new blocks created by StartAddByDialog
		/// are attached to it.
		/// </summary>
		private int ActiveTnId;
		/// <summary>
		/// Holds the result of the background load until AdditionalDataLoaded copies it into
		/// AktivesBerichtsheft on the calling context.
		/// </summary>
		private CmnCls.Berichtshefte Berichtsheft;

		#endregion
		#region Properties

		#region Printing

		/// <summary>
		/// Fixed print document and data type that identify this page to the printing module.
		/// </summary>
		public Raldero.Types.Enums.PrintDocument PrintDocument { get; set; } = Raldero.Types.Enums.PrintDocument.Bausteinplanung;
		public Printing.PrintDataTypes PrintDataType { get; set; } = Printing.PrintDataTypes.Teilnahme;

		#endregion

		#endregion
		#region Constructors

		public BausteinePageViewModel()
		{
			// Both are wired here so that the sort callback and the add command exist before the
			// menu is built in LoadData.
			SortCompletedAction = OnSortCompleted;
			AddCommand = new ("AddCommand", AddCommandExecuted, AddCommandCanExecute);
		}

		#endregion

		#region Sort

		public Action<HamburgerMenu.NavigationItem[]> SortCompletedAction { get; }
		/// <summary>
		/// Called after the user drags menu entries into a new order; each item's SortDataContext
		/// must be a block view model, otherwise the cast throws. Each block is saved individually
		/// while the busy overlay is shown.
		/// </summary>
		private void OnSortCompleted(HamburgerMenu.NavigationItem[] navigationItems)
		{
			SetBusy("Sortierung wird gespeichert...", true);
			foreach (HamburgerMenu.NavigationItem navigationItem in navigationItems)
				((UiManaged)navigationItem.SortDataContext).Save();
			ClearBusy();
		}

		#endregion


		#region AktivesBerichtsheft - Dependency Property

		public CmnCls.Berichtshefte AktivesBerichtsheft
		{
			// Setting a new report book runs AktivesBerichtsheftChanged, which refreshes the
			// selected block's note integration visibility.
			get => GetValue<CmnCls.Berichtshefte>();
			set => SetValue(value, AktivesBerichtsheftChanged);
		}

		#endregion

		#region AddBausteinCommand + DeleteBausteinCommand
		public ComponentsCommands.RelayCommand AddCommand { get; }

		/// <summary>
		/// Enabled only when the rights manager allows the page's AddCommand for the current user.
		/// </summary>
		private bool AddCommandCanExecute() => MainModule.GetRightsManager().AllowCommand(typeof(BausteinePage), BausteinePage.AddCommand.Name);
		private void AddCommandExecuted() => StartAddByDialog();

		#region AddByDialog
		/// <summary>
		/// Builds an unsaved block for ActiveTnId, asks for the block type and then for a plan.
		/// Only when a plan is picked is the block filled, saved and inserted into the menu. Its
		/// order number is one past the highest loaded one, e.g. loaded orders 1, 2, 4 give 5; with
		/// no blocks it starts at 1.
		/// </summary>
		internal void StartAddByDialog()
		{
			var Entry = new BausteinDataViewModel(new CmnCls.BausteineTn
			{
				Bezeichnung = "Neuer Baustein",
				TeilnahmeverlaufID = ActiveTnId,
				BeteiligtBetrieb = false,
				BeteiligtSchule = false,
				BeteiligtTraeger = true,
				Reihenfolge = Bausteine.Any() ? Bausteine.Max(x => x.Data.Reihenfolge) + 1 : 1
			});

			// Extra argument for the plan selection dialog: the plan entity type for QB or
			// Ausbildung, or no argument for a general block.
			object[] Attribut;

			#region ask for Baustein-Art

			var result = Dialogs.Msg.Show("Baustein hinzufügen",
				"Wählen Sie die Art des Bausteins",
				"Priletra.life unterstützt drei Arten von Bausteinen: Ausbildungsbausteine, Qualifizierungsbausteine (QB) und allgemeine Bausteine. Ausbildungsbausteine werden i.d.R. in Maßnahmen verwendet, die die Ausbildung von Tn zum Ziel haben (z.B. BaE), Qualifizierungsbausteine i.d.R. in BvB-Maßnahmen und allgemeine Bausteine können Sie bei einem standardisierten Qualifizierungsablauf einsetzen. Die Bausteine werden im Programmbereich \"Ablaufpläne\" konfiguriert.<br />" +
				"Welche Bausteinart möchten Sie hinzufügen?",
				new Dialogs.MsgCustomButtons()
				{
					Button1Content = "Allgemein",
					Button2Content = "Ausbildung",
					Button3Content = "QB",
					MsgButtons = Dialogs.MsgButtons.RetryCancel
				}, Dialogs.MsgIcons.Information, Dialogs.MsgResult.Button3);
			// Button3 (QB) is also the dialog's default result; any result other than the three
			// buttons, such as cancelling, ends the method without creating anything.
			switch (result)
			{
				case Dialogs.MsgResult.Button3:
					Attribut = new object[] { typeof(CmnCls.LehrpläneQualifizierungsbausteine) };
					break;
				case Dialogs.MsgResult.Button2:
					Attribut = new object[] { typeof(CmnCls.LehrpläneAusbildungsbausteine) };
					break;
				case Dialogs.MsgResult.Button1:
					Attribut = Array.Empty<object>();
					break;
				default:
					return;
			}

			#endregion

			Dialog.ShowSelectDialog<Ablaufpläne.IAblaufplanViewModel>(
				typeof(
					Ablaufpläne.AblaufplänePage),
				"Wählen Sie den zugrundeliegenden Ablaufplan aus:",
				async (Lehrplan) =>
				{

					// Runs after a plan is chosen; the plan's name replaces the "Neuer Baustein"
					// placeholder, and the type flags follow the runtime type of the plan's
					// original item, so exactly one of IstAB, IstQB and IstAllg ends up true.
					Entry.Bezeichnung = Lehrplan.Bezeichnung;
					Entry.LehrplanID = Lehrplan.Id;
					Entry.IstAB = (Lehrplan.GetOriginalItem() as CmnCls.LehrpläneAusbildungsbausteine) != null;
					Entry.IstQB = (Lehrplan.GetOriginalItem() as CmnCls.LehrpläneQualifizierungsbausteine) != null;
					Entry.IstAllg = !Entry.IstAB && !Entry.IstQB;

					int LehrplanID = Lehrplan.Id;
					await using (var db = ConnectionManager.NewDataContext())
					{
						// Only non-deleted plan contents are copied, in the plan's own order, each
						// becoming a section that starts with status Ausstehend.
						var Inhalte = await db.LehrpläneInhalte
												.AsNoTracking()
												.Where(x => x.LehrplanID == LehrplanID && x.TechDaten.Geloescht == false)
												.OrderBy(x => x.Reihenfolge)
												.ToArrayAsync();

						Entry.Abschnitte =
							new ObservableCollection<AbschnittViewModel>(
								Inhalte.Select(x =>
									new AbschnittViewModel(new CmnCls.BausteineTnAbschnitte
									{
										Abschnitt = x.Abschnitt,
										Abschnittsname = x.Abschnittsname,
										BezugARP = x.BezugARP,
										BezugRLP = x.BezugRLP,
										RelativerZeitraum = x.Zeitraum,
										Kategorie = x.Kategorie,
										KompetenzID = x.KompetenzID,
										LehrplanabschnittID = x.ID,
										Methode = x.Methode,
										Reihenfolge = x.Reihenfolge,
										Status = (int)Raldero.Types.Enums.LehrplanAbschnittStatus.Ausstehend,
										Thema = x.Thema,
									})
								)
							);

						// The block is added to the list and saved before its menu entry is
						// created, so the entry's glyph shows the order number computed above.
						var NewItem = new UiManaged(Entry) { ParentViewModel = this };
						Bausteine.Add(NewItem);
						NewItem.Save();

						// The last menu item is the add command built in InitializeMenuItems, so
						// the new entry goes just before it; with 3 blocks the menu has 4 items,
						// and the new entry is inserted at index 3.
						int Index = HamburgerMenuItems.Count - 1;
						HamburgerMenu.NavigationItem NavigationItem = CreateNavigationItem(NewItem);
						HamburgerMenuItems.Insert(Index, NavigationItem);
						HamburgerMenuSelectedItem = NavigationItem;
					}
				}, Attribut);
		}
		#endregion

		#region BausteineKopieren
		/// <summary>
		/// Copies the selected block to other participants' registrations; the selection dialog
		/// receives 0, the excluded participant ids and the allowed statuses Aktiv and
		/// Keine_Auswahl.
		/// </summary>
		public void StartCopyByDialog(int[] exceptedTnIds)
		{
			var EntryToCopy = GetCurrentViewModel<UiManaged>();

			var stati = new Raldero.Types.Enums.Teilnahmestatus[]
			{
				Raldero.Types.Enums.Teilnahmestatus.Aktiv,
				Raldero.Types.Enums.Teilnahmestatus.Keine_Auswahl
			};
			
			var ret = Dialog.ShowSelectDialog<IEnumerable<TeilnehmerPage.TeilnehmerAnschrift>>(
				typeof(TeilnehmerPage),
				"Dokumentationen auswählen",
				new object[]
				{
					0,
					exceptedTnIds,
					stati
				});

			if (ret is null) // Abbruch
				return;

			StartCopyBaustein(EntryToCopy.Data, ret);
		}

		/// <summary>
		/// async void, so the caller returns at once; the result message appears only after the
		/// copy task has finished.
		/// </summary>
		private async void StartCopyBaustein(BausteinDataViewModel EntryToCopy, object ReturnValue)
		{
			// Participants without a registration id are dropped, so an empty selection leads to
			// no copies but still to the success message.
			int[] TnvIds =
				((IEnumerable<TeilnehmerPage.TeilnehmerAnschrift>)ReturnValue)
					.Where(x => x.TvID.HasValue).Select(x => x.TvID.Value)
					.ToArray();

			Log.Info($"{nameof(BausteinePage)}: {EntryToCopy.Bezeichnung} kopieren auf TnV-IDs {string.Join(",", TnvIds)}");

			bool HasError = await CopyBausteinAsync(EntryToCopy, TnvIds);

			if (HasError)
				Dialogs.Msg.Show("Baustein kopieren",
							"Kopiervorgang abgeschlossen",
							"Das Kopieren des Bausteins, auf die ausgewählten Dokumentationen, wurde mit Fehlern abgeschlossen.",
							Dialogs.MsgButtons.OK,
							Dialogs.MsgIcons.Warning,
							Dialogs.MsgResult.OK);
			else
				Dialogs.Msg.Show("Baustein kopieren",
							"Kopiervorgang erfolgreich abgeschlossen",
							"Das Kopieren des Bausteins, auf die ausgewählten Dokumentationen, ist abgeschlossen.",
							Dialogs.MsgButtons.OK,
							Dialogs.MsgIcons.Success,
							Dialogs.MsgResult.OK);
		}

		/// <summary>
		/// Runs the copy on the thread pool with one data context for all targets and saves
		/// everything in a single SaveChangesAsync call. Returns true when saving failed and the
		/// user gave up, false when the save went through.
		/// </summary>
		private Task<bool> CopyBausteinAsync(BausteinDataViewModel EntryToCopy, int[] AktiveTnvIds)
		{
			return Task.Run<bool>(async () =>
			{
				bool Cancel = false;

				await using (var db = ConnectionManager.NewDataContext())
				{
					// Sections are taken once from the source block and duplicated for every
					// target registration.
					var Abschnitte = EntryToCopy.Abschnitte.ToArray();

					foreach (int TnvID in AktiveTnvIds)
					{
						var Bausteine = new CmnCls.BausteineTn()
						{
							Bemerkungen = EntryToCopy.Bemerkungen,
							BeteiligtBetrieb = EntryToCopy.BeteiligtBetrieb,
							BeteiligtSchule = EntryToCopy.BeteiligtSchule,
							BeteiligtTraeger = EntryToCopy.BeteiligtTraeger,
							Bezeichnung = EntryToCopy.Bezeichnung,
							LehrplanID = EntryToCopy.LehrplanID,
							TeilnahmeverlaufID = TnvID,
							TnNr = EntryToCopy.TnNr,
							Wertung = EntryToCopy.Wertung?.ToString(),
							Zeitraum = new (EntryToCopy.Zeitraum),
						};

						// The copy is placed after the highest non-deleted order number of that
						// registration, e.g. existing orders up to 7 give 8, and none gives 1.
						var result = await db.BausteineTn.Where(x => x.TeilnahmeverlaufID == TnvID && x.TechDaten.Geloescht == false)
																.OrderByDescending(x => x.Reihenfolge).FirstOrDefaultAsync();
						if (result is null)
							Bausteine.Reihenfolge = 1;
						else
							Bausteine.Reihenfolge = result.Reihenfolge + 1;


						foreach (var Abschnitt in Abschnitte)
						{
							// New entities are built field by field so that each copy gets its own
							// section rows and time span objects.
							CmnCls.BausteineTnAbschnitte NewAbschnitt = new ()
							{
								Abschnitt = Abschnitt.Abschnitt,
								Abschnittsname = Abschnitt.Abschnittsname,
								BezugARP = Abschnitt.BezugARP,
								BezugRLP = Abschnitt.BezugRLP,
								RelativerZeitraum = new (Abschnitt.RelativerZeitraum),
								Kategorie = Abschnitt.Kategorie,
								KompetenzID = Abschnitt.KompetenzID,
								LehrplanabschnittID = Abschnitt.LehrplanabschnittID,
								Methode = Abschnitt.Methode,
								Reihenfolge = Abschnitt.Reihenfolge,
								Status = (int)Abschnitt.Status,
								Thema = Abschnitt.Thema,
							};

							Bausteine.Abschnitte.Add(NewAbschnitt);
						}

						db.BausteineTn.Add(Bausteine);
					}

					// Retry loop: a Retry answer saves again with the same pending changes, Cancel
					// returns true at once, and Ignore sets Cancel, which logs the error and ends
					// the loop with true.
					while (Cancel == false)
					{
						try
						{
							await db.SaveChangesAsync();
							break;
						}
						catch (Exception e)
						{
							switch (Dialogs.Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte, Priletra.life.Resources.Strings.SaveErrorMessageTitle, Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry, Raldero.Components.Dialogs.MsgButtons.RetryCancel, Raldero.Components.Dialogs.MsgIcons.Error, Raldero.Components.Dialogs.MsgResult.Cancel, e))
							{
								case Raldero.Components.Dialogs.MsgResult.Ignore:
									Cancel = true;
									break;
								case Raldero.Components.Dialogs.MsgResult.Cancel:
									return true;
								case Raldero.Components.Dialogs.MsgResult.Retry:
									continue;
							}
							Log.Error($"{nameof(BausteinePage)}::{nameof(CopyBausteinAsync)} Exception: {e}");
						}
					}
				}

				return Cancel;
			});
		}

#endregion

		#region BausteinLöschen
		/// <summary>
		/// Asks for confirmation showing the block's name; only a Yes answer deletes.
		/// </summary>
		public void StartDeleteByDialog()
		{
			var entry = GetCurrentViewModel<UiManaged>();

			var result = Dialogs.Msg.Show("Baustein löschen",
				"Baustein löschen",
				"Möchten Sie den ausgewählten Baustein '" + entry.Data.Bezeichnung + "' wirklich löschen?" +
				"<br/><br/>" +
				"Die Inhalte werden ebenfalls gelöscht. Sofern die gelöschten Abschnitte in verknüpften Programmbereichen, wie z.B. einem Berichtsheft, verwendet wurden, werden die Beziehungen nicht mehr ersichtlich sein."
				, Dialogs.MsgButtons.YesNo, Dialogs.MsgIcons.Question, Dialogs.MsgResult.None);

			if (result == Dialogs.MsgResult.Yes)
			{
				SetBusy("Baustein wird gelöscht...");
				DeleteBaustein(entry);
				ClearBusy();
			}
		}

		/// <summary>
		/// Soft delete: the block is flagged with deletion date and user and saved, then removed
		/// from the list and the menu. The remaining blocks are renumbered.
		/// </summary>
		private void DeleteBaustein(UiManaged entry)
		{
			var TechDaten = entry.Data.TechDaten;
			TechDaten.Geloescht = true;
			TechDaten.GeloeschtDatum = DateTime.Now;
			TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
			entry.Save();

			Bausteine.Remove(entry);
			// The menu entry is found by reference to the block view model; Single throws if there
			// is not exactly one such entry.
			var tempArray = HamburgerMenuItems.OfType<HamburgerMenu.NavigationItem>().ToArray();
			HamburgerMenuItems.Remove(tempArray.Single(x => x.NavigationTargetParameter == (object)entry)); // Menüeintrag entfernen

			// Selection is reset at background priority, after the dispatcher has handled the
			// removal of the menu entry.
			System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
			{
				HamburgerMenuSelectedItem = tempArray.FirstOrDefault();
			}), System.Windows.Threading.DispatcherPriority.Background);

			ReorderBausteine();
		}

		/// <summary>
		/// Renumbers blocks 1..n in list order and saves each one; after deleting the second of
		/// three, the former third becomes 2.
		/// </summary>
		private void ReorderBausteine()
		{
			int i = 1;
			foreach (UiManaged item in Bausteine)
			{
				item.Data.Reihenfolge = i++;
				item.Save();
			}
		}
		#endregion



		#endregion

		/// <summary>
		/// Menu layout: one navigation item per loaded block in list order, followed by the add
		/// command as the last item; StartAddByDialog relies on that last position.
		/// </summary>
		public override IList<HamburgerMenu.IHamburgerMenuItem> InitializeMenuItems()
		{
			var Bausteine = this.Bausteine.Select(x => CreateNavigationItem(x))
										.ToArray();

			var BottomBarItems = new HamburgerMenu.IHamburgerMenuItem[] {
				new HamburgerMenu.CommandItem("Neuer Baustein")
				{
					Glyph = "symbol-add",
					Command = AddCommand,
					ToolTipText = "Neuen Baustein erstellen",
					IsAutoGlyph = false,
					GlyphForeground = PurpleBrush,
				},

			};
			return Bausteine.Concat(BottomBarItems).ToArray();
		}

		/// <summary>
		/// The glyph text is read through a function, so a renumbered block shows its new order
		/// without rebuilding the item. QB takes precedence over Ausbildung when choosing the
		/// colour.
		/// </summary>
		private HamburgerMenu.NavigationItem CreateNavigationItem(UiManaged entry)
		{
			HamburgerMenu.NavigationItem NewItem = new HamburgerMenu.NavigationItem(entry.Data.Bezeichnung)
			{
				AutoGlyphType = Miscellaneous.AutoIconGeometryType.Image,
				IsAutoGlyph = true,
				GlyphValueFunction = () => entry.Data.Reihenfolge.ToString(),
				GlyphBackground = (entry.Data.IstQB) ? BlueBrush : ((entry.Data.IstAB) ? GreenBrush : OrangeBrush),
				GlyphBorderThickness = DefaultBorderThickness,
				GlyphCornerRadius = DefaultCornerRadius,
				NavigationTarget = typeof(BausteinView),
				NavigationTargetParameter = entry
			};
			return NewItem;
		}
		/// <summary>
		/// The page uses no separate bottom bar; the add command sits inside the menu list.
		/// </summary>
		public override IList<HamburgerMenu.IHamburgerMenuBottomBarItem> InitializeBottomBarItems()
		{
			return new List<HamburgerMenu.IHamburgerMenuBottomBarItem>();
		}

		#region LoadData
		/// <summary>
		/// Parameters must be a ValueTuple of registration ids and the active registration id,
		/// otherwise the unboxing cast throws. The report book load is started but not awaited, so
		/// ClearBusy runs before it finishes and AktivesBerichtsheft is set later by the callback.
		/// </summary>
		public async void LoadData(Raldero.Infrastructure.Messages.LoadEventMessage data)
		{
			SetBusy("Bausteine werden abgerufen...");

			var Data = (ValueTuple<int[], int>)data.Parameters;
			this.ActiveTnId = Data.Item2;
			await LoadDataAsync(Data.Item1, Data.Item2);

			HamburgerMenuItems = new ObservableCollection<HamburgerMenu.IHamburgerMenuItem>(InitializeMenuItems());

			HamburgerMenuSelectedItem = HamburgerMenuItems.OfType<HamburgerMenu.NavigationItem>().FirstOrDefault();

			LoadAdditionalData(Data.Item1, Data.Item2, AdditionalDataLoaded);
			ClearBusy();
		}


		/// <summary>
		/// Loads the non-deleted blocks of all given registrations, ordered by Reihenfolge, without
		/// tracking, and attaches each block's plan from a second query.
		/// </summary>
		private async Task LoadDataAsync(int[] ActiveRegistrationIDs, int TnId)
		{
			await using var db = ConnectionManager.NewDataContext();

			CmnCls.BausteineTn[] ListBausteine = await db.BausteineTn.AsNoTracking()
														.Where(x => ActiveRegistrationIDs.Contains(x.TeilnahmeverlaufID) && x.TechDaten.Geloescht == false)
														.OrderBy(x => x.Reihenfolge)
														.ToArrayAsync();

			Bausteine = new List<UiManaged>(ListBausteine.Select(x => new UiManaged(x)
			{
				ParentViewModel = this
			}));


			int[] LehrplanIds = ListBausteine.Where(x => x.LehrplanID.HasValue).Select(x => x.LehrplanID.Value).ToArray();


			// Lehrpläne
			var Lehrpläne = await db.Lehrpläne.AsNoTracking().Where(x => LehrplanIds.Contains(x.ID)).ToArrayAsync();

			// Zuordnungen
			foreach (CmnCls.BausteineTn BausteinTn in ListBausteine.Where(x => x.LehrplanID.HasValue))
			{
				// A block whose plan id matches no loaded plan gets a null Lehrplan.
				var Lehrplan = Lehrpläne.SingleOrDefault(x => x.ID == BausteinTn.LehrplanID.Value);
				BausteinTn.Lehrplan = Lehrplan;
			}
		}

		private async void LoadAdditionalData(int[] ActiveRegistrationIDs, int TnId, Action CallbackAction)
		{
			await Task.Run(() => LoadAdditionalDataAsync(ActiveRegistrationIDs, TnId));

			if (CallbackAction is not null)
				CallbackAction();
		}

		// The active report book of the registrations, which AdditionalDataLoaded shows.
		private async Task LoadAdditionalDataAsync(int[] ActiveRegistrationIDs, int TnId)
		{
			await using var db = ConnectionManager.NewDataContext();
			// Ordering descending on the boolean puts a book of the active registration before
			// books of other registrations; with none active, the result is null.
			Berichtsheft = await db.Berichtshefte.AsNoTracking().Where(x => ActiveRegistrationIDs.Contains(x.TeilnahmeverlaufID) && x.IstAktiv && x.TechDaten.Geloescht == false).OrderByDescending(x => x.TeilnahmeverlaufID == TnId).FirstOrDefaultAsync();
		}

		private void AdditionalDataLoaded()
		{
			AktivesBerichtsheft = Berichtsheft;
		}

		#endregion

		public bool IsLoaded { get; set; }

		public bool LoadDataRequested(Raldero.Infrastructure.Messages.LoadEventMessage data)
		{
			return true;
		}

		private void AktivesBerichtsheftChanged()
		{
            // Notifies only the currently selected block; others read the new book when they are
            // shown.
            UiManaged entry = GetCurrentViewModel<UiManaged>();
			if (entry is not null)
				entry.Data.Changed(nameof(BausteinDataViewModel.NoteIntegrationVisibility));
		}

		
		/// <summary>
		/// Saves the selected block, or reports success when none is selected.
		/// </summary>
		public bool Save() => GetCurrentViewModel<UiManaged>()?.Save() ?? true;
		public bool OneTimeDefinitionRequest { get; set; }
		public int? PrintSubId { get; set; } = null;
		public bool IsExport { get; set; }

		public void BeforeDesignExecute(object sender, Printing.BeforeDesignEventArgs e)
		{
		}

		public Task BeforePrintExecute(object sender, Printing.BeforePrintEventArgs e)
		{
			return Task.CompletedTask;
		}

		public void AfterPrintExecute(object sender, Printing.AfterPrintEventArgs e)
		{	
		}

		public void PrintFinished(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Saves first so the printout reflects current edits. Returns a tuple of the block model,
		/// its section models and the data of all loaded blocks, or null after a warning when no
		/// block is selected.
		/// </summary>
		public async Task<object> GetPrintDataAsync()
		{
			this.Save();

			UiManaged CurrentDocInstance = GetCurrentViewModel<UiManaged>();
			if (CurrentDocInstance is not null)
			{
				var Baustein = CurrentDocInstance.Data.OriginalItem;

				var Abschnitte = new List<Models.AbschnittPrintModel>();

				foreach (AbschnittViewModel Abschnitt in CurrentDocInstance.Data.Abschnitte)
				{
					Abschnitte.Add(new Models.AbschnittPrintModel
					{
						Bausteinabschnitt = Abschnitt.OriginalItem,
						Berichtshefteinträge = Abschnitt.Berichtshefteinträge?.ToArray(),
						ZeitSoll = Abschnitt.ZeitSoll,
						ZeitEinheit = Abschnitt.ZeitEinheit.GetEnumDescription(true),
						Dauer = Abschnitt.RelativerZeitraum.ToString(),
						Zeitraum = Abschnitt.Zeitraum.ToString(),
						ZeitIst = Abschnitt.ZeitIst
					});
				}

				return await Task.FromResult((new Models.BausteinPrintModel
				{
					Baustein = Baustein,
					AblaufplanZeitraum = Baustein.Lehrplan is not null ? Baustein.Lehrplan.Zeitraum.ToString() : "Keine Angabe",
					AktivesBerichtsheft = new Models.BerichtsheftPrintModel { Bezeichnung = AktivesBerichtsheft is not null ? AktivesBerichtsheft.Bezeichnung : ""},
					ZeitIst = CurrentDocInstance.Data.ZeitIst,
					ZeitProzent = CurrentDocInstance.Data.ZeitProzent,
					ZeitSoll = CurrentDocInstance.Data.ZeitSoll
				}, Abschnitte, Bausteine.Select(x => x.Data).ToArray()));
			}
			// if error
			Dialogs.Msg.Show("Drucken", 
						Priletra.life.Resources.Strings.TopDruckenNichtMöglich, 
						"Der Druck kann nicht gestartet werden, da kein Baustein ausgewählt wurde.<br/><br/>Ohne ausgewählten Baustein kann die Druckfunktion dieser Seite nicht aufgerufen werden.", 
						Dialogs.MsgButtons.OK,
						Dialogs.MsgIcons.Warning,
						Dialogs.MsgResult.None);
			return null;
		}



		/// <summary>
		/// Describes the shape of the print data for the report designer: Baustein with its block,
		/// period, plan (labelled Ablaufplan) and report book, the Abschnitte with their section
		/// entities, and the Bausteine list, matching the three parts returned by
		/// GetPrintDataAsync.
		/// </summary>
		public NavigationProperties GetPrintNavigationParameter()
		{
			var np = new NavigationProperties("Bausteinplanung", "", null);
			var Baustein = np.Add("Baustein", "", "", false);
			var Baustein2 = Baustein.Add("Baustein");
			Baustein2.Add("Zeitraum");
			Baustein2.Add("Lehrplan", "Ablaufplan", "Ablaufplan", false);
			Baustein.Add("AktivesBerichtsheft");

			var Abschnitte = np.Add("Abschnitte");
			Abschnitte.Add("Bausteinabschnitt", "", "", false);
			np.Add("Bausteine");

			return np;
		}

		/// <summary>
		/// Returns an empty dictionary when no block is selected; otherwise block fields and data
		/// of the active participant from MainModule.
		/// </summary>
		public Dictionary<string, object> GetPrintVariables()
		{
			var ret = new Dictionary<string, object>();

			UiManaged CurrentDocInstance = GetCurrentViewModel<UiManaged>();
			if (CurrentDocInstance is null)
				return ret;

			CmnCls.BausteineTn Baustein = CurrentDocInstance.Data.OriginalItem;

			ret.Add("Baustein.Bezeichnung", Baustein.Bezeichnung);
			ret.Add("Baustein.Zeitraum", Baustein.Zeitraum.ToString());
			// A missing rating is passed as -1.
			ret.Add("Baustein.Wertung", (object)Baustein.Wertung ?? -1);

			// The job title comes from the plan only for Ausbildung and QB plans; general or
			// missing plans give an empty string.
			switch (Baustein.Lehrplan)
			{
				case CmnCls.LehrpläneAusbildungsbausteine ab:
					ret.Add("Baustein.Berufsbezeichnung", ab.Berufsbezeichnung);
					break;
				case CmnCls.LehrpläneQualifizierungsbausteine qb:
					ret.Add("Baustein.Berufsbezeichnung", qb.Berufsbezeichnung);
					break;
				default:
					ret.Add("Baustein.Berufsbezeichnung", "");
					break;
			}

			// ausgewählten Teilnehmer ermitteln
			AutoLoadPerson teilnehmer = MainModule.TeilnehmerOperations.Active;
			// Teilnehmer
			ret.Add("Tn.Geburtsdatum", new Tuple<object, LlFieldType>(teilnehmer.Data.Geburtsdatum, LlFieldType.DateTime));
			ret.Add("Tn.Geburtsort", teilnehmer.Data.Geburtsort);
			var Adresse = teilnehmer.HauptAdresse;
			// Without a main address the address variables are still added as empty strings, so
			// every variable exists in both cases.
			if (Adresse != null)
			{
				ret.Add("Tn.Anschrift.Ort", Adresse.Anschrift.Ort);
				ret.Add("Tn.Anschrift.PLZ", Adresse.Anschrift.Plz);
				ret.Add("Tn.Anschrift.Straße", Adresse.Anschrift.Strasse);
			}
			else
			{
				ret.Add("Tn.Anschrift.Ort", "");
				ret.Add("Tn.Anschrift.PLZ", "");
				ret.Add("Tn.Anschrift.Straße", "");
			}

			return ret;
		}
	}
}
