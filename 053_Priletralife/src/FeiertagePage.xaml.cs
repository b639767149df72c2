/*
 * Lists the current client's holidays for the selected country and lets the user add, edit,
 * soft-delete and auto-calculate them. Loading runs through the BasePage background pipeline:
 * LoadDataAsyncBegin clears the list, LoadDataAsync queries db and hands each row to
 * PartialdataLoaded, LoadDataAsyncPartial adds it to the view model, and LoadDataAsyncComplete
 * clears the busy state. Add and Edit set ViewModel.SelectedFeiertag and then open
 * EditDialogWindow. Its OK and Close events commit through SavePage or undo the changes in db.
 * Both handlers take dbLock around their db work.
 */
using BundesLand;
using evrilix.Reporting;
using Microsoft.EntityFrameworkCore;
using NLog;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Priletra.life.Operations;
using Priletra.life.Reporting;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xaml;
using Raldero.Types;
using Raldero.Types.Enums;
using Priletra.life.Aw;
using static seltania.controlsWPF.EditDialogWindow;
using Priletra.life.Integration;
using seltania.controlsWPF;
using Raldero.Components.Dialogs;
using Priletra.Navigator;
using Priletra.life.Resources;
using Priletra.life.Printing;
using Priletra.life.Infrastructure.Messaging;
using Priletra.life.Infrastructure.Persistence.Contracts;

namespace Priletra.life
{
    public partial class FeiertagePage : BasePage
	{
        /// <summary>
        /// Taken from the XAML resource "ViewModel" and used by every handler without further
        /// lookup, so it must exist once the constructor ends.
        /// </summary>
        private readonly FeiertagePageViewModel ViewModel;

        public FeiertagePage()
        {
            InitializeComponent();

            // Both dialog handlers read ViewModel.SelectedFeiertag, so the dialog must only be
            // opened after Add or Edit has set it.
            EditDialogWindow.CloseButtonClicked += EditDialogWindow_CloseButtonClicked;
            EditDialogWindow.OkButtonClicked += EditDialogWindow_OkButtonClicked;
            
            // Looked up only after InitializeComponent, because the resource is created by the
            // XAML; Parent gives the view model a reference back to this page.
            ViewModel = (FeiertagePageViewModel)FindResource("ViewModel");
            ViewModel.Parent = this; 
		}

        /// <summary>
        /// Returns Keine whatever page name or flag is passed.
        /// </summary>
        public static new PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return PageRightZuständigkeitart.Keine;
        }

        /// <summary>
        /// Instance counterpart of the static overload, also fixed to Keine.
        /// </summary>
        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.Keine;
        }

        public static new string getTitle()
        {
            return "Feiertage konfigurieren";
        }
        
        /// <summary>
        /// Params are ignored; the title is the same as the parameterless overload.
        /// </summary>
        public static new string getTitle(params object[] Params)
        {
            return "Feiertage konfigurieren";
        }
 
        #region ActionMenu
        /// <summary>
        /// The three calculate entries share CalculateCommand and differ only by their parameter
        /// "DE", "AT" or "CH". CalculateCommandCanExecute enables just the entry that matches the
        /// selected country.
        /// </summary>
        protected override void ActivateActionMenu()
        {
            base.AddMenuItem(CloseAndSaveActionMenu, "Schließen", Icons.Leave, false);

            AddMenuItem(CalculateCommand, "DE", Strings.TopFeiertageBerechnenDeutschland, Icons.Configuration, Foreground: IconColors.BlauMittel, BeginGroup: true);
            AddMenuItem(CalculateCommand, "AT", Strings.TopFeiertageBerechnenÖsterreich, Icons.Configuration, Foreground: IconColors.BlauMittel);
            AddMenuItem(CalculateCommand, "CH", Strings.TopFeiertageBerechnenSchweiz, Icons.Configuration, Foreground: IconColors.BlauMittel);

            AddMenuItem(AddCommand, Strings.MenuHolidayNew, Icons.Plus, true, IconColors.Azure);
            AddMenuItem(EditCommand, Strings.MenuHolidayEdit, Icons.Edit, false);
            AddMenuItem(DelCommand, Strings.MenuHolidayDelete, Icons.Close, false, IconColors.Schwarz);
        }

        /// <summary>
        /// A country must be chosen, because AddCommandExecuted casts SelectedLandID to int for the
        /// new entry's LandID.
        /// </summary>
        private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel?.SelectedLandID != null;
        }

        private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The new entity has ID 0, which both dialog handlers use to tell a new holiday from
            // an existing one; it is not added to db until OK is confirmed.
            ViewModel.SelectedFeiertag = new FeiertagViewModel 
            { 
                DbEntry = new Feiertage
                {
                    MandantID = IdentityManager.ClientId,
                    LandID = (int)ViewModel.SelectedLandID
                },
                Parent = ViewModel
            };

            ViewModel.SelectedFeiertag.UpdateBundesländer();
            EditDialogWindow.Show(seltania.controlsWPF.EditDialogWindow.EditModes.Add);
        }

        private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel != null && ViewModel.SelectedFeiertag != null;
        }
        
        private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ViewModel.SelectedFeiertag.UpdateBundesländer();
            EditDialogWindow.Show(seltania.controlsWPF.EditDialogWindow.EditModes.Edit);
        }

        private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Deleting needs a selected country and at least one selected holiday.
            e.CanExecute = ViewModel != null && ViewModel.SelectedLand != null && ViewModel.SelectedFeiertage != null && ViewModel.SelectedFeiertage.Any();
        }
        
        private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The wording switches on the count, for example one selected item gives the singular
            // text. No is the default, and only Yes deletes; No and Cancel both do nothing.
            if (Msg.Show("Feiertage", "Feiertag(e) löschen", $"Möchten Sie wirklich {(ViewModel.SelectedFeiertage.Count() == 1 ? "den gewählten Feiertag" : "die gewählten Feiertage")} löschen?",
                MsgButtons.YesNoCancel, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
            {
                // The selection is copied with ToList first, so the loop walks a fixed list while
                // entries are removed from Feiertage.
                foreach (var x in ViewModel.SelectedFeiertage.OfType<FeiertagViewModel>().ToList())
                {
                    // Soft delete: the row is only flagged, and LoadDataAsync filters flagged rows
                    // out; SavePage then writes the flag to the database.
                    x.DbEntry.TechDaten.Geloescht = true;
                    ViewModel.Feiertage.Remove(x);
                }
                SavePage(false);
            }
        }

        private void CalculateCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Compares the menu entry's parameter with the selected country's Code2. For example,
            // with Code2 "AT" only the "AT" entry is enabled; with no country selected, Code2 is
            // null and no entry with a parameter matches.
            e.CanExecute = ViewModel?.SelectedLand?.Code2 == e.Parameter?.ToString(); 
        }

        /// <summary>
        /// The calculation runs only on Yes and is awaited with the page's db and the country code
        /// from the menu parameter.
        /// </summary>
        private async void CalculateCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (Msg.Show("Kalender", "Feiertage berechnen", "Diese Funktion kalkuliert die Feiertage für das aktuelle und die nächsten drei Jahre.<br />Dabei werden die in 5/2024 gültigen Gesetze angewendet. Der Softwarehersteller übernimmt jedoch keine Garantie für die Vollständigkeit und Korrektheit.<br />Kontrollieren Sie also die Ergebnisse.<br/><br/>Fortfahren?")== MsgResult.Yes)
                await ViewModel.StartCalculateHolidays(db, e.Parameter.ToString());
        }


        #endregion

        #region Daten laden, speichern, drucken

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            ViewModel.SetBusy("Feiertage werden abgerufen...");

            // The list is emptied before the background load, so a reload does not append to stale
            // entries.
            ViewModel.Feiertage.Clear();
            return true;
        }

        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            RenewContext(worker);

			// View model values are copied into locals before the query, so the query works with
			// fixed values and not with live properties that can change during the background
			// load.
			int ActMandantID = IdentityManager.ClientId;
            bool ShowsOnlyFutureDays = ViewModel.ShowsOnlyFutureDays;
            int? LandID = ViewModel.SelectedLandID;
            // The cutoff is 1 January of the current year, so "future only" still shows holidays
            // that have already passed this year.
            DateTime NowDate = new DateTime(DateTime.Now.Date.Year, 1,1);
            
            // Bundesländer links are loaded with each holiday, and ToArray runs the query before
            // the loop; only undeleted rows of this client and country are read, ordered by day.
            foreach (var x in db.Feiertage.Include(x => x.Bundesländer).Where(x => x.MandantID == ActMandantID && x.TechDaten.Geloescht == false && x.LandID == LandID && (ShowsOnlyFutureDays == false || x.Tag >= NowDate)).OrderBy(x => x.Tag).ToArray())
			{
				// On cancellation the loop stops and any rows already passed on stay in the list.
				if (worker.CancellationPending)
					return null;

				PartialdataLoaded(new FeiertagViewModel { DbEntry = x });
			}

			return null;
        }

		protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
		{
            // Builds a fresh wrapper with Parent set from the passed entity and adds it only when
            // PercentageLoaded is 0.
            if (PercentageLoaded == 0)
                ViewModel.Feiertage.Add(new FeiertagViewModel { DbEntry = ((FeiertagViewModel)PartialLoadedData).DbEntry, Parent = ViewModel});
		}

		protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
		{
            // On a load error, Retry only clears the busy state and returns true, and Cancel
            // returns false; any other answer falls through to true with the busy state still set.
            if (Exception != null)
            {
                switch (Msg.Show(
                            Strings.TopError,
                            Strings.TopFehlerLaden,
                            Strings.TextFehlerLaden,
                            MsgButtons.RetryCancel,
                            MsgIcons.Error,
                            MsgResult.Retry,
                            Exception)
                       )                  
                {
                    case MsgResult.Retry:
                        ViewModel.ClearBusy();
                        break;
                    
                    case MsgResult.Cancel:
                        return false;
                }
            }
            else if (Canceled)
            {
                ViewModel.ClearBusy();          
            }
            else
            {
                ViewModel.ClearBusy();            
            }
            return true;
		}
		
		//Speichern
		protected override bool SaveData(bool Cancel, bool Closing=false)
		{
            // The loop repeats only when the user picks Retry after a failed save. Ignore reports
            // success without saving, and Cancel reports failure.
            while (true)
            {
                ViewModel.SetBusy(Strings.BusySaveData);
                
                try
                {
                    // With Cancel set nothing is written, but the method still clears the busy
                    // state and returns true.
                    if (Cancel == false)
                    {
                        db.SaveChanges();
                        // After a successful write, the cached holiday listing is cleared and
                        // AnwesenheitListPage is marked to reload.
                        Listings.ClearCache(CachedListToClear.Feiertage);

                        MustReload(typeof(AnwesenheitListPage));
                    }
                    ViewModel.ClearBusy();
                    return true;
                }
                catch (Exception e)
                {
                    ViewModel.ClearBusy();

                    switch (Msg.Show(
                                Strings.SaveErrorMessageDialogTilte,
                                Strings.SaveErrorMessageTitle,
                                Strings.SaveErrorMessageIgnoreCancelRetry,
                                MsgButtons.IgnoreCancelRetry,
                                MsgIcons.Error,
                                MsgResult.Retry,
                                e)
                           )
                    {
                        case MsgResult.Ignore:
                            return true;

                        case MsgResult.Cancel:
                            return false;

                        case MsgResult.Retry:
                        default:
                            break;
                    }
                }
            }
		}
        
        public override void Print(bool Preview, bool Design)
        {
        }

        #endregion

        private void EditDialogWindow_CloseButtonClicked(object sender, EditDialogWindow e)
        {
            // A new entry may already be tracked by db, so it and its links are detached before
            // it is removed from the list. An existing entry has its edits rolled back in the
            // context instead.
            if (ViewModel.SelectedFeiertag.DbEntry.ID == 0)
            {
                using (dbLock.EnterScope())
                {
                    foreach (var FBL in ViewModel.SelectedFeiertag.DbEntry.Bundesländer)
                        db.Entry(FBL).State = EntityState.Detached;
                    db.Entry(ViewModel.SelectedFeiertag.DbEntry).State = EntityState.Detached;
                }
                ViewModel.Feiertage.Remove(ViewModel.SelectedFeiertag);
                return;
            }

            using (dbLock.EnterScope())
                db.RejectChanges(ViewModel.SelectedFeiertag.DbEntry);
        }

        /// <summary>
        /// For a new holiday the day is checked for duplicates within the client across all
        /// countries before it is added to db. The selected states are then synced to link rows,
        /// the page is saved, and the dialog closes only if the save succeeds.
        /// </summary>
        private void EditDialogWindow_OkButtonClicked(object sender, EditDialogWindow e)
        {
            if (ViewModel.SelectedFeiertag.DbEntry.ID == 0)
            {
                using (dbLock.EnterScope())
                {
                    var tag = ViewModel.SelectedFeiertag.DbEntry.Tag;
                    var mandantID = IdentityManager.ClientId;
                    // The entity is added when no undeleted holiday exists on that day or the user
                    // answers Yes. Otherwise the method returns, leaving the dialog open and the
                    // entity unattached.
                    if (db.Feiertage.Where(x => x.Tag == tag && x.MandantID == mandantID && x.TechDaten.Geloescht == false).Any() == false
                        || Msg.Show("Neuer Feiertag", "Feiertag bereits vorhanden", $"Für den {tag.ToShortDateString()} wurde bereits ein Feiertag angelegt. Feiertage sollten nicht doppelt sein. Wollen Sie dennoch diesen Tag als neuen Feiertag hinzufügen?",
                                   MsgButtons.YesNoCancel, MsgIcons.Warning, MsgResult.No) == MsgResult.Yes)
                        db.Feiertage.Add(ViewModel.SelectedFeiertag.DbEntry);
                    else
                        return;
                }
            }

            foreach (var BL in ViewModel.SelectedFeiertag.Bundesländer)
            {
                // Only undeleted links count, and SingleOrDefault throws if two undeleted links
                // exist for the same state.
                var FBL = ViewModel.SelectedFeiertag.DbEntry.Bundesländer.SingleOrDefault(x => x.BundeslandID == BL.ID && !x.TechDaten.Geloescht);

                // A selected state without a link gets a new link carrying its remarks, and an
                // already linked state keeps its stored link unchanged; a deselected state's link
                // is soft-deleted.
                if (BL.IsSelected == true)
                {
                    if (FBL == null)
                        ViewModel.SelectedFeiertag.DbEntry.Bundesländer.Add(new FeiertageBundesländer { BundeslandID = BL.ID, Bemerkungen = BL.Bemerkungen});
                } 
                else
                {
                    if (FBL != null)
                        FBL.TechDaten.Geloescht = true;
                }
            }

            // If the save is cancelled the dialog stays open, and a new holiday joins the list
            // only in Add mode after a successful save.
            if (SavePage(false) == true)
            {
                if (EditDialogWindow.EditMode == seltania.controlsWPF.EditDialogWindow.EditModes.Add)
                    ViewModel.Feiertage.Add(ViewModel.SelectedFeiertag);
                
                EditDialogWindow.Close();               
            }
        }
	}
}
