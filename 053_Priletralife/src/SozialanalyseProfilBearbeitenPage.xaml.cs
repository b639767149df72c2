/*
 * Lets the user edit Sozialanalyseprofile, their Bereiche and their Indikatoren through routed
 * commands, and can copy a profile into every customer database. All edits go through the page's
 * shared db context and the ViewModel's Items and SelectedItem. New Bereiche and Indikatoren are
 * hung only on navigation collections, with their Reihenfolge values shifted to keep the order
 * gap-free. Two EditDialogWindows handle profiles and Bereiche: OK saves the whole page through
 * SavePage, and Close rolls the change back. Loading runs on a BackgroundWorker that reports one
 * profile at a time. Distribution matches profiles, Bereiche and Indikatoren across databases by
 * TechDaten.ErstelltDatum.
 */
using DevExpress.Data.Async.Helpers;
using DevExpress.Xpf.Grid.Native;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.WindowsAPICodePack.Shell;
using seltania.controlsWPF;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.Navigator;
using Raldero.Components.Colors;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.Threading;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für SozialanalyseProfilBearbeitenPage.xaml
    /// </summary>
    public partial class SozialanalyseProfilBearbeitenPage : BasePage
    {
        #region Properties 

        /// <summary>
        /// Each command has an Executed and a CanExecute handler below, paired by name. Only the
        /// profile-level commands and AddBereichCommand are put into the action menu; the Bereich
        /// and Indikator commands get their target from e.Parameter.
        /// </summary>
        public static RoutedCommand AddProfilCommand = new RoutedCommand("Profil_ADD", typeof(SozialanalyseProfilBearbeitenPage));
        public static RoutedCommand EditProfilCommand = new RoutedCommand("Profil_EDIT", typeof(SozialanalyseProfilBearbeitenPage));
        public static RoutedCommand DelProfilCommand = new RoutedCommand("Profil_DEL", typeof(SozialanalyseProfilBearbeitenPage));
        public static RoutedCommand AddBereichCommand = new RoutedCommand("Bereich_ADD", typeof(SozialanalyseProfilBearbeitenPage));
        public static RoutedCommand EditBereichCommand = new RoutedCommand("Bereich_RENAME", typeof(SozialanalyseProfilBearbeitenPage));
        public static RoutedCommand DelBereichCommand = new RoutedCommand("Bereich_DEL", typeof(SozialanalyseProfilBearbeitenPage));
        public static RoutedCommand AddIndikatorCommand = new RoutedCommand("Indikator_ADD", typeof(SozialanalyseProfilBearbeitenPage));
        public static RoutedCommand DelIndikatorCommand = new RoutedCommand("Indikator_DEL", typeof(SozialanalyseProfilBearbeitenPage));
        /// <summary>
        /// Created without a name or owner type, unlike the others; its menu entry is added only
        /// for users with IsDeploymentAllowed.
        /// </summary>
        public static RoutedCommand ProfilVerteilenCommand = new RoutedCommand();

        /// <summary>
        /// Profile ID to select once loading finishes. It comes from the constructor or from the
        /// current selection in LoadDataAsyncBegin, and LoadDataAsyncComplete clears it after use,
        /// so later reloads fall back to the current selection.
        /// </summary>
        int? ID = null;

        /// <summary>
        /// Also set as the page's DataContext; its Items list and SelectedItem are what every
        /// command handler reads and changes.
        /// </summary>
        private Pages.Qualifizierung.SozialanalyseProfilBearbeitenPageViewModel ViewModel;
        #endregion

        #region constructor 
        /// <summary>
        /// Passes null, so nothing is preselected by ID and loading selects the first profile
        /// unless a selection can be recovered.
        /// </summary>
        public SozialanalyseProfilBearbeitenPage() : this(null)
        {
        }

        /// <summary>
        /// The DataContext is set before InitializeComponent so the XAML bindings find the
        /// ViewModel when they are created. The dialog events are wired afterwards because
        /// EditWindow and ProfilEditWindow are XAML elements that exist only once
        /// InitializeComponent has run.
        /// </summary>
        public SozialanalyseProfilBearbeitenPage(int? ProfilID) : base()
        {
            ViewModel = new Pages.Qualifizierung.SozialanalyseProfilBearbeitenPageViewModel();
            DataContext = ViewModel;
            InitializeComponent();

            EditWindow.CloseButtonClicked += EditWindow_CloseButtonClicked;
            EditWindow.OkButtonClicked += EditWindow_OkButtonClicked;

            ProfilEditWindow.CloseButtonClicked += ProfilEditWindow_CloseButtonClicked;
            ProfilEditWindow.OkButtonClicked += ProfilEditWindow_OkButtonClicked;

            ID = ProfilID;
        }
        #endregion

        #region Navigator Methodes

        /// <summary>
        /// Gives Eigene for any page name and RightsGuard value; neither parameter is read.
        /// </summary>
        public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return Raldero.Types.Enums.PageRightZuständigkeitart.Eigene;
        }

        /// <summary>
        /// Like the static overload, it ignores ChangeRights and always returns Eigene.
        /// </summary>
        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return Raldero.Types.Enums.PageRightZuständigkeitart.Eigene;
        }

        /// <summary>
        /// Builds the page's action menu. The close entry uses CloseAndSaveActionMenu, and the
        /// Bereich and Indikator commands are not listed here. Profil verteilen appears only when
        /// the current user has IsDeploymentAllowed.
        /// </summary>
        protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, "Schließen", BasePageCore.Icons.Klose_Weiss);
            AddMenuItem(AddProfilCommand, "Profil hinzufügen", BasePageCore.Icons.New, true);
            AddMenuItem(EditProfilCommand, "Profil bearbeiten", BasePageCore.Icons.Edit, Foreground: BasePageCore.IconColors.Blue);
            AddMenuItem(DelProfilCommand, "Profil löschen", BasePageCore.Icons.Delete, Foreground: BasePageCore.IconColors.Red);
            AddMenuItem(AddBereichCommand, "Bereich hinzufügen", BasePageCore.Icons.New, true);
            if (IdentityManager.User.IsDeploymentAllowed)
            {
                AddMenuItem(ProfilVerteilenCommand, "Profil verteilen", BasePageCore.Icons.Upload, true, Foreground: BasePageCore.IconColors.Red);
            }
        }

        /// <summary>
        /// The new profile enters the db context as Added before the dialog opens. If the dialog is
        /// cancelled, ProfilEditWindow_CloseButtonClicked removes it again; OK saves it. MandantID
        /// is the current client, so the profile is client-bound and not a distribution candidate
        /// until it is converted.
        /// </summary>
        private void AddProfilCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Sozialanalyseprofile NewProfil = new Sozialanalyseprofile
            {
                TechDaten = new TechDatenType(),
                MandantID = IdentityManager.ClientId
            };
            db.Sozialanalyseprofile.Add(NewProfil);

            ProfilEditWindow.DataContext = NewProfil;
            ProfilEditWindow.Show(EditDialogWindow.EditModes.New);
        }

        /// <summary>
        /// Adding a profile needs no selection, so it is always enabled.
        /// </summary>
        private void AddProfilCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void EditProfilCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            //argh den Blödsinn mit dem Datum im namen war eine super idee :(  Muss bei jedem edit die Bezeichung im namen entfernen bis es anständig im änderungsverlog geloggt wird.
            Sozialanalyseprofile SelectedItem = ViewModel.SelectedItem;
            // The OK handler appends " (vom dd.MM.yyyy)" with the creation date, so this strips it
            // before the dialog shows the name: "Basis (vom dd.MM.yyyy)" becomes "Basis". If the
            // suffix is not there, nothing changes. If the dialog is cancelled, RejectChanges in
            // ProfilEditWindow_CloseButtonClicked restores the stored name together with its
            // suffix.
            SelectedItem.Bezeichnung = SelectedItem.Bezeichnung.Replace($" (vom {SelectedItem.TechDaten.ErstelltDatum:dd.MM.yyyy})", "");

            ProfilEditWindow.DataContext = SelectedItem;
            ProfilEditWindow.Show(EditDialogWindow.EditModes.Edit);
        }

        private void EditProfilCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Edit, delete and add-Bereich all need a selected profile, because their handlers
            // read ViewModel.SelectedItem without a null check.
            e.CanExecute = (ViewModel.SelectedItem != null);
        }


        /// <summary>
        /// Asks for confirmation, naming the number of non-deleted Bereiche. A profile that was
        /// never saved (Added) is removed outright together with all its Bereiche and Indikatoren.
        /// A saved one loses only its unsaved children and is then soft-deleted. The page is saved
        /// immediately; only on success does the profile leave Items, and the first remaining
        /// profile, or null, is selected.
        /// </summary>
        private void DelProfilCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Sozialanalyseprofile SelectedItem = ViewModel.SelectedItem;
            List<SozialanalyseprofileBereiche> CountBereiche = SelectedItem.Bereiche.Where(i => !i.TechDaten.Geloescht).ToList();
            string BereicheCountMAssage = (CountBereiche.Count > 0 ? $" (mit allen {CountBereiche.Count} Bereiche)" : "");
            if (Msg.Show("Profil Löschen", "Löschen bestätigen", $"Möchten Sie das ausgewählte Profil {SelectedItem.Bezeichnung}{BereicheCountMAssage} wirklich Löschen?",
                MsgButtons.YesNo, MsgIcons.Exclamation) == MsgResult.Yes)
            {
                // An Added profile has no database row, so removing it and its children from the
                // context leaves nothing to write.
                if (db.GetState(SelectedItem) == EntityState.Added)
                {
                    // Takes First() and removes it until the collection is empty, instead of using
                    // foreach, because removing items from a collection while a foreach runs over
                    // it throws.
                    while (SelectedItem.Bereiche.Count > 0)
                    {
                        SozialanalyseprofileBereiche Bereich = SelectedItem.Bereiche.First();

                        while (Bereich.Indikatoren.Count > 0)
                        {
                            SozialanalyseprofileIndikatoren Indikator = Bereich.Indikatoren.First();
                            Bereich.Indikatoren.Remove(Indikator);
                            db.SozialanalyseprofileIndikatoren.Remove(Indikator);
                        }
                        SelectedItem.Bereiche.Remove(Bereich);
                        db.SozialanalyseprofileBereiche.Remove(Bereich);
                    }
                    db.Sozialanalyseprofile.Remove(SelectedItem);
                }
                else
                {
                    // Checks only entries still in Added state. A child counts as this profile's
                    // when its ProfilID, or its Bereich's ProfilID, equals the profile's ID. Each
                    // entry is tested as an Indikator first and only otherwise as a Bereich.
                    foreach (var EntitiesUpdated in db.GetEntityEntries(x => x.State == EntityState.Added))
                    {
                        SozialanalyseprofileIndikatoren Indikator = EntitiesUpdated.Entity as SozialanalyseprofileIndikatoren;
                        if (Indikator != null && Indikator.Bereich.ProfilID == SelectedItem.ID)
                        {
                            Indikator.Bereich.Indikatoren.Remove(Indikator);
                            db.SozialanalyseprofileIndikatoren.Remove(Indikator);
                        }
                        else
                        {
                            SozialanalyseprofileBereiche Bereich = EntitiesUpdated.Entity as SozialanalyseprofileBereiche;
                            if (Bereich != null && Bereich.ProfilID == SelectedItem.ID)
                            {
                                SelectedItem.Bereiche.Remove(Bereich);
                                db.SozialanalyseprofileBereiche.Remove(Bereich);
                            }
                        }
                    }

                    // Soft delete: the row stays and only the TechDaten flags, the time and the
                    // current user's acronym are set. Saved Bereiche and Indikatoren of the
                    // profile are not flagged.
                    SelectedItem.TechDaten.Geloescht = true;
                    SelectedItem.TechDaten.GeloeschtDatum = DateTime.Now;
                    SelectedItem.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
                }

                // If saving fails, the profile stays in Items with its delete flags still set in
                // the context.
                if (SavePage())
                {
                    ViewModel.Items.Remove(SelectedItem);
                    ViewModel.SelectedItem = ViewModel.Items.Any() ? ViewModel.Items.First() : null;
                }
            }
        }

        private void DelProfilCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = (ViewModel.SelectedItem != null);
        }


        /// <summary>
        /// Creates a Bereich in one of three ways. With a profile parameter, or with no parameter,
        /// it is appended after the highest Reihenfolge, or gets 1 if there are none. With a
        /// Bereich parameter, it takes that Bereich's place and pushes the others back. It then
        /// opens the Bereich dialog in New mode. Any other parameter type does nothing. The Bereich
        /// is added to ViewModel.SelectedItem, not to the profile passed as parameter.
        /// </summary>
        private void AddBereichCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter != null)
            {
                object Parameter = e.Parameter;
                if (Parameter is Sozialanalyseprofile)
                {
                    SozialanalyseprofileBereiche Bereich = new SozialanalyseprofileBereiche();

                    if (ViewModel.SelectedItem.Bereiche.Any())
                    {
                        // Max runs over all Bereiche in the collection, soft-deleted ones
                        // included. With Reihenfolge 1, 2 and 4 the new Bereich gets 5.
                        Bereich.Reihenfolge = ViewModel.SelectedItem.Bereiche.Select(b => b.Reihenfolge).Max() + 1;
                    }
                    else
                    {
                        Bereich.Reihenfolge = 1;
                    }

                    // The Bereich is only added to the navigation collection; SaveData calls
                    // DetectChanges before SaveChanges, which picks it up as a new entity
                    // reachable from the tracked profile.
                    ViewModel.SelectedItem.Bereiche.Add(Bereich);

                    EditWindow.DataContext = Bereich;
                    EditWindow.Show(EditDialogWindow.EditModes.New);
                    return;
                }
                else if (Parameter is SozialanalyseprofileBereiche)
                {
                    // Insert before the given Bereich. With orders 1, 2, 3 and a parameter at 2,
                    // the new one gets 2 and the old 2 and 3 become 3 and 4. The shift runs before
                    // the Add, so the new Bereich itself is not moved.
                    SozialanalyseprofileBereiche Bereich = new SozialanalyseprofileBereiche
                    {
                        Reihenfolge = ((SozialanalyseprofileBereiche)Parameter).Reihenfolge
                    };

                    //alle anderen nach vorn Schieben
                    foreach (SozialanalyseprofileBereiche b in ViewModel.SelectedItem.Bereiche)
                    {
                        if (b.Reihenfolge >= Bereich.Reihenfolge)
                        {
                            b.Reihenfolge = b.Reihenfolge + 1;
                        }
                    }
                    ViewModel.SelectedItem.Bereiche.Add(Bereich);

                    EditWindow.DataContext = Bereich;
                    EditWindow.Show(EditDialogWindow.EditModes.New);
                    return;

                }
            }
            else
            {
                // Same append rule as the profile-parameter branch: the highest Reihenfolge plus
                // one, or 1 for an empty profile.
                SozialanalyseprofileBereiche Bereich = new SozialanalyseprofileBereiche
                {
                    Reihenfolge = ViewModel.SelectedItem.Bereiche.Any() ? ViewModel.SelectedItem.Bereiche.Select(b => b.Reihenfolge).Max() + 1 : 1
                };
                ViewModel.SelectedItem.Bereiche.Add(Bereich);

                EditWindow.DataContext = Bereich;
                EditWindow.Show(EditDialogWindow.EditModes.New);
            }
        }

        private void AddBereichCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The parameter is not checked here because the handler also accepts null, but the
            // profile must be selected since every branch uses it.
            e.CanExecute = (ViewModel.SelectedItem != null);
        }

        /// <summary>
        /// Opens the dialog on the given Bereich in Edit mode; CanExecute guarantees the cast.
        /// Cancel undoes the changes through RejectChanges, and OK saves the page.
        /// </summary>
        private void EditBereichCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            SozialanalyseprofileBereiche SelectedItem = (SozialanalyseprofileBereiche)e.Parameter;
            EditWindow.DataContext = SelectedItem;
            EditWindow.Show(EditDialogWindow.EditModes.Edit);
        }

        private void EditBereichCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = (ViewModel.SelectedItem != null && e.Parameter is SozialanalyseprofileBereiche);
        }

        /// <summary>
        /// After confirmation, closes the gap the Bereich leaves in the order, drops its unsaved
        /// Indikatoren from the context and soft-deletes it. Nothing is saved here; the changes
        /// wait for the next page save.
        /// </summary>
        private void DelBereichCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            SozialanalyseprofileBereiche SelectedItem = (SozialanalyseprofileBereiche)e.Parameter;
            List<SozialanalyseprofileIndikatoren> CountIndikatoren = SelectedItem.Indikatoren.Where(i => !i.TechDaten.Geloescht).ToList();
            string IndikatorenCountMAssage = (CountIndikatoren.Count > 0 ? $" (mit allen {CountIndikatoren.Count} Indikatoren)" : "");
            if (Msg.Show("Bereich Löschen", "Löschen bestätigen", $"Möchten Sie den ausgewählten Bereich {SelectedItem.Bezeichnung}{IndikatorenCountMAssage} wirklich Löschen?",
                MsgButtons.YesNo, MsgIcons.Exclamation) == MsgResult.Yes)
            {
                // Every Bereich after the deleted one moves up by one: with 1, 2, 3, 4 and 2
                // deleted, 3 and 4 become 2 and 3. The deleted Bereich keeps its own value.
                foreach (SozialanalyseprofileBereiche b in ViewModel.SelectedItem.Bereiche)
                {
                    if (b.Reihenfolge > SelectedItem.Reihenfolge)
                    {
                        b.Reihenfolge = b.Reihenfolge - 1;
                    }
                }

                foreach (var EntitiesUpdated in db.GetEntityEntries(x => x.State == EntityState.Added))
                {
                    // Matches by reference on the Indikator's Bereich, so only Added Indikatoren
                    // of exactly this Bereich are taken out of both the collection and the
                    // context.
                    if (EntitiesUpdated.Entity is SozialanalyseprofileIndikatoren && ((SozialanalyseprofileIndikatoren)EntitiesUpdated.Entity).Bereich == SelectedItem)
                    {
                        SelectedItem.Indikatoren.Remove((SozialanalyseprofileIndikatoren)EntitiesUpdated.Entity);
                        db.SozialanalyseprofileIndikatoren.Remove((SozialanalyseprofileIndikatoren)EntitiesUpdated.Entity);
                    }
                }

                // The Bereich itself is only flagged, even when it was never saved, so it stays in
                // the profile's Bereiche collection.
                SelectedItem.TechDaten.Geloescht = true;
                SelectedItem.TechDaten.GeloeschtDatum = DateTime.Now;
                SelectedItem.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
                // Lets the view model react to the changed Bereiche of the selected profile, as
                // the Indikator handlers do after their changes.
                ViewModel.OnSelectedItemChanged();
            }
        }

        private void DelBereichCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = (ViewModel.SelectedItem != null && e.Parameter is SozialanalyseprofileBereiche);
        }

        /// <summary>
        /// Adds an Indikator without a dialog and with a null Bezeichnung. SaveData refuses to save
        /// while any Indikator has no Bezeichnung, so the user must fill it in first. With a
        /// Bereich parameter the Indikator goes first; with an Indikator parameter it goes right
        /// below that one.
        /// </summary>
        private void AddIndikatorCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            SozialanalyseprofileBereiche BereichParm = (e.Parameter as SozialanalyseprofileBereiche);
            if (BereichParm != null)
            {
                //an erster stelle einfügen.
                SozialanalyseprofileIndikatoren Indikator = new SozialanalyseprofileIndikatoren
                {
                    Reihenfolge = 0,
                    Bereich = BereichParm
                };

                //alle schrittweise nach unten versetzen
                foreach (SozialanalyseprofileIndikatoren I in BereichParm.Indikatoren)
                {
                    I.Reihenfolge = I.Reihenfolge + 1;
                }

                BereichParm.Indikatoren.Add(Indikator);
            }
            else
            {
                //unter dem vorgänger einfügen.
                SozialanalyseprofileIndikatoren IndikatorParm = (SozialanalyseprofileIndikatoren)e.Parameter;
                // The direct cast relies on CanExecute allowing only a Bereich or an Indikator as
                // parameter.
                SozialanalyseprofileIndikatoren Indikator = new SozialanalyseprofileIndikatoren { Bereich = IndikatorParm.Bereich };

                // With orders 0, 1, 2 and the parameter at 1, the new Indikator gets 2. The loop
                // then moves the old 2 to 3 and leaves 0 and 1 in place.
                Indikator.Reihenfolge = IndikatorParm.Reihenfolge + 1;

                foreach (SozialanalyseprofileIndikatoren I in IndikatorParm.Bereich.Indikatoren)
                {
                    if (I.Reihenfolge >= Indikator.Reihenfolge)
                    {
                        I.Reihenfolge = I.Reihenfolge + 1;
                    }
                }
                IndikatorParm.Bereich.Indikatoren.Add(Indikator);
            }

            ViewModel.OnSelectedItemChanged();
        }

        private void AddIndikatorCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Needs no selected profile, only a Bereich or an Indikator as the command parameter.
            e.CanExecute = (e.Parameter is SozialanalyseprofileBereiche || e.Parameter is SozialanalyseprofileIndikatoren);
        }

        /// <summary>
        /// After confirmation, closes the order gap and then deletes the Indikator. An unsaved
        /// (Added) one is removed from its Bereich and from the context; a saved one is only
        /// flagged. The page is not saved here.
        /// </summary>
        private void DelIndikatorCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            SozialanalyseprofileIndikatoren SelectedItem = (SozialanalyseprofileIndikatoren)e.Parameter;

            if (Msg.Show("Indikator Löschen", "Löschen bestätigen", $"Möchten Sie den ausgewählten Indikator {SelectedItem.Bezeichnung} wirklich Löschen?",
                MsgButtons.YesNo, MsgIcons.Exclamation) == MsgResult.Yes)
            {
                //Einfügezeile nach oben rücken
                foreach (SozialanalyseprofileIndikatoren I in SelectedItem.Bereich.Indikatoren)
                {
                    // Only Indikatoren after the deleted one move up: with 0, 1, 2, 3 and 1
                    // deleted, 2 and 3 become 1 and 2.
                    if (I.Reihenfolge > SelectedItem.Reihenfolge)
                    {
                        I.Reihenfolge = I.Reihenfolge - 1;
                    }
                }

                if (db.GetState(SelectedItem) == EntityState.Added)
                {
                    SelectedItem.Bereich.Indikatoren.Remove(SelectedItem);
                    // Removing an Added entity from its set detaches it, so no insert is ever sent
                    // for it.
                    db.SozialanalyseprofileIndikatoren.Remove(SelectedItem);
                }
                else
                {
                    SelectedItem.TechDaten.Geloescht = true;
                    SelectedItem.TechDaten.GeloeschtDatum = DateTime.Now;
                    SelectedItem.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
                }

                ViewModel.OnSelectedItemChanged();
            }
        }

        private void DelIndikatorCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = (e.Parameter is SozialanalyseprofileIndikatoren);
        }

        private void ProfilVerteilenCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Needs a saved profile, since ProfilVerteilen reloads it by ID from the database.
            ProfilVerteilen(ViewModel.SelectedItem.ID, ViewModel.SelectedItem.Bezeichnung);
        }

        private void ProfilVerteilenCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // ID > 0 excludes a profile whose ID is still 0 or negative, as an unsaved one's can
            // be, so distribution never runs on a row missing from the database.
            e.CanExecute = (ViewModel.SelectedItem != null && ViewModel.SelectedItem.ID > 0);
        }


        /// <summary>
        /// Cancels the Bereich dialog. In Edit mode it rolls the Bereich back with RejectChanges.
        /// In New mode it undoes AddBereichCommandExecuted by moving the later Bereiche back one
        /// place and taking the new one out of the collection: with 1, 2 (new), 3, 4, the 3 and 4
        /// become 2 and 3. Clearing DataContext makes a repeated call do nothing.
        /// </summary>
        private void EditWindow_CloseButtonClicked(object sender, EditDialogWindow e)
        {
            Sozialanalyseprofile SelectedItem = ViewModel.SelectedItem;

            lock (e)
            {
                if (e.DataContext != null)
                {
                    if (e.EditMode == EditDialogWindow.EditModes.Edit)
                    {
                        db.RejectChanges(e.DataContext);
                    }
                    else
                    {
                        SozialanalyseprofileBereiche Bereich = (SozialanalyseprofileBereiche)e.DataContext;
                        foreach (SozialanalyseprofileBereiche b in SelectedItem.Bereiche)
                        {
                            if (b.Reihenfolge > Bereich.Reihenfolge)
                            {
                                b.Reihenfolge = b.Reihenfolge - 1;
                            }
                        }
                        // Only the collection is touched; the Bereich was never added to a db set
                        // directly.
                        SelectedItem.Bereiche.Remove(Bereich);
                    }

                    e.DataContext = null;
                }
            }
        }

        /// <summary>
        /// Saves only when the Bereich has a Bezeichnung. On success the dialog closes and its
        /// DataContext is cleared. If the name is null or saving fails, the dialog stays open with
        /// its data. SavePage writes every pending change on the page, not only this Bereich.
        /// </summary>
        private void EditWindow_OkButtonClicked(object sender, EditDialogWindow e)
        {
            if (e.DataContext != null)
            {
                if (((SozialanalyseprofileBereiche)e.DataContext).Bezeichnung != null)
                {
                    if (SavePage())
                    {
                        e.Close();
                        e.DataContext = null;
                    }
                }
            }
            // Runs whether or not the save succeeded, so the view model always sees the current
            // state.
            ViewModel.OnSelectedItemChanged();
        }
        /// <summary>
        /// Cancels the profile dialog. In Edit mode RejectChanges also restores the name suffix
        /// stripped in EditProfilCommandExecuted. In New mode it removes the profile that
        /// AddProfilCommandExecuted added, and because that profile is still Added it leaves the
        /// context without a database write.
        /// </summary>
        private void ProfilEditWindow_CloseButtonClicked(object sender, EditDialogWindow e)
        {
            lock (e)
            {
                if (e.DataContext != null)
                {
                    if (e.EditMode == EditDialogWindow.EditModes.Edit)
                    {
                        db.RejectChanges(e.DataContext);
                    }
                    else
                    {
                        Sozialanalyseprofile VeranstaltungsartParm = (Sozialanalyseprofile)e.DataContext;
                        db.Sozialanalyseprofile.Remove(VeranstaltungsartParm);
                    }

                    e.DataContext = null;
                }
            }
        }

        /// <summary>
        /// Before saving, falls back to a default name when Bezeichnung is null and appends the
        /// creation-date suffix: "Basis" becomes "Basis (vom dd.MM.yyyy)". On success a new profile
        /// joins Items and becomes the selection, and the dialog closes. On failure the suffix is
        /// stripped again so the next OK does not add it twice.
        /// </summary>
        private void ProfilEditWindow_OkButtonClicked(object sender, EditDialogWindow e)
        {
            Sozialanalyseprofile SelectedItem = (Sozialanalyseprofile)e.DataContext;

            if (SelectedItem.Bezeichnung == null)
            {
                SelectedItem.Bezeichnung = "SozialanalyseProfil";
            }

            //argh den Blödsinn mit dem Datum im namen war eine super idee.  Muss bei jedem edit die Bezeichung im namen entfernen bis es anständig im änderungsverlog geloggt wird.
            SelectedItem.Bezeichnung = SelectedItem.Bezeichnung + $" (vom {SelectedItem.TechDaten.ErstelltDatum.ToString("dd.MM.yyyy")})";

            if (e.DataContext != null)
            {
                if (SavePage())
                {
                    if (e.EditMode == EditDialogWindow.EditModes.New)
                    {
                        ViewModel.Items.Add(SelectedItem);
                        ViewModel.SelectedItem = SelectedItem;
                    }
                    e.Close();
                    e.DataContext = null;
                    return;
                }
            }
            // Reached only when saving failed or DataContext was null. The dialog stays open,
            // showing the name as the user typed it.
            SelectedItem.Bezeichnung = SelectedItem.Bezeichnung.Replace($" (vom {SelectedItem.TechDaten.ErstelltDatum.ToString("dd.MM.yyyy")})", "");
        }
        #endregion

        #region Loading

        /// <summary>
        /// Runs before the worker starts. Without an explicit ID it keeps the current selection's
        /// ID so a reload can select it again. It then empties Items, and LoadDataAsyncPartial
        /// refills it.
        /// </summary>
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            BusyIndicator.BusyContent = "Profile werden abgerufen...";
            BusyIndicator.IsBusy = true;

            if (!ID.HasValue)
            {
                ID = MainModule.GetIdFromAnonymousType(ViewModel.SelectedItem);
            }
            ViewModel.SelectedItem = null;
            ViewModel.Items.Clear();
            return true;
        }
        /// <summary>
        /// Reports each profile of the client, and each shared one, with its areas and indicators.
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            // RenewContext receives the worker before the query runs against db.
            RenewContext(worker);
            Sozialanalyseprofile[] Profile;
            // dbLock is held only while the profiles are fetched; the reporting loop below runs
            // after the lock is released.
            using (dbLock.EnterScope())
                Profile = Pages.Qualifizierung.SozialanalyseProfilBearbeitenPageViewModel.LoadProfile(db, IdentityManager.ClientId);
            // Each profile is passed through ReportProgress with 0 percent, so Items fills one
            // profile at a time in LoadDataAsyncPartial. Stopping on CancellationPending returns
            // null and leaves only the profiles reported so far.
            foreach (var Profil in Profile)
            {
                if (worker.CancellationPending) return null;
                worker.ReportProgress(0, Profil);
            }
            return null;
        }
        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            // Receives each profile reported by LoadDataAsync.
            ViewModel.Items.Add((Sozialanalyseprofile)PartialLoadedData);
        }
        /// <summary>
        /// On an error the user can retry or cancel. Retry returns false and leaves the busy
        /// indicator on; Cancel and any other answer return true. On success the profile with the
        /// remembered ID is selected and ID is cleared. If no profile has that ID, or none was
        /// remembered and nothing is selected, the first profile is chosen, or null when Items is
        /// empty. A cancelled load without an error changes nothing here and leaves the busy
        /// indicator on.
        /// </summary>
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            if (Exception != null)
            {
                MsgResult Result = Msg.Show(Priletra.life.Resources.Strings.TopError, Priletra.life.Resources.Strings.TopFehlerLaden, Priletra.life.Resources.Strings.TextFehlerLaden, MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Cancel, Exception);
                switch (Result)
                {
                    case MsgResult.Cancel:
                        BusyIndicator.IsBusy = false;
                        return true;
                    case MsgResult.Retry:
                        return false;
                    default:
                        return true;
                }
            }
            else if (!Canceled)
            {
                BusyIndicator.IsBusy = false;
                if (ID.HasValue)
                {
                    ViewModel.SelectedItem = ViewModel.Items.Where(p => p.ID == ID).FirstOrDefault();
                    ID = null;
                }
                if (ViewModel.SelectedItem == null)
                {
                    ViewModel.SelectedItem = ViewModel.Items.FirstOrDefault();
                }
            }
            return true;
        }
        #endregion

        #region Sozialanalyseprofile Distribution

        /// <summary>
        /// Copies a profile into every customer database after two confirmations, both defaulting
        /// to No. The profile is read through a separate context, and a client-bound profile must
        /// first be turned into a cross-client one (MandantID null). The copying is handed to
        /// ThreadHelper.BeginAsyncThenDispatcher. The first delegate writes each customer database
        /// and returns a tuple of (finished, databases written, databases total). The second
        /// delegate reports that tuple, or an Exception, and closes the splash screen.
        /// </summary>
        public void ProfilVerteilen(int ProfilID, string ProfilBezeichnung)
        {
            if (Msg.Show($"Sozialanalyseprofil verteilen", $"Sozialanalyseprofil auf alle Datenbanken verteilen.",
                $"Möchten Sie das Profil {ProfilBezeichnung} auf alle KundenDatenbanken verteilen?",
                MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
            {
                if (Msg.Show("Sozialanalyseprofil verteilen", "Sind Sie Sicher?", "Bitte Das Verteilen nochmal Bestätigen. Dieser Vorgang kann etwas Zeit in Anspruch nehmen.",
                    MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
                {
                    try
                    {
                        DateTime Time;
                        Sozialanalyseprofile MasterProfil;

                        // Uses a fresh context, not the page's db, so the conversion save below
                        // writes only MandantID and leaves the page's pending edits alone.
                        using (QlDataContext db = ConnectionManager.NewDataContext("ProfilVerteilen", (SecureString)null))
                        {
                            // Server time, used later as GeloeschtDatum for every child the
                            // distribution flags as deleted.
                            Time = db.ServerTime;

                            // The anonymous projection loads only the non-deleted Bereiche and,
                            // for each, its non-deleted Indikatoren. Relationship fix-up then
                            // fills a.Bereiche and their Indikatoren with just those entities, so
                            // the copy loops below never see deleted children. The profile itself
                            // is found by ID whether or not it is deleted.
                            MasterProfil = db.Sozialanalyseprofile.Where(a => a.ID == ProfilID).Select(a => new { a, Bereiche = a.Bereiche.Where(b => b.TechDaten.Geloescht == false).Select(b => new { b, Indikatoren = b.Indikatoren.Where(I => I.TechDaten.Geloescht == false) }) }).FirstOrDefault()?.a;
                            if (MasterProfil != null)
                            {
                                // Target databases look profiles up with MandantID null, so a
                                // client-bound profile cannot be matched there. Declining the
                                // conversion ends the method without copying anything and without
                                // showing a further message.
                                if (MasterProfil.MandantID != null)
                                {
                                    if (Msg.Show("Sozialanalyseprofil verteilen", "Nicht Mandantenübergreifendes Profil ausgewählt",
                                            "Das ausgewählte Profil ist nicht Mandantenübergreifend und damit kein Standart-Profil. Möchten Sie das Profil in ein Mandantenübergreifendes Standart-Profil umwandeln?",
                                            MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No) == MsgResult.Yes)
                                    {
                                        MasterProfil.MandantID = null;
                                        // Saves the conversion right away, so the profile stays
                                        // cross-client even if distribution later fails.
                                        db.SaveChanges();
                                    }
                                    else
                                    {
                                        return;
                                    }
                                }
                            }
                        }

                        if (MasterProfil != null)
                        {
                            MainModule.ActivateSplashScreen("Sozialanalyseprofil wird verteilt...", false, true, SplashScreenPosition.CenterPage);

                            // MasterProfil is passed as the delegate's Parameter after its context
                            // has been disposed; the copy loops read only the children that were
                            // loaded above.
                            ThreadHelper.BeginAsyncThenDispatcher((Parameter) =>
                            {
                                Sozialanalyseprofile Profil = (Sozialanalyseprofile)Parameter;

                                // The customer database list is fetched once. The tuples returned
                                // below report its count as the total.
                                MainModule.CustomerDb[] CustomerDatabases = MainModule.GetCustomerDbsFromCrm();

                                // Counts the databases whose SaveChanges went through; skipped
                                // databases are not counted.
                                int c = 0;

                                foreach (MainModule.CustomerDb datapool in CustomerDatabases)
                                {
                                    //Wiederholen bis es Durchläuft
                                    while (true)
                                    {
                                        try
                                        {
                                            using (QlDataContext Slavedb = ConnectionManager.NewDataContext($"Sozialanalyseprofil in {datapool.DbName} speichern.", datapool.ConnectionString))
                                            {
                                                // The target profile is identified only by the
                                                // master's TechDaten.ErstelltDatum together with
                                                // MandantID null. The same projection as for the
                                                // master loads only the non-deleted Bereiche and
                                                // Indikatoren, so deleted slave children take no
                                                // part in the matching or flagging below.
                                                var SlaveProfil = Slavedb.Sozialanalyseprofile.Where(a => a.TechDaten.ErstelltDatum == Profil.TechDaten.ErstelltDatum && a.MandantID == null).Select(a => new { a, Bereiche = a.Bereiche.Where(b => b.TechDaten.Geloescht == false).Select(b => new { b, Indikatoren = b.Indikatoren.Where(I => I.TechDaten.Geloescht == false) }) }).FirstOrDefault()?.a;
                                                // First distribution to this database: the whole
                                                // tree is built as new entities. Profile and Bereich
                                                // values are copied, including Eigenschaften, and
                                                // TechDaten is taken over, so the creation dates
                                                // needed for later matching carry over. Indikator
                                                // fields are copied too, Intern included.
                                                if (SlaveProfil == null)
                                                {
                                                    //noch nicht in slave vorhanden. also einfach anhängen.
                                                    var NewSlaveProfil = new Sozialanalyseprofile
                                                    {
                                                        Bezeichnung = Profil.Bezeichnung,
                                                        Beschreibung = Profil.Beschreibung,
                                                        Eigenschaften = Profil.Eigenschaften,
                                                        TechDaten = Profil.TechDaten,
                                                    };
                                                    foreach (SozialanalyseprofileBereiche Bereich in Profil.Bereiche)
                                                    {
                                                        var NewSlaveBereich = new SozialanalyseprofileBereiche
                                                        {
                                                            Bezeichnung = Bereich.Bezeichnung,
                                                            Eigenschaften = Bereich.Eigenschaften,
                                                            Reihenfolge = Bereich.Reihenfolge,
                                                            TechDaten = Bereich.TechDaten,
                                                        };
                                                        foreach (SozialanalyseprofileIndikatoren Indikator in Bereich.Indikatoren)
                                                        {
                                                            NewSlaveBereich.Indikatoren.Add(new SozialanalyseprofileIndikatoren
                                                            {
                                                                Bezeichnung = Indikator.Bezeichnung,
                                                                Beschreibung = Indikator.Beschreibung,
                                                                Eigenschaften = Indikator.Eigenschaften,
                                                                Intern = Indikator.Intern,
                                                                Reihenfolge = Indikator.Reihenfolge,
                                                                TechDaten = Indikator.TechDaten,
                                                            });
                                                        }
                                                        NewSlaveProfil.Bereiche.Add(NewSlaveBereich);
                                                    }
                                                    // Adding the root also adds the Bereiche and
                                                    // Indikatoren hung on its collections.
                                                    Slavedb.Sozialanalyseprofile.Add(NewSlaveProfil);
                                                }
                                                else
                                                {
                                                    //ansonsten alles Aktuallisieren.
                                                    SlaveProfil.Bezeichnung = Profil.Bezeichnung;
                                                    SlaveProfil.Beschreibung = Profil.Beschreibung;
                                                    SlaveProfil.TechDaten = Profil.TechDaten;

                                                    // Collects every slave Bereich that is kept or
                                                    // created in this pass. Whatever is missing from it
                                                    // afterwards counts as removed from the master.
                                                    var ListBereiche = new List<SozialanalyseprofileBereiche>();

                                                    //Alle Bereiche aus Master Profile Durchlaufen
                                                    foreach (SozialanalyseprofileBereiche Bereich in Profil.Bereiche)
                                                    {
                                                        //Nachschaun ob es den Bereich im Slave gibt
                                                        var SlaveBereich = SlaveProfil.Bereiche.FirstOrDefault(x => x.TechDaten.ErstelltDatum == Bereich.TechDaten.ErstelltDatum);

                                                        if (SlaveBereich == null)
                                                        {
                                                            //Bereich ist neu. Anlegen.
                                                            var NewSlaveBereich = new SozialanalyseprofileBereiche
                                                            {
                                                                Bezeichnung = Bereich.Bezeichnung,
                                                                Reihenfolge = Bereich.Reihenfolge,
                                                                TechDaten = Bereich.TechDaten,
                                                            };

                                                            foreach (SozialanalyseprofileIndikatoren Indikator in Bereich.Indikatoren)
                                                            {
                                                                var NewSlaveIndikator = new SozialanalyseprofileIndikatoren
                                                                {
                                                                    Bezeichnung = Indikator.Bezeichnung,
                                                                    Beschreibung = Indikator.Beschreibung,
                                                                    Intern = Indikator.Intern,
                                                                    Reihenfolge = Indikator.Reihenfolge,
                                                                    TechDaten = Indikator.TechDaten,
                                                                };
                                                                NewSlaveBereich.Indikatoren.Add(NewSlaveIndikator);
                                                            }

                                                            SlaveProfil.Bereiche.Add(NewSlaveBereich);
                                                            // Listing new Bereiche here keeps the flagging loop
                                                            // below from marking them deleted, since it runs
                                                            // over SlaveProfil.Bereiche, which now contains
                                                            // them.
                                                            ListBereiche.Add(NewSlaveBereich);
                                                        }
                                                        else
                                                        {
                                                            //ansonsten aktuallisieren
                                                            SlaveBereich.Bezeichnung = Bereich.Bezeichnung;
                                                            SlaveBereich.Reihenfolge = Bereich.Reihenfolge;
                                                            SlaveBereich.TechDaten = Bereich.TechDaten;

                                                            // Plays the same role as ListBereiche, but for the
                                                            // Indikatoren of this one Bereich.
                                                            var ListIndikatoren = new List<SozialanalyseprofileIndikatoren>();

                                                            //Alle Indikatoren aus Master Profile Durchlaufen
                                                            foreach (SozialanalyseprofileIndikatoren Indikator in Bereich.Indikatoren)
                                                            {
                                                                // Indikatoren are matched by ErstelltDatum within
                                                                // the matched Bereich only, so an Indikator moved to
                                                                // another Bereich in the master is created in the
                                                                // new Bereich and flagged deleted in the old one.
                                                                var SlaveIndikator = SlaveBereich.Indikatoren.FirstOrDefault(x => x.TechDaten.ErstelltDatum == Indikator.TechDaten.ErstelltDatum);

                                                                if (SlaveIndikator == null)
                                                                {
                                                                    //Indikator ist neu. Anlegen.
                                                                    var NewSlaveIndikator = new SozialanalyseprofileIndikatoren
                                                                    {
                                                                        Bezeichnung = Indikator.Bezeichnung,
                                                                        Beschreibung = Indikator.Beschreibung,
                                                                        Intern = Indikator.Intern,
                                                                        Reihenfolge = Indikator.Reihenfolge,
                                                                        TechDaten = Indikator.TechDaten,
                                                                    };
                                                                    SlaveBereich.Indikatoren.Add(NewSlaveIndikator);
                                                                    ListIndikatoren.Add(NewSlaveIndikator);
                                                                }
                                                                else
                                                                {
                                                                    //ansonsten aktuallisieren
                                                                    SlaveIndikator.Bezeichnung = Indikator.Bezeichnung;
                                                                    SlaveIndikator.Beschreibung = Indikator.Beschreibung;
                                                                    SlaveIndikator.Intern = Indikator.Intern;
                                                                    SlaveIndikator.Reihenfolge = Indikator.Reihenfolge;
                                                                    SlaveIndikator.TechDaten = Indikator.TechDaten;

                                                                    ListIndikatoren.Add(SlaveIndikator);
                                                                }
                                                            }

                                                            //Alle Indikatoren aus Slave Profile durchlaufen, die nicht im Master Profil vorhanden sind.
                                                            foreach (SozialanalyseprofileIndikatoren Indikator in SlaveBereich.Indikatoren)
                                                            {
                                                                if (!ListIndikatoren.Contains(Indikator))
                                                                {
                                                                    Indikator.TechDaten.Geloescht = true;
                                                                    Indikator.TechDaten.GeloeschtUser = "SYS";
                                                                    Indikator.TechDaten.GeloeschtDatum = Time;
                                                                }
                                                            }

                                                            ListBereiche.Add(SlaveBereich);
                                                        }
                                                    }
                                                    //Alle Bereiche aus Slave Profile durchlaufen, die nicht im Master Profil vorhanden sind.
                                                    foreach (SozialanalyseprofileBereiche Bereich in SlaveProfil.Bereiche)
                                                    {
                                                        if (!ListBereiche.Contains(Bereich))
                                                        {
                                                            Bereich.TechDaten.Geloescht = true;
                                                            Bereich.TechDaten.GeloeschtUser = "SYS";
                                                            Bereich.TechDaten.GeloeschtDatum = Time;
                                                        }
                                                    }
                                                }
                                                Slavedb.SaveChanges();
                                            }
                                            // Incremented only after SaveChanges and the context's
                                            // disposal complete without error.
                                            c++;
                                        }
                                        catch (Exception ex)
                                        {
                                            // When this code is not on the dispatcher thread, no
                                            // retry dialog is offered: the error is shown through
                                            // ShowThread and the distribution stops with the count
                                            // reached so far.
                                            if (!Dispatcher.CheckAccess())
                                            {
                                                Msg.ShowThread("Sozialanalyseprofil verteilen", "Fehler beim Verteilen", $"Beim Speichern des Profils in der Datenbank: {datapool.DbName} gab es einen Fehler. Siehe Details.", MsgButtons.OK, MsgIcons.Error, MsgResult.Ignore, ex);
                                                return new Tuple<bool, int, int>(false, c, CustomerDatabases.Count());
                                            }
                                            MsgResult Result = Msg.Show("Sozialanalyseprofil verteilen", "Fehler beim Verteilen", $"Beim Speichern des Profils in der Datenbank: {datapool.DbName} gab es einen Fehler. Siehe Details.", MsgButtons.RetryCancelIgnore, MsgIcons.Error, MsgResult.Ignore, ex);
                                            switch (Result)
                                            {
                                                case MsgResult.Cancel:
                                                    return new Tuple<bool, int, int>(false, c, CustomerDatabases.Count());
                                                case MsgResult.Ignore:
                                                    // This break leaves only the switch; the break after
                                                    // the catch then leaves the retry loop and the next
                                                    // database follows, with c not incremented.
                                                    break;
                                                default:
                                                    continue;
                                            }
                                        }
                                        break;
                                    }
                                }
                                // Reached after every database was written or ignored. With five
                                // databases and one ignored, the tuple is (true, 4, 5).
                                return new Tuple<bool, int, int>(true, c, CustomerDatabases.Count());
                            }, (Parameter) =>
                            {
                                // The splash screen is closed before any result message. A tuple
                                // gives a count message: "5" when every database was written,
                                // "4/5" when some were ignored, and always a fraction after an
                                // abort. Any other Parameter is treated as an Exception.
                                MainModule.DeactivateSplashScreen();
                                if (Parameter is Tuple<bool, int, int>)
                                {
                                    Tuple<bool, int, int> Result = (Tuple<bool, int, int>)Parameter;
                                    if (Result.Item1)
                                    {
                                        Msg.Show("Sozialanalyseprofil verteilen", "Verteilung Abgeschlossen.", $"Das Sozialanalyseprofil wurde auf {(Result.Item2 == Result.Item3 ? $"{Result.Item2}" : $"{Result.Item2}/{Result.Item3}")} Datenbanken übertragen.", MsgButtons.OK, MsgIcons.Error, MsgResult.None);
                                        return;
                                    }
                                    else
                                    {
                                        Msg.Show("Sozialanalyseprofil verteilen", "Verteilung Abgebrochen.", $"Das Sozialanalyseprofil wurde auf {Result.Item2}/{Result.Item3} Datenbanken übertragen.", MsgButtons.OK, MsgIcons.Error, MsgResult.None);
                                        return;
                                    }
                                }
                                Exception exception = (Exception)Parameter;
                                Msg.Show("Sozialanalyseprofil verteilen", "Unerwarteter Fehler.", "Es ist ein unerwarteter Fehler aufgetreten bitte überprüfen Sie die Details.", MsgButtons.OK, MsgIcons.Error, MsgResult.OK, exception);
                            }, MasterProfil);
                        }
                        else
                        {
                            // Reached when no profile has the given ID, whether it was never saved
                            // or has been removed from the database.
                            Msg.Show("Sozialanalyseprofil verteilen", "Kein Profil gefunden.", $"Es wurde kein Mandantenübergreifendes Sozialanalyseprofil mit der ID {ProfilID} in der Datenbank gefunden.", MsgButtons.OK, MsgIcons.Error, MsgResult.None, null);
                        }
                    }
                    catch (Exception e)
                    {
                        Msg.Show("Sozialanalyseprofil verteilen", "Unerwarteter Fehler.", "Es ist ein unerwarteter Fehler aufgetreten bitte überprüfen Sie die Details.", MsgButtons.OK, MsgIcons.Error, MsgResult.OK, e);
                    }
                }
            }
        }
        #endregion

        #region Saving

        /// <summary>
        /// Writes all pending context changes. Cancel true skips saving and returns true. Before
        /// saving, every Indikator of every loaded profile must have a Bezeichnung, soft-deleted
        /// ones included; otherwise nothing is saved and false is returned. On a save error, Ignore
        /// returns true with the changes unsaved, Cancel returns false, and Retry or any other
        /// answer runs the whole attempt again.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // The loop exists only for Retry after an exception. Each pass shows the busy
            // indicator again and repeats the checks.
            while (true)
            {
                BusyIndicator.BusyContent = Priletra.life.Resources.Strings.BusySaveData;
                BusyIndicator.IsBusy = true;
                try
                {
                    if (!Cancel)
                    {
                        foreach (Sozialanalyseprofile s in ViewModel.Items)
                        {
                            foreach (SozialanalyseprofileBereiche b in s.Bereiche)
                            {
                                foreach (SozialanalyseprofileIndikatoren i in b.Indikatoren)
                                {
                                    if (i.Bezeichnung == null)
                                    {
                                        Msg.Show(Priletra.life.Resources.Strings.TopError, $"Fehler beim Speichern", $"Es ist ein Fehler beim Speichern der Daten aufgetreten. Es existiert min. Ein Indikator ohne Bezeichnung im Bereich {b.Bezeichnung} im Profil {s.Bezeichnung}!", MsgButtons.OK, MsgIcons.Error, MsgResult.OK, null);
                                        BusyIndicator.IsBusy = false;
                                        return false;
                                    }
                                }
                            }
                        }


                        // Any pending insert, update or delete marks SozialanalysePage for reload,
                        // so it shows the changed profiles. This check runs before DetectChanges.
                        if (db.GetEntityEntries(x => x.State == EntityState.Added || x.State == EntityState.Modified || x.State == EntityState.Deleted).Any())
                        {
                            BasePage.MustReload(typeof(SozialanalysePage), null);
                        }

                        // Picks up Bereiche and Indikatoren that were only added to navigation
                        // collections, and changed Reihenfolge values, before SaveChanges writes
                        // them.
                        db.DetectChanges();
                        db.SaveChanges();

                    }
                    BusyIndicator.IsBusy = false;
                    return true;
                }
                catch (Exception ex)
                {
                    BusyIndicator.IsBusy = false;
                    // The dialog's default answer is Cancel, which makes SaveData return false.
                    MsgResult result = Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte, Priletra.life.Resources.Strings.SaveErrorMessageTitle, Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.RetryCancelIgnore, MsgIcons.Error, MsgResult.Cancel, ex);
                    switch (result)
                    {
                        case MsgResult.Ignore:
                            return true;
                        case MsgResult.Retry:
                            continue;
                        case MsgResult.Cancel:
                            return false;
                        default:
                            continue;
                    }
                }
            }
        }
        #endregion

        #region Print
        /// <summary>
        /// Closes the page with false before the base class handles the client being closed.
        /// </summary>
        public override void MandantClosed()
        {
            ClosePage(false);
            base.MandantClosed();
        }

        public override void Print(bool Preview, bool Design)
        {
        }
        #endregion
    }
}
