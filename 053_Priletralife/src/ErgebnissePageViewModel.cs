/*
 * View model for a results page that builds a hamburger navigation menu from database rows and
 * keeps the menu's selection in step with reloads, additions and deletions. LoadData reads the
 * participation record, sets the order type and then calls LoadDataAsync. LoadDataAsync fills
 * HamburgerMenuItems for each active registration and ends with EvaluateSelectedMenuItem, which
 * restores a sensible selection on the dispatcher. Adding a follow-up result checks the
 * participation status, optionally copies the newest earlier result, saves it and inserts a menu
 * entry. Deleting only broadcasts a ViewOperationMessage, and the selected entry leaves the menu
 * when a "RemoveSelectedEntwicklung" message comes back.
 */
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using DevExpress.Mvvm;
using DevExpress.Xpf.Grid;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml.Linq;

using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

using Raldero.Components;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.HamburgerMenu;
using Raldero.Components.HamburgerMenu.Models;
using Raldero.Components.Miscellaneous;
using Raldero.Components.UI;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;


using Priletra.life.data;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Managers;
using Priletra.life.Identity;
using Priletra.life.Ziele;

namespace Priletra.life
{
	/// <summary>
	/// Supplies HamburgerMenuItems and HamburgerMenuSelectedItem to the menu, and responds to load
	/// messages through LoadData.
	/// </summary>
	public class ErgebnissePageViewModel : ViewModelBase, ISupportsHamburgerMenu, ILoadDataAware
	{
		#region Konstruktoren
		/// <summary>
		/// Static brushes are resolved once when the type is initialised, and every instance and
		/// every menu glyph shares them.
		/// </summary>
		private static readonly Brush PurpleBrush = App.GetBrush("QlPurpleDark", true);
		private static readonly Brush BlueBrush = App.GetBrush("QlBlueDark", true);
		private static readonly Brush OrangeBrush = App.GetBrush("QlYellowDark", true);
		private static readonly Brush WhiteBrush = App.GetBrush("White", true);
		/// <summary>
		/// Set by LoadData. AddCommandExecuted, CopyLastErgebnisDataAsync, AddErgebnisToMenu and
		/// OnAuftragstypChanged all read it, so they depend on a load having completed.
		/// </summary>
		private Teilnahmeverlauf ActualTeilnahmeverlauf;
		/// <summary>
		/// Overwritten for each registration in LoadDataAsync, so after the loop it holds the value
		/// for the last registration processed, or null if that registration had no stages.
		/// EvaluateSelectedMenuItem uses it as its second choice.
		/// </summary>
		private TeilnahmeverlaufsStufen ActualAbschnitt;
		/// <summary>
		/// Kept so that a reload triggered by an order-type change can pass the same registration
		/// IDs again.
		/// </summary>
		private IEnumerable<int> LastActiveRegistrationIDs;
		/// <summary>
		/// AddCommandExecuted only accepts participation statuses that appear in this array.
		/// </summary>
		private readonly int[] Nachbetreuungsstatus = [3, 2];
		private readonly Thickness DefaultBorderThickness = new Thickness(1d);
		private readonly CornerRadius DefaultCornerRadius = new CornerRadius(4d);
		/// <summary>
		/// Creates the three commands, starts with an empty menu and an empty bottom bar, and
		/// subscribes this instance to ViewOperationMessage on the shared messenger.
		/// </summary>
		public ErgebnissePageViewModel()
        {
			ShowObsoleteFieldsCommand = new RelayCommand(ShowObsoleteFieldsCommandExecuted, ShowObsoleteFieldsCommandCanExecute);
			AddCommand = new RelayCommand(AddCommandExecuted, AddCommandCanExecute);
			DeleteCommand = new RelayCommand(DeleteCommandExecuted, DeleteCommandCanExecute);
			HamburgerMenuItems = [];
			HamburgerMenuBottomBarItems = InitializeBottomBarItems().AsReadOnly();
			Messenger.Register<ViewOperationMessage>(this, OnViewOperationRecieved);
		}
		#endregion
		/// <summary>
		/// Handles the confirmation that a follow-up result was deleted. It removes the selected
		/// entry and then reselects without flagging views for reload.
		/// </summary>
		private void OnViewOperationRecieved (ViewOperationMessage ViewOperation)
        {
			if (ViewOperation.Action == "RemoveSelectedEntwicklung")
            {
				// When the selection is not an IHamburgerMenuItem, the cast gives null and Remove
				// leaves the collection unchanged.
				HamburgerMenuItems.Remove(HamburgerMenuSelectedItem as IHamburgerMenuItem);
				// LastSelectedMenuitem still holds the removed entry, so the first rule in
				// EvaluateSelectedMenuItem picks the last remaining follow-up entry. If none
				// remain, the rule yields null and the later rules take over.
				EvaluateSelectedMenuItem(false);
			}
        }
		/// <summary>
		/// Resolved through GetService on every access, so the commands' CanExecute checks use
		/// whatever service is registered at that moment.
		/// </summary>
		private IRightsguardResolverService PermissionService => GetService<IRightsguardResolverService>();
		public Auftragstyp AuftragsTyp
		{
			get => GetValue<Auftragstyp>();
			// SetValue calls OnAuftragstypChanged only when the value actually changes.
			set => SetValue(value, OnAuftragstypChanged);
		}
		private void OnAuftragstypChanged()
		{
			// In normal mode LoadData itself sets AuftragsTyp from the order. Without this guard,
			// that assignment would start a new load from inside a load.
			if (ShowSupportOptions)
            {
				// Builds the parameter array in the shape LoadData expects: index 0 holds the
				// participation ID and index 1 holds the registration IDs.
				LoadData(new LoadEventMessage(this, LoadReasons.ChangeAuftragsTyp, new object[] { ActualTeilnahmeverlauf.ID, LastActiveRegistrationIDs }));
            }
		}
		public bool ShowSupportOptions
		{
			get => GetValue<bool>();
			set
			{
				SetValue(value);
				// Raises the Visibility property as well, because it is derived from this flag and
				// has no setter of its own.
				RaisePropertiesChanged(nameof(ShowSupportOptions), nameof(ShowSupportOptionsVisibility));
			}
		}
		public bool ShowObsoleteFields
		{
			get => GetValue<bool>();
			set
			{
				SetValue(value);
				// Sends the message on every assignment, even when the value is unchanged. It
				// sends the same message as ShowObsoleteFieldsCommand.
				Messenger.Send(new ObsoleteFieldOptions());
			}
		}
		public Visibility ShowSupportOptionsVisibility => ShowSupportOptions.ToVisibility();
		/// <summary>
		/// Visible only for users who are client admins or support users.
		/// </summary>
		public Visibility IsAdminVisibility => (IdentityManager.User.IsClientAdmin || IdentityManager.User.IsSeltaniaSupport).ToVisibility();
		#region Data Properties
		public IEnumerable<AuftragsabschnittModel> Abschnitte
		{
			get => GetValue<IEnumerable<AuftragsabschnittModel>>();
			set => SetValue(value);
		}
		#endregion
		#region ISupportsHamburgerMenu
		private INavigationService NavigationService => GetService<INavigationService>();
		/// <summary>
		/// The shared default messenger, so messages sent here reach every recipient registered on
		/// Messenger.Default.
		/// </summary>
		public readonly IMessenger Messenger = DevExpress.Mvvm.Messenger.Default;
		/// <summary>
		/// Clears the selection before the items so no removed entry stays selected. ViewChanged
		/// ignores null, so LastSelectedMenuitem survives for reselection.
		/// </summary>
		public void Clear()
        {
			HamburgerMenuSelectedItem = null;
			HamburgerMenuItems.Clear();
        }
		/// <summary>
		/// Always accepts the load request, so LoadData always runs.
		/// </summary>
		public bool LoadDataRequested(LoadEventMessage data)
        {
			return true;
        }
		public bool IsLoaded { get; set; } = false;
		/// <summary>
		/// Parameters must be an object array: index 0 is convertible to the participation ID and
		/// index 1 is an IEnumerable&lt;int&gt; of active registration IDs. SingleAsync throws
		/// unless exactly one row has that ID.
		/// </summary>
		public async void LoadData(LoadEventMessage LoadEventData)
        {
			if (LoadDataRequested(LoadEventData))
            {
				// Empties the menu first, because LoadDataAsync only appends items.
				Clear();
				var Parameters = (object[]) LoadEventData.Parameters;
				var TnvID = Convert.ToInt32(Parameters[0]);
				{
					// The inner block disposes this context before LoadDataAsync opens its own.
					await using QlDataContext db = ConnectionManager.NewDataContext();
					ActualTeilnahmeverlauf = await db.Teilnahmeverlauf
						.Include(x => x.Auftrag)
						.Include(x => x.Auftrag.Typ)
						.Where(x => x.ID == TnvID)
						.SingleAsync();
				}
				// In support mode the manually chosen order type is kept. Otherwise it is derived
				// from the order type's short code.
				if (!ShowSupportOptions)
				{
					AuftragsTyp = ZieleKompetenzenPage.GetAuftragTyp(ActualTeilnahmeverlauf.Auftrag.Typ.Kuerzel);
				}
				await LoadDataAsync(LoadEventData);
			}
        }
		/// <summary>
		/// Builds the menu in a fixed order. For each registration it adds an optional header, the
		/// numbered stage entries, "Abschlussergebnis" and the follow-up entries. After all
		/// registrations it adds the add command, a separator and "Prüfungsergebnisse" once each.
		/// For example, one registration with two stages and one follow-up gives 1, 2, AE, E1, add,
		/// separator, PE.
		/// </summary>
		private async Task LoadDataAsync(LoadEventMessage LoadEventData)
        {
			await using QlDataContext DB = ConnectionManager.NewDataContext();
			var Parameters = (object[]) LoadEventData.Parameters;
			var ActiveRegistrationIDs = (IEnumerable<int>) Parameters[1];
			LastActiveRegistrationIDs = ActiveRegistrationIDs;
			// IDs with no matching row are simply absent. An empty ID list leaves only the
			// trailing add, separator and exam items.
			var ActiveRegistrations = await DB.Teilnahmeverlauf
				.Include (x => x.Auftrag)
				.Include (x => x.Auftrag.Typ)
				.Where(x => ActiveRegistrationIDs.Contains(x.ID))
				.ToArrayAsync();
			foreach (var ActiveRegistration in ActiveRegistrations)
			{
				// Group headers appear only when there is more than one registration, so a single
				// registration shows its entries without a heading.
				if (ActiveRegistrations.Length > 1)
				{
					HamburgerMenuItems.Add(new HeaderItem(ActiveRegistration.Auftrag.Anzeigename));
				}
				// Keeps only undeleted stages that are linked to an order stage whose
				// ErgebnisErfassen flag is set. The rows are read without change tracking.
				var stufen = await DB.TeilnahmeverlaufsStufen
					.Include(x => x.Auftragsstufe)
					.Where(x => x.TeilnahmeverlaufID == ActiveRegistration.ID)
					.Where(x => x.AuftraegeStufenID.HasValue && x.TechDaten.Geloescht == false && x.Auftragsstufe.ErgebnisErfassen == true)
					.AsNoTracking()
					.ToArrayAsync();
				if (stufen.Any())
				{
					// The stage the manager picks from this array becomes the preferred selection
					// after a reload.
					var Result = TeilnahmeManager.EvaluateActualAbschnitt(stufen);
					ActualAbschnitt = Result;
					// Abschnitte is replaced for each registration, so after the loop it holds
					// only the last registration's stages.
					Abschnitte = stufen.Select(x => new AuftragsabschnittModel()
					{
						AbschnittID = x.AuftraegeStufenID.Value,
						TnvAbschnittID = x.ID,
						Name = x.AuftraegeStufenID.HasValue ? x.Auftragsstufe.Bezeichnung : x.GrundKeineStufe,
						Kürzel = x.Auftragsstufe.Kuerzel,
						RealerZeitraum = x.RealerZeitraum,
						GeplanterZeitraum = x.GeplanterZeitraum,
						Status = AbschnittStatus.None
					}).ToArray();
					// Numbering restarts at 1 for each registration, so two registrations can both
					// show glyph "1".
					int index = 1;
					foreach (var Abschnitt in Abschnitte)
					{
						// The title uses the short code when it is not blank, otherwise the stage
						// name. For example, a blank code and the name "Orientierung" give
						// "Ergebnis Orientierung", with the period shown below.
						var Caption = new NavigationItemContent(
							$"Ergebnis {(string.IsNullOrWhiteSpace(Abschnitt.Kürzel) ? Abschnitt.Name : Abschnitt.Kürzel)}",
							$"{Abschnitt.Zeitraum}"
						);
						HamburgerMenuItems.Add(new NavigationItem(Caption)
						{
							NavigationTarget = typeof(ErgebnisAbschnittView),
							NavigationTargetParameter = new ErgebnisNavigationParameter()
							{
								AssociatedAbschnitt = Abschnitt,
								AssociatedTeilnahmeverlauf = ActiveRegistration,
								AuftragTyp = AuftragsTyp,
								Guid = Guid.NewGuid()
							},
							Glyph = index.ToString(),
							ToolTipText = $"Ergebnis für den Abschnitt \"{Abschnitt.Name}\".",
							IsAutoGlyph = true,
							AutoGlyphType = AutoIconGeometryType.Star,
							GlyphBackground = BlueBrush,
							GlyphForeground = WhiteBrush,
							GlyphBorderThickness = DefaultBorderThickness,
							GlyphCornerRadius = DefaultCornerRadius
						});
						index++;
					}
				}
				else
				{
					ActualAbschnitt = null;
				}

				// Added for every registration, even one without stages, so the fallback selection
				// in EvaluateSelectedMenuItem always has a target after a load with at least one
				// registration.
				HamburgerMenuItems.Add(new NavigationItem("Abschlussergebnis")
				{
					NavigationTarget = typeof(ErgebnisGesamtView),
					NavigationTargetParameter = new ErgebnisNavigationParameter()
					{
						AssociatedTeilnahmeverlauf = ActiveRegistration,
						AuftragTyp = AuftragsTyp,
						Guid = Guid.NewGuid()
					},
					Glyph = "AE",
					ToolTipText = "Abschlussergebnis",
					IsAutoGlyph = true,
					AutoGlyphType = AutoIconGeometryType.Draw,
					GlyphBackground = PurpleBrush,
					GlyphForeground = WhiteBrush,
					GlyphBorderThickness = DefaultBorderThickness,
					GlyphCornerRadius = DefaultCornerRadius
				});

				// This only composes the query. It runs at ToArrayAsync, sorted newest first by
				// GültigAb.
				var db = DB.MaßnahmeergebnisseWeitereEntwicklung
					.OfType<MaßnahmeergebnisseWeitereEntwicklung>()
					.Where(a => a.TeilnahmeverlaufID == ActiveRegistration.ID
						&& a.TechDaten.Geloescht == false)
					.OrderByDescending(a => a.GültigAb);

				// Only ID and date are fetched, because the menu entry needs nothing else and the
				// view loads its own data by ID.
				var Weitere = await db
					.Select(a => new { a.ID, a.GültigAb })
					.AsNoTracking()
					.ToArrayAsync();
				// Because of the descending sort, E1 is the newest result. For example, results
				// valid from 1 March and 1 June become E1 = June and E2 = March.
				int Index = 1;
				foreach (var Entwicklung in Weitere)
				{
					HamburgerMenuItems.Add(new NavigationItem(new NavigationItemContent("Ergebnis", "ab dem " + Entwicklung.GültigAb.ToShortDateString()))
					{
						NavigationTarget = typeof(WeitereEntwicklungView),
						NavigationTargetParameter = new ErgebnisNavigationParameter()
						{
							AssociatedWeitereEntwicklungID = Entwicklung.ID,
							AssociatedTeilnahmeverlauf = ActiveRegistration,
							AuftragTyp = AuftragsTyp,
							Guid = Guid.NewGuid()
						},
						Glyph = $"E{Index}",
						ToolTipText = $"Ergebnis ab dem {Entwicklung.GültigAb.ToShortDateString()}",
						IsAutoGlyph = true,
						AutoGlyphType = AutoIconGeometryType.Draw,
						GlyphBackground = PurpleBrush,
						GlyphForeground = WhiteBrush,
						GlyphBorderThickness = DefaultBorderThickness,
						GlyphCornerRadius = DefaultCornerRadius,
						NavigationContextMenuItems = [new CommandItem("Ergebnisstand löschen")
							{
								// Each follow-up entry carries its own delete context item, and
								// all of them share DeleteCommand, which acts on the selected
								// entry.
								Glyph = "trash",
								Command = DeleteCommand,
								ToolTipText = "Löscht den aktuell ausgewählten Entwicklungsstand",
								IsAutoGlyph = false
							}
						]
					});
					Index++;
				}
			}

			// Exactly one add command is created per load. AddErgebnisToMenu locates it with
			// Single and inserts new entries directly before it.
			HamburgerMenuItems.Add(new CommandItem("Neuen Ergebnisstand hinzufügen")
			{
				Glyph = "symbol-add",
				Command = AddCommand,
				ToolTipText = "Neuen Ergebnisstand hinzufügen",
				IsAutoGlyph = false,
				GlyphForeground = PurpleBrush,
			});

			HamburgerMenuItems.Add(new SeparatorItem());

			// Uses the participation loaded in LoadData together with all active registration IDs,
			// and hands over the permission service.
			HamburgerMenuItems.Add(new NavigationItem("Prüfungsergebnisse")
			{
				NavigationTarget = typeof(PrüfungsergebnisseView),
				NavigationTargetParameter = new ErgebnisNavigationParameter()
				{
					AssociatedTeilnahmeverlauf = this.ActualTeilnahmeverlauf,
					ActiveRegistrationIDs = ActiveRegistrationIDs,
					PermissionService = this.PermissionService,
					Guid = Guid.NewGuid()
				},
				Glyph = "PE",
				ToolTipText = "Prüfungsergebnisse",
				IsAutoGlyph = true,
				AutoGlyphType = AutoIconGeometryType.Draw,
				GlyphBackground = OrangeBrush,
				GlyphForeground = WhiteBrush,
				GlyphBorderThickness = DefaultBorderThickness,
				GlyphCornerRadius = DefaultCornerRadius
			});
			// Passes true so the currently shown view model is flagged for reload before the
			// selection is restored.
			EvaluateSelectedMenuItem(true);
		}
		/// <summary>
		/// Asks the current view model to save when it is one of the two known result view model
		/// types, checked in this order. Any other type, or no current view, is ignored.
		/// </summary>
		internal void SaveCurrentItem()
        {
			if (NavigationService.Current != null)
            {
				if (NavigationService.Current is WeitereEntwicklungViewModel)
				{
					((WeitereEntwicklungViewModel) NavigationService.Current).SaveData(null);
				}
				else if (NavigationService.Current is ErgebnisViewModelBase)
                {
					((ErgebnisViewModelBase) NavigationService.Current).SaveData(null);
                }
			}
        }
		#endregion
		#region Commands
		#region ShowObsoleteFieldsCommand
		public RelayCommand ShowObsoleteFieldsCommand { get; private set; }
		private bool ShowObsoleteFieldsCommandCanExecute(object Arg) => true;
		/// <summary>
		/// Only broadcasts the message. It does not change the ShowObsoleteFields property.
		/// </summary>
		private void ShowObsoleteFieldsCommandExecuted(object Arg)
		{
			Messenger.Send(new ObsoleteFieldOptions());
		}
		#endregion
		#region AddCommand
		/// <summary>
		/// Updated by ViewChanged with each non-null selection. It is used to restore the selection
		/// when an add is refused or cancelled, and to reselect after a reload.
		/// </summary>
		private object LastSelectedMenuitem;
		public RelayCommand AddCommand { get; private set; }
		/// <summary>
		/// Disabled when no permission service is registered or when the permission is denied.
		/// </summary>
		private bool AddCommandCanExecute(object Arg) => PermissionService?.AllowCommand(ErgebnissePage.AddEntwicklungCommand) ?? false;
		private async void AddCommandExecuted(object Arg)
		{
			// Captured at the start so that every abort path can put the previous selection back.
			var LastSelection = LastSelectedMenuitem;

			// Refuses the action for any participation status not in Nachbetreuungsstatus, shows
			// an explanation and restores the selection.
			if (!Nachbetreuungsstatus.Contains(ActualTeilnahmeverlauf.Status))
			{
				Msg.Show("Ergebnisse", "Ergebnisentwicklung hinzufügen", "Dies Aktion fügt ein weiterentwickeltes Abschlussergebnis im Rahmen der Nachbetreuung hinzu.<br /><br />" +
					"Dies ist jedoch nur zulässig, wenn die Teilnahme beendet wurde (Status \"abgebrochen\" oder \"beendet\").<br /><br />Die Aktion wird abgebrochen.");
				HamburgerMenuSelectedItem = LastSelection;
				return;
			}

			// A new follow-up result valid from today's date, with PostVermittlungsstatus 0 and
			// empty technical data. It is not saved yet.
			var NewItem = new MaßnahmeergebnisseWeitereEntwicklung()
			{
				TeilnahmeverlaufID = ActualTeilnahmeverlauf.ID,
				GültigAb = DateTime.Now.Date,
				PostVermittlungsstatus = 0,
				TechDaten = new TechDatenType()
			};

			var MessageResult = Msg.Show(
				"Ergebnisse",
				"Ergebnisentwicklung hinzufügen",
				"Dies Aktion fügt ein weiterentwickeltes Abschlussergebnis im Rahmen der Nachbetreuung hinzu.<br />" +
				 "Damit kann die Änderung des Ergebnisses dokumentiert werden.<br /><br />" +
				 "Möchten Sie, dass der vorherige Ergebnisstand kopiert oder ein neuer, leerer Entwicklungsstand angelegt wird?",
				new MsgCustomButtons(MsgButtons.CustomCancel, "Ergebnis kopieren", "Leeres Ergebnis", "Abbrechen"),
				MsgIcons.Information,
				MsgResult.OK
			);

			// OK copies the latest result into the new item, Cancel keeps the empty item, and any
			// other result restores the selection and stops.
			switch (MessageResult)
			{
				case MsgResult.OK:
					NewItem = await CopyLastErgebnisDataAsync(NewItem);
					break;
				case MsgResult.Cancel:
					break;
				default:
					HamburgerMenuSelectedItem = LastSelection;
					return;
			}

			// If saving fails and the user does not retry, nothing is added to the menu.
			if (!await AddWeitereEntwicklungAsync(NewItem))
			{
				return;
			}

			var Entry = AddErgebnisToMenu(NewItem);

			// Selecting the new entry goes through the selection setter, so LastSelectedMenuitem
			// and navigation follow it.
			HamburgerMenuSelectedItem = Entry;
		}
		/// <summary>
		/// Copies from the newest undeleted follow-up result. If there is none, it copies from the
		/// final result row that has no stage ID. If neither exists, the item is returned
		/// unchanged.
		/// </summary>
		private async Task<MaßnahmeergebnisseWeitereEntwicklung> CopyLastErgebnisDataAsync(MaßnahmeergebnisseWeitereEntwicklung NewItem)
		{
			{
				await using QlDataContext db = ConnectionManager.NewDataContext();
				var MassnahmeErgebnisseStufen = await db.MaßnahmeergebnisseWeitereEntwicklung
					.OfType<MaßnahmeergebnisseWeitereEntwicklung>()
					.AsNoTracking()
					.Where(a => a.TeilnahmeverlaufID == ActualTeilnahmeverlauf.ID
						&& a.TechDaten.Geloescht == false)
					.OrderByDescending(a => a.GültigAb)
					.FirstOrDefaultAsync();
				if (MassnahmeErgebnisseStufen == null)
				{
					// SingleOrDefaultAsync throws if more than one final result row exists for the
					// participation.
					var MassnahmeErgebnisseFinale = await db.Massnahmeergebnisse
						.AsNoTracking()
						.Where(a => a.TeilnahmeverlaufID == ActualTeilnahmeverlauf.ID && a.TeilnahmeverlaufAbschnittID == null)
						.SingleOrDefaultAsync();
					if (MassnahmeErgebnisseFinale == null)
					{
						return NewItem;
					}
					NewItem.MassnahmzielErreicht = MassnahmeErgebnisseFinale.MassnahmzielErreicht;
					NewItem.BeendigungsgrundID = MassnahmeErgebnisseFinale.BeendigungsgrundID;
					NewItem.VerbleibsgrundID = MassnahmeErgebnisseFinale.VerbleibsgrundID;
					NewItem.Vermittlungsart = MassnahmeErgebnisseFinale.Vermittlungsart;
					NewItem.VermittlungDatum = MassnahmeErgebnisseFinale.VermittlungDatum;
					NewItem.VermittlungBegruendung = MassnahmeErgebnisseFinale.VermittlungBegruendung;
					NewItem.Taetigkeit = MassnahmeErgebnisseFinale.Taetigkeit;
					NewItem.AussagenVerbleib = MassnahmeErgebnisseFinale.AussagenVerbleib;
					NewItem.VermittlungWirksamAb = MassnahmeErgebnisseFinale.VermittlungWirksamAb;
					// In this table the contact comes from VermittlungBetriebID, unlike the
					// follow-up branch, which copies KontaktID directly.
					NewItem.KontaktID = MassnahmeErgebnisseFinale.VermittlungBetriebID;
					NewItem.AussagenVermittlungsfaehigkeit = MassnahmeErgebnisseFinale.AussagenVermittlungsfaehigkeit;
					NewItem.BeendigungsgrundText = MassnahmeErgebnisseFinale.BeendigungsgrundText;
					NewItem.VermittlungArbeitszeitform = MassnahmeErgebnisseFinale.VermittlungArbeitszeitform;
					NewItem.VermittlungAuftragstyp = MassnahmeErgebnisseFinale.VermittlungAuftragstyp;
					NewItem.VermittlungAusbildungsform = MassnahmeErgebnisseFinale.VermittlungAusbildungsform;
					NewItem.VerbleibsgrundText = MassnahmeErgebnisseFinale.VerbleibsgrundText;
					NewItem.PostVermittlungBemerkung = MassnahmeErgebnisseFinale.PostVermittlungBemerkung;
					// The final result's status can be null, and null becomes 0 here.
					NewItem.PostVermittlungsstatus = MassnahmeErgebnisseFinale.PostVermittlungsstatus ?? 0;
				}
				else
				{
					NewItem.MassnahmzielErreicht = MassnahmeErgebnisseStufen.MassnahmzielErreicht;
					NewItem.BeendigungsgrundID = MassnahmeErgebnisseStufen.BeendigungsgrundID;
					NewItem.VerbleibsgrundID = MassnahmeErgebnisseStufen.VerbleibsgrundID;
					NewItem.Vermittlungsart = MassnahmeErgebnisseStufen.Vermittlungsart;
					NewItem.VermittlungDatum = MassnahmeErgebnisseStufen.VermittlungDatum;
					NewItem.VermittlungBegruendung = MassnahmeErgebnisseStufen.VermittlungBegruendung;
					NewItem.Taetigkeit = MassnahmeErgebnisseStufen.Taetigkeit;
					NewItem.AussagenVerbleib = MassnahmeErgebnisseStufen.AussagenVerbleib;
					NewItem.VermittlungWirksamAb = MassnahmeErgebnisseStufen.VermittlungWirksamAb;
					NewItem.AussagenVermittlungsfaehigkeit = MassnahmeErgebnisseStufen.AussagenVermittlungsfaehigkeit;
					NewItem.BeendigungsgrundText = MassnahmeErgebnisseStufen.BeendigungsgrundText;
					NewItem.KontaktID = MassnahmeErgebnisseStufen.KontaktID;
					NewItem.VermittlungArbeitszeitform = MassnahmeErgebnisseStufen.VermittlungArbeitszeitform;
					NewItem.VermittlungAuftragstyp = MassnahmeErgebnisseStufen.VermittlungAuftragstyp;
					NewItem.VermittlungAusbildungsform = MassnahmeErgebnisseStufen.VermittlungAusbildungsform;
					NewItem.VerbleibsgrundText = MassnahmeErgebnisseStufen.VerbleibsgrundText;
					NewItem.PostVermittlungBemerkung = MassnahmeErgebnisseStufen.PostVermittlungBemerkung;
					NewItem.PostVermittlungsstatus = MassnahmeErgebnisseStufen.PostVermittlungsstatus;
				}
			}
			return NewItem;
		}
		/// <summary>
		/// Numbers the new entry after all existing follow-up entries across every registration.
		/// For example, with E1 and E2 already present it becomes E3 and is inserted directly
		/// before the add command, which places it after the last registration's block.
		/// </summary>
		private IHamburgerMenuItem AddErgebnisToMenu(MaßnahmeergebnisseWeitereEntwicklung NewItem)
		{
			var insertIndex = HamburgerMenuItems.OfType<NavigationItem>().Where(d => d.NavigationTarget == typeof(WeitereEntwicklungView)).Count();
			// Single throws unless exactly one command item bound to AddCommand is in the menu.
			var indexNewItem = HamburgerMenuItems.IndexOf(HamburgerMenuItems.OfType<CommandItem>().Where(d => d.Command == AddCommand).Single());
			NavigationItem entry =
			new(new NavigationItemContent(
					"Ergebnis",
					"ab dem " + NewItem.GültigAb.ToShortDateString()
				)
			)
			{
				NavigationTarget = typeof(WeitereEntwicklungView),
				NavigationTargetParameter = new ErgebnisNavigationParameter()
				{
					AssociatedWeitereEntwicklungID = NewItem.ID,
					AssociatedTeilnahmeverlauf = ActualTeilnahmeverlauf,
					AuftragTyp = AuftragsTyp
				},
				Glyph = $"E{insertIndex + 1}",
				ToolTipText = $"Ergebnis ab dem {NewItem.GültigAb.ToShortDateString()}",
				IsAutoGlyph = true,
				AutoGlyphType = AutoIconGeometryType.Draw,
				GlyphBackground = PurpleBrush,
				GlyphForeground = WhiteBrush,
				GlyphBorderThickness = DefaultBorderThickness,
				GlyphCornerRadius = DefaultCornerRadius,
				NavigationContextMenuItems = [ new CommandItem("Ergebnisstand löschen")
					{
						Glyph = "trash",
						Command = DeleteCommand,
						ToolTipText = "Löscht den aktuell ausgewählten Entwicklungsstand",
						IsAutoGlyph = false
					}
				]
			};
			HamburgerMenuItems.Insert(indexNewItem, entry);
			return entry;
		}
        #region Save
        /// <summary>
        /// Each attempt uses a fresh context and adds the same item again. A Yes in the error
        /// dialog repeats the save; any other answer returns false. True is returned only after
        /// SaveChangesAsync succeeds.
        /// </summary>
        private async Task<bool> AddWeitereEntwicklungAsync(MaßnahmeergebnisseWeitereEntwicklung Item)
		{
			bool IsRepeat = false;
			do
			{
				try
				{
					await using QlDataContext db = ConnectionManager.NewDataContext();
					db.MaßnahmeergebnisseWeitereEntwicklung.Add(Item);
					await db.SaveChangesAsync();
					Log.Info($"MaßnahmeergebnisseWeitereEntwicklung hinzugefügt: ID {Item.ID}");
					return true;
				}
				catch (Exception e)
				{
					Log.Info("AddWeitereEntwicklungAsync-Exception: " + e.Message);
					IsRepeat = Msg.Show("Weitere Entwicklung",
						"Fehler beim Speichern",
						"Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
						MsgButtons.YesNo,
						MsgIcons.Error,
						MsgResult.No,
						e) == MsgResult.Yes;
				}
			}
			while (IsRepeat);
			return false;
		}
        #endregion
        #endregion
        #region DeleteCommand
        public RelayCommand DeleteCommand { get; private set; }
		/// <summary>
		/// Disabled when no permission service is registered or when the delete permission is
		/// denied.
		/// </summary>
		private bool DeleteCommandCanExecute(object Arg) => PermissionService?.AllowCommand(ErgebnissePage.DeleteEntwicklungCommand) ?? false;
		private void DeleteCommandExecuted(object Arg)
		{
			DeleteByDialog();
		}
		/// <summary>
		/// Deletes nothing itself. After confirmation it broadcasts "DeleteSelectedEntwicklung",
		/// and the menu entry is removed only when a "RemoveSelectedEntwicklung" message arrives.
		/// </summary>
		private void DeleteByDialog()
		{
			if (Msg.Show(
				"Löschen bestätigen",
				"Löschen bestätigen",
				"Soll der aktuell gewählte Entwicklungsstand wirklich gelöscht werden?",
				MsgButtons.OKCancel,
				MsgIcons.Question,
				MsgResult.Cancel) == MsgResult.OK)
			{
				Messenger.Send(new ViewOperationMessage("DeleteSelectedEntwicklung"));
			}
		}
		#endregion
		#endregion
		/// <summary>
		/// When IsLoadingData is true, the current view model is marked IsReload. The selection is
		/// then chosen later at Input priority on the current thread's dispatcher.
		/// </summary>
		internal void EvaluateSelectedMenuItem(bool IsLoadingData)
		{
			if (IsLoadingData && NavigationService.Current != null)
            {
				if (NavigationService.Current is WeitereEntwicklungViewModel)
				{
					((WeitereEntwicklungViewModel)NavigationService.Current).IsReload = true;
				}
				else if (NavigationService.Current is ErgebnisViewModelBase)
				{
					((ErgebnisViewModelBase)NavigationService.Current).IsReload = true;
				}
			}
			Dispatcher.CurrentDispatcher
				.BeginInvoke(DispatcherPriority.Input, new Action(() => {
					// First choice: the last entry with the same target view as the previous
					// selection. For example, if stage 1 of stages 1 to 3 was selected, stage 3 is
					// chosen, because all stage entries share ErgebnisAbschnittView.
					var LastMenuitem = LastSelectedMenuitem;
					if (LastMenuitem is NavigationItem LastNavMenuItem)
					{
						HamburgerMenuSelectedItem = HamburgerMenuItems.OfType<NavigationItem>()
							.Where(d => d.NavigationTarget == LastNavMenuItem.NavigationTarget)
							.LastOrDefault();
					}
					// This rule is reached when the previous selection was not a navigation entry,
					// for example on the first load, or when no entry with its target remains.
					if (HamburgerMenuSelectedItem == null)
					{
						// Auswahl des letzten geladenen Abschnitts
						if (ActualAbschnitt != null)
						{
							// Second choice: the stage entry whose stage ID matches
							// ActualAbschnitt. SingleOrDefault throws if more than one entry
							// matches.
							HamburgerMenuSelectedItem = HamburgerMenuItems.OfType<NavigationItem>()
								.Where(d => d.NavigationTarget == typeof(ErgebnisAbschnittView) && d.NavigationTargetParameter != null && ((ErgebnisNavigationParameter)d.NavigationTargetParameter).AssociatedAbschnitt.TnvAbschnittID == this.ActualAbschnitt.ID)
								.SingleOrDefault();
						}
						// Fallback Auswahl des Ergebnis insgesamt
						if (HamburgerMenuSelectedItem == null)
						{
							// Last resort: the last "Abschlussergebnis" entry, which belongs to
							// the last registration.
							HamburgerMenuSelectedItem = HamburgerMenuItems.OfType<NavigationItem>()
								.Where(d => d.NavigationTarget == typeof(ErgebnisGesamtView))
								.LastOrDefault();
						}
					}
				}));
		}
		/// <summary>
		/// Changed in place by LoadDataAsync, AddErgebnisToMenu and the removal handler, and never
		/// replaced after construction.
		/// </summary>
		public ObservableCollection<IHamburgerMenuItem> HamburgerMenuItems { get; private set; }
		public ReadOnlyCollection<IHamburgerMenuBottomBarItem> HamburgerMenuBottomBarItems { get; private set; }
		public object HamburgerMenuSelectedItem
		{
			get => GetValue<object>();
			set
            {
				// Shows a wait cursor during the change. The reset is queued at Background
				// priority, so it runs after pending higher-priority dispatcher work such as input
				// and rendering.
				Mouse.OverrideCursor = Cursors.Wait;
				SetValue(value, ViewChanged);
				Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => Mouse.OverrideCursor = null));
			}
		}
		/// <summary>
		/// Null is never stored, so LastSelectedMenuitem survives Clear and cancelled actions.
		/// </summary>
		private void ViewChanged()
		{
			if (HamburgerMenuSelectedItem != null)
            {
				LastSelectedMenuitem = HamburgerMenuSelectedItem;
			}
        }
		/// <summary>
		/// Not called by the constructor, which starts HamburgerMenuItems as an empty collection
		/// directly.
		/// </summary>
		public IList<IHamburgerMenuItem> InitializeMenuItems() => [];
		public IList<IHamburgerMenuBottomBarItem> InitializeBottomBarItems() => [];
		#region ViewModelBase
		protected override bool ChangeTrackingEnabled => false;
		#endregion
	}
}
