/*
 * Shows a caller-supplied list of rows in a DevExpress grid whose columns are also supplied by the
 * caller, and hands back the chosen rows. The constructor and NavigatedTo both go through
 * BindGrid, which swaps in the given columns and refills the view model's List in place. The
 * selection lives in the view model. The double-click command stores the id of SelectedItem as a
 * one-element long array in ModalReturnValue, while GetReturnValue builds its array from
 * SelectedItems. Loading and saving only show and clear a busy message.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using Raldero.Components.Dialogs;
using Raldero.Components.Editors;
using Raldero.Components.UI;
using Ql.ListMaker.Lib;
using Priletra.life.Infrastructure;
using Priletra.life.Infrastructure.Model;
using Priletra.life.Resources;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using Enums = Raldero.Types.Enums;

namespace Priletra.life {
    /// <summary>
    /// Interaction logic for ChooseListGridPage.xaml
    /// </summary>
    public partial class ChooseListGridPage : BasePage {
        /// <summary>
        /// Routed command for a row double-click, handled by DblClickCommandCanExecute and
        /// DblClickCommandExecuted below.
        /// </summary>
        public static RoutedCommand DblClickCommand = new RoutedCommand();

        private readonly ChooseListGridPageViewModel ViewModel;

        public ChooseListGridPage(IEnumerable ValueList, IEnumerable<GridColumn> fieldlayout) {
            InitializeComponent();

            // The view model comes from the page resources under the key ViewModel, so it exists
            // only after InitializeComponent, and it must be assigned before BindGrid writes into
            // its List.
            ViewModel = (ChooseListGridPageViewModel)FindResource("ViewModel");

            BindGrid(ValueList, fieldlayout);



        }

        /// <summary>
        /// Returns Keine for any page name and flag; neither argument is read.
        /// </summary>
        static public Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) {
            return Raldero.Types.Enums.PageRightZuständigkeitart.Keine;
        }

        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) {
            return Raldero.Types.Enums.PageRightZuständigkeitart.Keine;
        }

        public override void NavigatedTo(object[] Params) {
            // Params[0] must be the row list and Params[1] the column layout; a shorter array or
            // other types throw on the index or the casts.
            BindGrid((IEnumerable)Params[0], (IEnumerable<GridColumn>)Params[1]);
        }

        private void BindGrid(IEnumerable ValueList, IEnumerable<GridColumn> FieldLayout) {

            // Clearing first makes a new layout replace the previous columns instead of appending
            // to them.
            Grid.Columns.Clear();

            foreach (var col in FieldLayout) {

                Grid.Columns.Add(col);
            }


            // List is refilled in place rather than replaced, because its setter raises no change
            // notification.
            ViewModel.List.Clear();

            foreach (var item in ValueList) {

                ViewModel.List.Add(item);
            }
        }


        protected override void ActivateActionMenu() {

            AddMenuItem(new RoutedEventHandler(this.CloseAndSaveActionMenu), "Schließen", Icons.list_alt, false, IconColors.Blue, IconColors.Blue);

        }



        protected override bool LoadDataAsyncBegin(object Argument) {
            do {

                // The busy message is cleared on both the success path and the error path before
                // returning or showing a dialog.
                ViewModel.SetBusy("Daten werden abgerufen...");
                try {


                    this.Cancel = false;
                    ViewModel.ClearBusy();

                    return true;
                }
                catch (Exception Ex) {
                    ViewModel.ClearBusy();

                    // Retry runs the loop again, Ignore reports success and Abort reports failure;
                    // any other result also leads to another pass of the loop.
                    switch (Raldero.Components.Dialogs.Msg.Show(Priletra.life.Resources.Strings.TopError, Priletra.life.Resources.Strings.TopFehlerLaden, Priletra.life.Resources.Strings.TextFehlerLaden, MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Abort, Ex)) {
                        case MsgResult.Retry: continue;
                        case MsgResult.Ignore: { return true; }
                        case MsgResult.Abort: { return false; }
                    }
                }
            } while (true);
        }



        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close) {

            return null;
        }



        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled) {
            return true;
        }


        protected override bool SaveData(bool Cancel, bool Closing = false) {

            do {

                ViewModel.SetBusy("Speichere Daten...");

                try {

                    ViewModel.ClearBusy();

                    return true;
                }

                catch (Exception Ex) {

                    ViewModel.ClearBusy();

                    switch (Raldero.Components.Dialogs.Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte, Priletra.life.Resources.Strings.SaveErrorMessageTitle, Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Abort, Ex)) {
                        case MsgResult.Retry:
                            continue;
                        case MsgResult.Ignore: {
                                return true;
                            }
                        case MsgResult.Abort: {
                                return false;
                            }
                    }
                }
            } while (true);
        }

        public override void Print(bool Preview, bool Design) {
        }

        private void DblClickCommandExecuted(object sender, ExecutedRoutedEventArgs e) {

            // Only SelectedItem is used here, so a double-click yields a single id even when
            // several rows are selected.
            ModalReturnValue = new long[] { MainModule.GetIdFromAnonymousTypeLong(ViewModel.SelectedItem) };
        }

        private void DblClickCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) {

            // ViewModel is still null while InitializeComponent runs, so the null-conditional
            // keeps early queries from throwing.
            e.CanExecute = ViewModel?.SelectedItem != null;
        }

        public override object GetReturnValue() {

            if (ViewModel.SelectedItem != null) {
                // The type of SelectedItem decides the shape for all of SelectedItems. The generic
                // definition check matches only KeyValuePair<,> itself, and then the rows are
                // returned unchanged as objects; otherwise each row is reduced to a long id.
                if (ViewModel.SelectedItem.GetType().IsGenericType && ViewModel.SelectedItem.GetType().GetGenericTypeDefinition().IsAssignableFrom(typeof(KeyValuePair<,>))) {
                    var returnList = new List<object>();
                    foreach (var selektierteZeile in ViewModel.SelectedItems.ToArray()) {
                        returnList.Add(selektierteZeile);
                    }
                    return returnList.ToArray();
                }
                else {
                    var returnList = new List<long>();
                    foreach (var selektierteZeile in ViewModel.SelectedItems.ToArray()) {
                        returnList.Add(MainModule.GetIdFromAnonymousTypeLong(selektierteZeile));
                    }
                    return returnList.ToArray();
                }
            }
                // With no selection the result is null rather than an empty array.
                return null;
        }
    }
}
