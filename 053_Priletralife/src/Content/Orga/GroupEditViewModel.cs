/*
 * Runs the edit page for one group: a hamburger menu of navigation items, dialogs for the dynamic
 * filter, for responsibilities and for members, and saving of member entries. Every navigation
 * item carries this view model as its parameter, so the target views work on the same
 * GruppeViewModel instance. Each dialog sets a wait cursor, queues its reset at ContextIdle
 * priority, shows a modal dialog with the shared OK/Cancel commands, and then acts on the returned
 * MessageResult. A member entry is saved with a new data context on each attempt and, when it is
 * new, merged into the Mitglieder and FinalizedMembers collections. Responsibility actions from
 * child controls are forwarded to Parent.
 */
using System.Collections.ObjectModel;
using System.Data;
using System.Runtime.InteropServices;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Core;
using Microsoft.EntityFrameworkCore;
using NLog;
using Priletra.life.Content.MenuViewItems;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers.Responsibilities;
using Priletra.Setup.Helper;
using Raldero.Components.Dialogs;
using Raldero.Components.HamburgerMenu;
using Raldero.Components.HamburgerMenu.Models;
using Raldero.Components.UI;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Orga
{
    public class GroupEditViewModel : HamburgerMenuViewModelBase
    {
        /// <summary>
        /// Shared by every dialog in this class. Each dialog's result Id is cast to MessageResult,
        /// so this command leads to the save or apply branches.
        /// </summary>
        private static readonly UICommand OkDialogCommand = new()
        {
            Id = MessageResult.OK,
            Caption = Resources.Strings.ButtonTextSaveAndClose,
            IsCancel = false,
            IsDefault = true
        };

        /// <summary>
        /// The cancel command of every dialog here. It leads to the branches that restore or reset
        /// values; it never saves.
        /// </summary>
        private static readonly UICommand CancelDialogCommand = new()
        {
            Id = MessageResult.Cancel,
            Caption = Resources.Strings.ButtonTextCancelAndDiscard,
            IsCancel = true,
            IsDefault = false
        };

        /// <summary>
        /// Kept as a field rather than built in InitializeMenuItems so that the same instance can
        /// be found with Contains and then removed or appended again.
        /// </summary>
        private IHamburgerMenuItem ResponsibilityHamburgerMenuItem;

        /// <summary>
        /// Must be set before any of the responsibility forwarding methods runs, since they call it
        /// without a null check.
        /// </summary>
        public GruppeBearbeitenPage Parent { get; set; }

        public GruppeViewModel GruppeViewModel { get; set; }

        public GroupEditViewModel()
        {
            // Wires the DynamicGroupChanged callback before the menu is built. The constructor
            // itself never adds the responsibility item; it enters the menu only when that
            // callback runs for a group that is not dynamic.
            InitializeGruppeViewModel();

            ResponsibilityHamburgerMenuItem = new NavigationItem("Zuständigkeiten")
            {
                NavigationTarget = typeof(GroupResponsibilitiesView),
                NavigationTargetParameter = this,
                Glyph = "people-employees-company",
                ToolTipText = "Zuständigkeiten der Gruppe",
                IsAutoGlyph = false
            };

            // Starts with only the two fixed items, Mitglieder at index 0 and Einstellungen at
            // index 1.
            HamburgerMenuItems = new ObservableCollection<IHamburgerMenuItem>(InitializeMenuItems());
            // Selects LastSelectedMenuitem when the base has one, otherwise the first item.
            EvaluateSelectedMenuItem();
        }

        private void InitializeGruppeViewModel()
        {
            GruppeViewModel = new GruppeViewModel();
            // A plain assignment, so any earlier handler is replaced. This callback is the only
            // path by which the responsibility item is added or removed.
            GruppeViewModel.DynamicGroupChanged = EvaluateResponsibilityMenuItemVisibility;
        }

        public override void ViewChanged()
        {
            base.ViewChanged();

            // Queued at Background priority so the notification arrives after the dispatcher's
            // pending higher-priority work; bindings on GruppeViewModel then re-read it.
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, () =>
            {
                RaisePropertyChanged(nameof(GruppeViewModel));
            });
        }

        /// <summary>
        /// Covers four cases: present and dynamic removes the item; absent and not dynamic appends
        /// it; present and not dynamic, or absent and dynamic, change nothing. Repeated calls are
        /// therefore harmless, and the appended item always ends up after the two fixed items.
        /// </summary>
        internal void EvaluateResponsibilityMenuItemVisibility()
        {
            if (HamburgerMenuItems.Contains(ResponsibilityHamburgerMenuItem))
            {
                if (GruppeViewModel.IsDynamicGroup)
                {
                    HamburgerMenuItems.Remove(ResponsibilityHamburgerMenuItem);
                }
            }
            else
            {
                if (!GruppeViewModel.IsDynamicGroup)
                {
                    HamburgerMenuItems.Add(ResponsibilityHamburgerMenuItem);
                }
            }
        }

        /// <summary>
        /// Creates new item instances on every call and leaves out the responsibility item.
        /// NavigateToSettingsMenuItem relies on this order.
        /// </summary>
        public override IList<IHamburgerMenuItem> InitializeMenuItems()
        {
            List<IHamburgerMenuItem> ReturnValue =
                [
                 new NavigationItem("Mitglieder")
                 {
                     NavigationTarget = typeof(GroupMembersView),
                     NavigationTargetParameter = this,
                     Glyph = "user-group-arrow-left",
                     ToolTipText = "Mitglieder der Gruppe",
                     IsAutoGlyph = false
                 },
                 new NavigationItem("Einstellungen")
                 {
                     NavigationTarget = typeof(GroupSettingsView),
                     NavigationTargetParameter = this,
                     Glyph = "gear",
                     ToolTipText = "Einstellungen der Gruppe",
                     IsAutoGlyph = false
                 }
                ];

            return ReturnValue;
        }

        private void EvaluateSelectedMenuItem()
        {
            if (LastSelectedMenuitem != null)
            {
                HamburgerMenuSelectedItem = LastSelectedMenuitem;
            }
            else
            {
                HamburgerMenuSelectedItem = HamburgerMenuItems.First();
            }
        }

        internal void NavigateToSettingsMenuItem()
        {
            // Index 1 is the settings item, because InitializeMenuItems puts it second and the
            // responsibility item is only ever appended after it.
            HamburgerMenuSelectedItem = HamburgerMenuItems[1];
        }

        public override IList<IHamburgerMenuBottomBarItem> InitializeBottomBarItems()
        {
            // Returns null rather than an empty list, so any consumer must check for null.
            return null;
        }

        #region Dialoge

        /// <summary>
        /// Called without a null check when the filter dialog ends with OK, so it must be assigned
        /// before that dialog can be confirmed.
        /// </summary>
        public Action ApplyFilterAction { get; set; }

        public void EditDynamicFilterByDialog()
        {
            
            Mouse.OverrideCursor = Cursors.Wait;
            IDialogService Dialog = GetService<IDialogService>("DynamicFilterEditDialog");
            // Queued at ContextIdle instead of resetting the cursor at once, so the reset waits
            // until the dispatcher has finished higher-priority work such as layout and rendering.
            App.Dispatcher.BeginInvoke(() =>
            {
                Mouse.OverrideCursor = null;
            }, DispatcherPriority.ContextIdle);

            // The dialog gets this view model itself, so it edits GruppeViewModel directly. OK
            // applies the filter; Cancel does not roll the edits back, it only takes the two steps
            // below. Any other result matches no case.
            switch ((MessageResult)Dialog.ShowDialog(new[] { OkDialogCommand, CancelDialogCommand }, "Mitgliedschaftsbedingungen bearbeiten", this).Id)
            {
                case MessageResult.OK:
                    ApplyFilterAction();
                    break;
                case MessageResult.Cancel:
                    // Announces PersonFilter as changed again, and a filter string of only
                    // whitespace, such as "   ", is set to null.
                    GruppeViewModel.Changed(nameof(GruppeViewModel.PersonFilter));
                    if (string.IsNullOrWhiteSpace(GruppeViewModel.PersonFilterString))
                    {
                        GruppeViewModel.PersonFilterString = null;
                    }
                    break;
            }
        }

        #endregion

        #region Zuständigkeiten

        public bool AddResponsibilityByDialog(TeilnehmerfilterZuständigkeiten DbItem)
        {
            // Passes null as the second argument, whereas editing passes the entry's own
            // InternArt. Both lists then feed the same dialog.
            IEnumerable<Zustaendigkeiten> _FilteredZuständigkeiten = ZuständigkeitenManager.Instance.GetAllowedZuständigkeiten(GruppeViewModel.Zuständigkeitarten, null);
            return StartResponsibilityByDialog("Zuständigkeit hinzufügen", DbItem, _FilteredZuständigkeiten);
        }

        public bool EditResponsibilityByDialog(TeilnehmerfilterZuständigkeiten DbItem)
        {
            // Requires DbItem.Zustaendigkeit to be non-null and its InternArt to have a value;
            // otherwise this line throws before any dialog opens.
            IEnumerable<Zustaendigkeiten> _FilteredZuständigkeiten = ZuständigkeitenManager.Instance.GetAllowedZuständigkeiten(GruppeViewModel.Zuständigkeitarten, new int[] { DbItem.Zustaendigkeit.InternArt.Value });
            return StartResponsibilityByDialog("Zuständigkeit bearbeiten", DbItem, _FilteredZuständigkeiten);
        }

        /// <summary>
        /// The dialog edits a GroupResponsiblityViewModel wrapper. DbItem is passed to WriteValues
        /// only on OK, and true tells the caller that this happened.
        /// </summary>
        public bool StartResponsibilityByDialog(string Title, TeilnehmerfilterZuständigkeiten DbItem, IEnumerable<Zustaendigkeiten> FilteredZuständigkeiten)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            IDialogService Dialog = GetService<IDialogService>("ResponsibilityEditDialog");

            GroupResponsiblityViewModel Item = new(DbItem);

            // The Select is deferred, so each allowed entry is wrapped only when the view model or
            // the dialog enumerates the sequence.
            ResponsibilityEditViewModel<TeilnehmerfilterZuständigkeiten> ViewModel = new ResponsibilityEditViewModel<TeilnehmerfilterZuständigkeiten>(
                Item,
                FilteredZuständigkeiten.Select(x => new ResponsibilityTypeViewModel(x))
            );

            App.Dispatcher.BeginInvoke(() =>
            {
                Mouse.OverrideCursor = null;
            }, DispatcherPriority.ContextIdle);

            // Any result other than OK, Cancel included, returns false without writing.
            if ((MessageResult)Dialog.ShowDialog(new[] { OkDialogCommand, CancelDialogCommand }, Title, ViewModel).Id == MessageResult.OK)
            {
                Item.WriteValues(DbItem);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// This method and the three below only forward to Parent, which must be set.
        /// </summary>
        internal void StartAddResponsibility()
        {
            Parent.ZuständigkeitenControl_AddRequired();
        }

        internal void StartEditResponsibility(TeilnehmerfilterZuständigkeiten Entry)
        {
            Parent.ZuständigkeitenControl_EditRequired(Entry);
        }

        internal void StartCopyResponsibility(ZustaendigkeitenBase Entry)
        {
            Parent.ZuständigkeitenControl_Copy(Entry);
        }

        internal void DataChangedResponsibility()
        {
            Parent.ZuständigkeitenControl_DataChanged();
        }

        #endregion

        #region Mitglieder

        internal void StartAddPersonByDialog()
        {
            // The new registration gets only the group's ID as KategorieID. Every other value
            // comes from the member dialog.
            GruppenTnViewModel Item = new GruppenTnViewModel(new TeilnehmerfilterReg { KategorieID = GruppeViewModel.ID});
            StartEditPersonByDialog("Mitglied hinzufügen", Item);
        }

        internal void StartContinueMembershipByDialog()
        {
            // Requires at least one selected member; First throws on an empty selection.
            GruppenTnViewModel MembershipToContinue = GruppeViewModel.SelectedTeilnehmer.First();

            // Continues the same person and participation. Von becomes the current time if the old
            // Bis has already passed; otherwise it is the day after Bis. For example, a Bis ten
            // days ahead gives a Von eleven days ahead. Bis must have a value.
            GruppenTnViewModel Item = new GruppenTnViewModel(new TeilnehmerfilterReg()
            {
                KategorieID = GruppeViewModel.ID,
                PersonID = MembershipToContinue.PersonId,
                TeilnahmeverlaufID = MembershipToContinue.TeilnahmeId,
                Zeitraum =
                {
                    Von = DateTime.Now > MembershipToContinue.Zeitraum.Bis.Value ? DateTime.Now : MembershipToContinue.Zeitraum.Bis.Value.AddDays(1)
                }
            });
            
            StartEditPersonByDialog("Mitgliedschaft fortführen", Item, MembershipToContinue);
        }

        internal void StartEditPerson()
        {
            // Edits the first selected member in place; First throws when nothing is selected.
            StartEditPersonByDialog("Mitglied bearbeiten", GruppeViewModel.SelectedTeilnehmer.First());
        }

        /// <summary>
        /// Shows the same EditItem again and again until a save succeeds, the user cancels, or
        /// another result comes back. A failed check or a failed save breaks out of the switch and
        /// reopens the dialog with the values already entered.
        /// </summary>
        private async void StartEditPersonByDialog(string Title, GruppenTnViewModel Item, GruppenTnViewModel MembershipToContinue = null)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            IDialogService Dialog = GetService<IDialogService>("MemberEditDialog");
            var gsp = GetGroupSelectionParameter();

            bool ContinueMembership = MembershipToContinue != null;
            
            GroupMemberEditViewModel EditItem = ContinueMembership ?
                new GroupMemberEditViewModel(Item, gsp, false, MembershipToContinue.Zeitraum.Bis) :
                new GroupMemberEditViewModel(Item, gsp);

            // Only a continuation takes RowNumberColumWidth over from the membership it continues.
            if (ContinueMembership)
            {
                EditItem.Entry.RowNumberColumWidth = MembershipToContinue.RowNumberColumWidth;
            }

            App.Dispatcher.BeginInvoke(() =>
            {
                Mouse.OverrideCursor = null;
            }, DispatcherPriority.ContextIdle);

            while (true)
            {
                switch ((MessageResult)Dialog.ShowDialog(new[] { OkDialogCommand, CancelDialogCommand }, Title, EditItem).Id)
                {
                    case MessageResult.OK:

                        // Every exit from the OK case calls ClearBusy before it breaks or returns.
                        SetBusy("Eintrag wird gespeichert...");
                        // An Item1 of 0 counts as no member selected; the message is shown and the
                        // loop reopens the dialog.
                        if (EditItem.SelectedMember.Item1 == 0)
                        {
                            Msg.Show(
                                "Mitglied bearbeiten",
                                "Fehlende Angabe",
                                "Es wurde haben kein Mitglied ausgewählt. Um fortzufahren ist die Auswahl eines Mitglieds erforderlich.<br/><br/>Korrigieren Sie Ihre Angaben oder brechen Sie den Vorgang ab.",
                                MsgButtons.Ok,
                                MsgIcons.Info
                            );
                            ClearBusy();
                            break;
                        }

                        // Taken before the save, so it reflects the entry as the dialog returned
                        // it and not what the save writes back.
                        bool WasAdded = EditItem.Entry.Id == 0;
                        if (await UpdateGroupMemberAsync(EditItem.Entry))
                        {
                            EditItem.Entry.RefreshView();
                            // Edited entries skip this branch. Only new entries load their display
                            // values and are added to both collections.
                            if (WasAdded)
                            {
                                await RefreshDisplayDataAsync(EditItem.Entry.PersonId, EditItem.Entry.TeilnahmeId, EditItem.Entry);
                                GruppeViewModel.Mitglieder.Add(EditItem.Entry);

                                if (ContinueMembership)
                                {
                                    // The continuation takes the old row's place in
                                    // FinalizedMembers and heads its associated list. For example,
                                    // an old row at index 3 with associated [A, B] becomes the new
                                    // entry at index 3 with [new, A, B]. The old row must be in
                                    // FinalizedMembers, because IndexOf would give -1 and Insert
                                    // would then throw.
                                    int oldIndex = GruppeViewModel.FinalizedMembers.IndexOf(MembershipToContinue);
                                    GruppeViewModel.FinalizedMembers.Remove(MembershipToContinue);

                                    EditItem.Entry.ApplyAssociatedMembers(MembershipToContinue.AssociatedMembers.Prepend(EditItem.Entry).ToArray());
                                    GruppeViewModel.FinalizedMembers.Insert(oldIndex, EditItem.Entry);
                                }
                                else
                                {
                                    GruppeViewModel.FinalizedMembers.Add(EditItem.Entry);
                                }
                            }
                            ClearBusy();
                            return;
                        }

                        // The save failed and no retry was chosen, so the loop reopens the dialog.
                        ClearBusy();
                        break;

                    case MessageResult.Cancel:
                        // Cancel reverts the entry's edits. The default case returns without
                        // reverting.
                        EditItem.Entry.RestoreOriginalValues();
                        return;

                    default:
                        return;
                }
            }
        }

        /// <summary>
        /// Fügt Werte in das Datenbank-Entity zu <paramref name="PersonId"/> bzw. <paramref name="TeilnahmeId"/> ein,
        /// falls diese Werte existieren. Hierbei handelt es sich um sogenannte Projektionen, d.h. reduzierte Alibi-Entity,
        /// welche ausschließlich für die Darstellung verwendet werden.<br></br>
        /// In Verbindung mit einem <see cref="BindingMode.OneWay"/> Binding (aki. Verschmelzen der Daten)
        /// ist das Nachladen der oben genannten Daten ausreichend, um eine Grid In Place-Editierung zu ermöglichen.
        /// </summary>
        /// <remarks>
        /// <inheritdoc cref="UpdateGroupMemberAsync(GruppenTnViewModel)"/>
        /// </remarks>
        private async Task RefreshDisplayDataAsync(int PersonId, int? TeilnahmeId, GruppenTnViewModel Entry)
        {
            // Declared outside the try so the finally can dispose the context even when a query
            // throws; the null check covers NewDataContext throwing.
            QlDataContext db = null;
            try
            {
                db = ConnectionManager.NewDataContext(nameof(RefreshDisplayDataAsync));

                if (TeilnahmeId.HasValue)
                {
                    // SingleAsync throws when no row or more than one row matches the ID. Status
                    // and Auftrag are loaded only when a participation ID exists, while Name is
                    // always loaded.
                    var data = await db.Teilnahmeverlauf.AsNoTracking().Where(x => x.ID == TeilnahmeId.Value).Select(x => new
                    {
                        Status = x.Status,
                        Auftrag = x.Auftrag.Anzeigename
                    }).SingleAsync();
                    // The stored status value is cast to the Teilnahmestatus enum.
                    Entry.Status = (Teilnahmestatus)data.Status;
                    Entry.Auftrag = data.Auftrag;
                }

                Entry.Name = await db.PersonenBase.AsNoTracking().Where(x => x.ID == PersonId).Select(x => x.Name).SingleAsync();
            }
            finally
            {
                if (db != null)
                {
                    await db.DisposeAsync();
                }
            }
        }

        /// <summary>
        /// Diese Methode setzt den eigentlich Insert bzw. Update der <see cref="TeilnehmerfilterReg"/> durch.<br></br>
        /// Neben dem eigentlich Datensatz <see cref="GruppenTnViewModel.OriginalItem"/>
        /// wird dabei auch die jeweiligen Projektionen <see cref="GruppenTnViewModel.Name"/>,
        /// sowie falls existent <see cref="GruppenTnViewModel.Auftrag"/> und <see cref="GruppenTnViewModel.Status"/> eingefügt.
        /// Neben einem Nachladen dieser Projektionen <see cref="RefreshDisplayDataAsync(int, int?, GruppenTnViewModel)"/>,
        /// und Verschmelzen mit eigentlichen Datensatz
        /// ist derzeit keine weitere Aktualisierung des Datgrid notwendig.
        /// </summary>
        /// <param name="Item"></param>
        private async Task<bool> UpdateGroupMemberAsync(GruppenTnViewModel Item)
        {
            // Each attempt uses a new context, disposed by the await using when the try block
            // ends. Retry is set only in the catch, so a successful attempt leaves the loop
            // through return true.
            bool Retry = false;
            do
            {
                try
                {
                    await using QlDataContext db = ConnectionManager.NewDataContext(nameof(UpdateGroupMemberAsync));

                    TeilnehmerfilterReg DbItem;
                    bool WasAdded;

                    // An Id of 0 inserts OriginalItem itself. Otherwise the row is fetched again
                    // by ID in this context, and Single throws, ending in the catch, when the row
                    // is missing.
                    if (Item.Id == 0)
                    {
                        DbItem = Item.OriginalItem;
                        db.TeilnehmerfilterReg.Add(DbItem);
                        WasAdded = true;
                    }
                    else
                    {
                        DbItem = db.TeilnehmerfilterReg.Single(x => x.ID == Item.Id);
                        WasAdded = false;
                    }

                    // Values are written before the change check. When nothing changed, nothing is
                    // saved, yet the method still returns true.
                    Item.WriteValues(DbItem);

                    if (db.HasChanges(true))
                    {
                        await db.SaveChangesAsync();
                        Log.Info($"{nameof(GroupEditViewModel)}::{nameof(UpdateGroupMemberAsync)} - {(WasAdded ? "hinzugefügt" : "aktualisiert")}: ID {Item.Id}");
                        // After saving, the saved entity becomes the new original, so a later
                        // Cancel restores the saved values and not the earlier ones.
                        Item.OriginalItem = DbItem;
                        Item.RestoreOriginalValues();
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    Log.Info($"{nameof(GroupEditViewModel)}::{nameof(UpdateGroupMemberAsync)}-Exception: " + ex.Message);

                    // The loop repeats only when Msg.Show returns MsgResult.Details; any other
                    // answer ends with false.
                    Retry = Msg.Show("Mitglieder bearbeiten",
                        "Fehler beim Speichern",
                        "Es trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
                        MsgButtons.YesNoDetails,
                        MsgIcons.BigBrokenCable,
                        MsgResult.Details,
                        ex
                        ) == MsgResult.Details;
                }
            } while (Retry);

            return false;
        }

        internal GroupSelectionParameter GetGroupSelectionParameter()
        {
            int[] MandantIDs = [];
            // Collects one kind of ID, chosen by the assignment, into MandantIDs and skips null
            // values. For example, under Standortweit, StandortIDs 5, null and 7 give [5, 7].
            // NichtZugordnet leaves the array empty, and any other value throws.
            switch (GruppeViewModel.GruppenZuordnung)
            {
                case GruppenZuordnung.Mandantweit:
                    MandantIDs = GruppeViewModel.Filterzuordnungen.Where(x => x.MandantID != null).Select(x => x.MandantID.Value).ToArray();
                    break;
                case GruppenZuordnung.Standortweit:
                    MandantIDs = GruppeViewModel.Filterzuordnungen.Where(x => x.StandortID != null).Select(x => x.StandortID.Value).ToArray();
                    break;
                case GruppenZuordnung.Auftragsgebunden:
                    MandantIDs = GruppeViewModel.Filterzuordnungen.Where(x => x.AuftragID != null).Select(x => x.AuftragID.Value).ToArray();
                    break;
                case GruppenZuordnung.NichtZugordnet:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            List<int> PersonIDs = [];
            List<int> TeilnahmeIDs = [];
            // A member without a participation adds its PersonId; a member with one adds only its
            // TeilnahmeId. For example, members (P1, no participation) and (P2, T9) give PersonIDs
            // [P1] and TeilnahmeIDs [T9].
            foreach (GruppenTnViewModel Mitglied in GruppeViewModel.MitgliederMandant)
            {
                if (Mitglied.TeilnahmeId == null)
                {
                    PersonIDs.Add(Mitglied.PersonId);
                }
                else
                {
                    TeilnahmeIDs.Add(Mitglied.TeilnahmeId.Value);
                }
            }

            // KategorieArt of the group entry is cast to GruppenArt.
            return new GroupSelectionParameter((GruppenArt)GruppeViewModel.DbEntry.KategorieArt, GruppeViewModel.GruppenZuordnung, MandantIDs.ToArray(), PersonIDs.ToArray(), TeilnahmeIDs.ToArray());
        }

        /// <summary>
        /// Delegates to GruppeViewModel so that page code has a single entry point.
        /// </summary>
        internal void FinalizeLoadedMembers()
        {
            GruppeViewModel.FinalizeLoadedMembers();
        }

        #endregion
    }
}
