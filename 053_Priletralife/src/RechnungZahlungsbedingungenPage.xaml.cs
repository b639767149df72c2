/*
 * Manages the list of payment-term records. On load, non-deleted records are fetched in growing
 * blocks on a background worker and reported one at a time into an ObservableCollection that backs
 * the "SiteData" view. Add and Edit place a record into the selected tab's edit content. OK saves
 * the record and Cancel drops or rolls back the edit, with the tab's EditMode deciding between
 * insert and update. Delete marks a record as deleted, saves, and then takes it out of the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using System.ComponentModel;
using System.Collections.ObjectModel;
using Raldero.Components.Dialogs;
using System.Windows.Threading;
using Raldero.Components.GridControl;
using Raldero.Types.Enums;
using seltania.controlsWPF;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for RechnungZahlungsbedingungenPage.xaml
    /// </summary>
    public partial class RechnungZahlungsbedingungenPage : BasePage
    {
        /// <summary>
        /// These commands are static fields, so every page instance shares the same command
        /// objects; each has an Executed and a CanExecute handler below.
        /// </summary>
        public static RoutedCommand OkCommand = new RoutedCommand();
        public static RoutedCommand CancelCommand = new RoutedCommand();
        public static RoutedCommand AddCommand = new RoutedCommand();
        public static RoutedCommand EditCommand = new RoutedCommand();
        public static RoutedCommand DelCommand = new RoutedCommand();

        /// <summary>
        /// SiteData is filled from DataCollection, so every Add or Remove on the collection shows
        /// up in the bound view.
        /// </summary>
        private readonly CollectionViewSource SiteData;
        private readonly ObservableCollection<RechnungenZahlungsbedingungen> DataCollection;

        public RechnungZahlungsbedingungenPage()
            : base()
        {
            InitializeComponent();

            // This lookup must follow InitializeComponent, which loads the XAML resources;
            // FindResource throws if the key is missing.
            SiteData = (CollectionViewSource)FindResource("SiteData");
            DataCollection = new ObservableCollection<RechnungenZahlungsbedingungen>();
            SiteData.Source = DataCollection;
        }

        /// <summary>
        /// The static variant ignores both arguments and returns the same value as the override.
        /// </summary>
        public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return PageRightZuständigkeitart.Verwaltung;
        }

        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.Verwaltung;
        }

        #region Commandhandling

        private void OkCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // On insert the new record joins both the context and the list before saving, because
            // AddCommandExecuted only bound it to the editor.
            RechnungenZahlungsbedingungen Daten = (RechnungenZahlungsbedingungen)MainTab.SelectedItem.EditContent.DataContext;
            if (MainTab.SelectedItem.EditMode == EditModeEventArgs.Modes.Insert)
            {
                db.RechnungenZahlungsbedingungen.Add(Daten);
                DataCollection.Add(Daten);
            }
            // The editor is cleared only when SaveData returns true, which includes the Ignore
            // choice; otherwise the edit stays open.
            if (SaveData(false,false))
            {
                MainTab.SelectedItem.EditMode = EditModeEventArgs.Modes.None;
                MainTab.SelectedItem.EditContent.DataContext = null;
            }
        }
        private void OkCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // OK is enabled only while the selected tab has edit content bound to a record.
            e.CanExecute = MainTab.SelectedItem != null && MainTab.SelectedItem.EditContent != null && MainTab.SelectedItem.EditContent.DataContext != null;
        }
        private void CancelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            RechnungenZahlungsbedingungen Daten = (RechnungenZahlungsbedingungen)MainTab.SelectedItem.EditContent.DataContext;
            // Only updates need a rollback, since a record being inserted was never added to the
            // context and clearing the DataContext discards it.
            if (MainTab.SelectedItem.EditMode == EditModeEventArgs.Modes.Update)
            {
                db.RejectChanges(Daten);
            }
            MainTab.SelectedItem.EditMode = EditModeEventArgs.Modes.None;
            MainTab.SelectedItem.EditContent.DataContext = null;
        }
        private void CancelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = MainTab.SelectedItem != null && MainTab.SelectedItem.EditContent != null && MainTab.SelectedItem.EditContent.DataContext != null;
        }

        private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            RechnungenZahlungsbedingungen Daten = new RechnungenZahlungsbedingungen();
            // New records start with fixed Zahlungsweise and ZahlungszielArt defaults and are not
            // added to the context or the list until OK.
            Daten.Zahlungsweise = 2;
            Daten.ZahlungszielArt = 0;
            MainTab.SelectedItem.EditMode = EditModeEventArgs.Modes.Insert;
            MainTab.SelectedItem.EditContent.DataContext = Daten;
        }
        private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            MainTab.SelectedItem.EditMode = EditModeEventArgs.Modes.Update;
            // The grid's own entity is bound to the editor, so edits change the live object until
            // OK saves them or Cancel rejects them.
            MainTab.SelectedItem.EditContent.DataContext = DataListGrid.SelectedItem;
        }
        private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = DataListGrid != null && DataListGrid.SelectedItem != null;
        }

        private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = DataListGrid != null && DataListGrid.SelectedItem != null;
        }
        private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            RechnungenZahlungsbedingungen Daten = (RechnungenZahlungsbedingungen)DataListGrid.SelectedItem;
            // No is the default button, and any result other than Yes leaves the record untouched.
            if (Msg.Show("Zahlungsbedingung löschen", "Zahlungsbedingung löschen", "Wollen Sie diese Zahlungsbedingung wirklich löschen?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) != MsgResult.Yes)
                return;
            // Soft delete: the row stays, marked deleted, and the load query skips it.
            Daten.TechDaten.Geloescht = true;
            Daten.TechDaten.GeloeschtDatum = DateTime.Now;
            Daten.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
            // The record leaves the list only after the save returns true.
            if (SaveData(false, false))
                DataCollection.Remove(Daten);
        }

        #endregion

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            BusyIndicator.BusyContent = "Zahlungsbedingungen werden geladen...";
            BusyIndicator.IsBusy = true;

            // The list is cleared before the worker starts so that a reload does not duplicate
            // rows.
            DataCollection.Clear();

            return true;
        }

        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            this.RenewContext(worker);
            // The block size doubles before each query while under 1000, giving 100, 200, 400, 800
            // and then 1600 for every later block.
            int BlockSize = 50;
            int CountBlock = 0;
            int Skip = 0;
            do
            {
                if (BlockSize < 1000)
                    BlockSize *= 2;

                IEnumerable<RechnungenZahlungsbedingungen> items;

                // The context is locked for the query, and cancellation is checked inside the lock
                // so no query starts after a cancel request.
                lock (this.db)
                {
                    if (worker.CancellationPending)
                        return null;

                    items = db.RechnungenZahlungsbedingungen
                        .OfType<RechnungenZahlungsbedingungen>()
                        .Where(z => z.TechDaten.Geloescht == false)
                        .OrderBy(z => z.ID)
                        .Skip(Skip)
                        .Take(BlockSize)
                        .ToArraySafe();
                }

                foreach (var item in items)
                {
                    if (worker.CancellationPending)
                        return null;
                    // Each record is reported separately with percentage 0 instead of being
                    // returned at the end.
                    worker.ReportProgress(0, item);
                }
                CountBlock = items.Count();
                Skip += CountBlock;
            } while (CountBlock == BlockSize);
            // The result is null because every record has already been delivered through progress
            // reports.
            return null;
        }

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            // Each reported record is appended to the collection behind SiteData.
            DataCollection.Add((RechnungenZahlungsbedingungen)PartialLoadedData);
        }

        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            // Retry returns false, while Cancel hides the indicator and returns true. A cancelled
            // load without an exception leaves the indicator showing.
            if (Exception != null)
            {
                switch (Msg.Show(
                    Priletra.life.Resources.Strings.TopError, Priletra.life.Resources.Strings.TopFehlerLaden,
                    Priletra.life.Resources.Strings.TextFehlerLaden, MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Cancel, Exception))
                {
                    case MsgResult.Cancel:
                        BusyIndicator.IsBusy = false;
                        break;
                    case MsgResult.Retry:
                        return false;
                }
            }
            else
            {
                if (!Canceled)
                    BusyIndicator.IsBusy = false;
            }
            return true;
        }
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // The loop repeats only on Retry. Ignore returns true even though nothing was saved,
            // and Cancel=true skips db.SaveData but still returns true.
            do
            {
                BusyIndicator.BusyContent = Priletra.life.Resources.Strings.BusySaveData;
                BusyIndicator.IsBusy = true;
                try
                {
                    if (!Cancel)
                        db.SaveData();
                    BusyIndicator.IsBusy = false;
                    return true;
                }
                catch (Exception ex)
                {
                    BusyIndicator.IsBusy = false;
                    switch (Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte, Priletra.life.Resources.Strings.SaveErrorMessageTitle, Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Cancel, ex))
                    {
                        case MsgResult.Ignore:
                            return true;
                        case MsgResult.Cancel:
                            return false;
                        case MsgResult.Retry:
                            break;
                    }
                }
            }
            while (true);
        }

        #region Methoden

        /// <summary>
        /// Printing is not supported here; the override does nothing for any argument values.
        /// </summary>
        public override void Print(bool Preview, bool Design)
        {

        }

        #endregion







    }
}
