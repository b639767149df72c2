/*
 * Drives the import-setup page: routed command handlers let the user add, edit and delete import
 * targets and the Zuordnung entries of a target's properties. Two tab controls, TargetTab and
 * ZuordnungTab, hold the edit in progress in their EditMode and EditContent.DataContext. Add
 * commands put a new object into a tab, and only the OK command commits it: a target is appended
 * to ViewModel.Targets, and a Zuordnung is added to the property remembered in EditProperty. Edit
 * commands bind the live object, so OK just closes the tab. The BasePage overrides show a busy
 * indicator while loading, renew the data context on the worker, and report load or save errors
 * through Msg dialogs.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Microsoft.EntityFrameworkCore;
using Microsoft.OData.Edm;
using seltania.controlsWPF;
using Priletra.emaw.Core;
using Priletra.Navigator;
using Priletra.life.data.EntityClasses;
using Raldero.Components.UI;
using Priletra.life.Resources;
using Strings = Priletra.life.Resources.Strings;
using Raldero.Components.Dialogs;
using Raldero.Security;
using Raldero.Types.Enums;
using Priletra.life.data;
using System.Net.Mime;
using System.Runtime.CompilerServices;
using System.Reflection.Emit;
using DevExpress.Mvvm.Native;
using Microsoft.EntityFrameworkCore.Update;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für ImportPage.xaml
    /// </summary>
    public partial class ImportPage : BasePage
    {
        /// <summary>
        /// Looked up after InitializeComponent, because the resource named "ViewModel" exists only
        /// once the XAML has been loaded; bindings and these handlers share this one instance.
        /// </summary>
        private readonly ImportViewModel ViewModel;
        /// <summary>
        /// Property chosen by the last AddZuordnung command; OkCommandExecuted adds the new
        /// Zuordnung to it, so it must be set before OK is run in Zuordnung Add mode.
        /// </summary>
        private ImportTargetProperty EditProperty;
        public ImportPage() : base()
        {
			InitializeComponent();

            // Accsess the viewmodel
            ViewModel = (ImportViewModel)FindResource("ViewModel");
        }

        #region BasePage overrides
        /// <summary>
        /// Both overloads return rzNone whatever page name or rights flag is passed.
        /// </summary>
        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return PageRightZuständigkeitart.rzNone;
        }

        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.rzNone;
        }
        #endregion


        #region Commands for target editing
        public static RoutedCommand AddTargetCommand = new RoutedCommand();
        private void AddTargetCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ImportTarget target = new ImportTarget(ViewModel);
            // A command parameter deriving from ImportZuordnungImportTyp creates a target directly
            // from the first generic argument of the parameter's runtime type.
            if (e.Parameter != null && e.Parameter.GetType().IsSubclassOf(typeof(ImportZuordnungImportTyp)))
            {
                var realTyp = e.Parameter.GetType().GetGenericArguments()[0];
                target.Bezeichnung = realTyp.Name;
                // Example: for a type X deriving directly from CommonEntityBase, Typ becomes X and
                // SubTyp stays unset; for a type Y deriving from X, Typ becomes X and SubTyp
                // becomes Y.
                if (realTyp.BaseType == typeof(CommonEntityBase))
                {
                    target.Typ = realTyp;
                }
                else
                {
                    target.Typ = realTyp.BaseType;
                    target.SubTyp = realTyp;
                }
                // This path skips the tab and the OK step: the target is added at once and linked
                // back to the parameter through its Target property.
                ViewModel.Targets.Add(target);
                ((ImportZuordnungImportTyp)e.Parameter).Target = target;
            }
            else
            {
                // Without a suitable parameter, a blank target is shown in the tab in Add mode; it
                // reaches ViewModel.Targets only when OK is executed.
                TargetTab.EditContent.DataContext = new ImportTarget(ViewModel);
                TargetTab.EditMode = EditModeEventArgs.Modes.Add;
            }
        }

        private void AddTargetCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        public static RoutedCommand EditTargetCommand = new RoutedCommand();
        private void EditTargetCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The selected target itself is bound, not a copy, so changes apply at once; OK in
            // Edit mode only closes the tab, and Cancel is disabled in Edit mode.
            TargetTab.EditContent.DataContext = ViewModel.SelectedTarget;
            TargetTab.EditMode = EditModeEventArgs.Modes.Edit;
        }

        private void EditTargetCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        public static RoutedCommand DelTargetCommand = new RoutedCommand();
        private void DelTargetCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Removes whatever target is currently selected, without asking for confirmation.
            ViewModel.Targets.Remove(ViewModel.SelectedTarget);
        }

        private void DelTargetCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        #endregion

        #region Commands for Zuordnung edit
        public static RoutedCommand AddZuordnungCommand = new RoutedCommand();
        private void AddZuordnungCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The property comes from the DataContext of the element that raised the command, so
            // the command must be invoked from an element bound to an ImportTargetProperty.
            ImportTargetProperty targetProperty = (ImportTargetProperty)((FrameworkElement)e.OriginalSource).DataContext;
            EditProperty = targetProperty;
            // CreateZuordnung receives the property's type; the new object stays outside the
            // property until OK adds it through EditProperty.
            ZuordnungTab.EditContent.DataContext = ImportZuordnung.CreateZuordnung(targetProperty.PropertyInfo.PropertyType, targetProperty);
            ZuordnungTab.EditMode = EditModeEventArgs.Modes.Add;
        }

        private void AddZuordnungCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        public static RoutedCommand EditZuordnungCommand = new RoutedCommand();
        private void EditZuordnungCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The clicked element is bound to an ImportZuordnungTyp, and its Parent, the Zuordnung
            // itself, is edited in place.
            ZuordnungTab.EditContent.DataContext = ((ImportZuordnungTyp)((FrameworkElement)e.OriginalSource).DataContext).Parent;
            ZuordnungTab.EditMode = EditModeEventArgs.Modes.Edit;
        }

        private void EditZuordnungCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        public static RoutedCommand DelZuordnungCommand = new RoutedCommand();
        private void DelZuordnungCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ImportZuordnungTyp zuTyp = (ImportZuordnungTyp)((FrameworkElement)e.OriginalSource).DataContext;
            // The Zuordnung is removed through the property it belongs to, reached via
            // Parent.TargetProperty.
            zuTyp.Parent.TargetProperty.RemoveZuordnung(zuTyp.Parent);
        }

        private void DelZuordnungCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        public static RoutedCommand OkCommand = new RoutedCommand();
        private void OkCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The target tab is checked first, so if both tabs were in an edit mode, one OK closes
            // only the target edit.
            if(TargetTab.EditMode != EditModeEventArgs.Modes.Default)
            {
                if(TargetTab.EditContent.DataContext is ImportTarget target)
                {
                    if(TargetTab.EditMode == EditModeEventArgs.Modes.Add)
                    {
                        // Only Add mode appends; in Edit mode the bound target was already changed
                        // in place.
                        ViewModel.Targets.Add((ImportTarget)TargetTab.EditContent.DataContext);
                    }
                }
                // Returning to Default ends the edit, and OkCommandCanExecute then enables OK
                // unconditionally.
                TargetTab.EditContent.DataContext = null;
                TargetTab.EditMode = EditModeEventArgs.Modes.Default;
            }
            else if (ZuordnungTab.EditMode != EditModeEventArgs.Modes.Default)
            {
                if (ZuordnungTab.EditMode == EditModeEventArgs.Modes.Add)
                {
                    // EditProperty was set by AddZuordnungCommandExecuted when this Add session
                    // started.
                    EditProperty.AddZuordnung((ImportZuordnung)ZuordnungTab.EditContent.DataContext);
                }
                ZuordnungTab.EditContent.DataContext = null;
                ZuordnungTab.EditMode = EditModeEventArgs.Modes.Default;
            }
        }

        private void OkCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // OK is enabled when no target edit is open, when the tab content is not an
            // ImportTarget, when a SubTyp is chosen, or when a Typ with no subtypes is chosen.
            // Example: Typ set, HasSubTypes true and SubTyp null gives false, so a subtype must be
            // picked first. The Zuordnung tab's state is not considered.
            e.CanExecute = TargetTab.EditMode == EditModeEventArgs.Modes.Default ||
                !(TargetTab.EditContent.DataContext is ImportTarget target1) ||
                target1.SubTyp != null ||
                target1.Typ != null && !target1.HasSubTypes;
        }

        public static RoutedCommand CancelCommand = new RoutedCommand();
        private void CancelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Dropping the object from the tab discards it, since an Add session has not yet put
            // anything into Targets or EditProperty.
            if (TargetTab.EditMode != EditModeEventArgs.Modes.Default)
            {
                TargetTab.EditContent.DataContext = null;
                TargetTab.EditMode = EditModeEventArgs.Modes.Default;
            }
            else if (ZuordnungTab.EditMode != EditModeEventArgs.Modes.Default)
            {
                ZuordnungTab.EditContent.DataContext = null;
                ZuordnungTab.EditMode = EditModeEventArgs.Modes.Default;
            }
        }

        private void CancelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Cancel is offered only for Add sessions, where the object is still uncommitted; in
            // Edit mode the bound object has already been changed.
            e.CanExecute = TargetTab.EditMode == EditModeEventArgs.Modes.Add ||
                ZuordnungTab.EditMode == EditModeEventArgs.Modes.Add;
        }

        #endregion



        #region Pagemenuübergreifende Methoden
        /// <summary>
        /// Hauptmenueaktion erstellen 
        /// </summary>
        protected override void ActivateActionMenu()
        {
            // Add action menus to the global ActionMenu Panel
            AddMenuItem(CloseAndSaveActionMenu, Strings.Close, Icons.Save);
        }

        //Hier alle Laden-Todos ausführen
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            // Wenn die Daten geladen werden sollen
            BusyIndicator.BusyContent = "Daten werden vom Server abgerufen...";
            // The indicator stays on until LoadDataAsyncComplete clears it.
            BusyIndicator.IsBusy = true;

            return true;
        }

        //Hier alle Laden-Todos ausführen
        protected override object LoadDataAsync(System.ComponentModel.BackgroundWorker worker, object Argument, ref bool Close)
        {
            // RenewContext runs on the background worker; null is returned as the loaded data, so
            // LoadDataAsyncComplete receives nothing to apply.
            RenewContext(worker);

            return null;
        }

        //Hier alle Todos ausführen, die beim indirekten Laden (im extra Thread) teilfertiger Daten notwendig sind
        protected override void LoadDataAsyncPartial(System.ComponentModel.BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            // Every case is empty, so a partial progress report causes no action at any
            // percentage.
            switch (PercentageLoaded)
            {
                case 0:                
                    break;
                case 1:
                    break;
                case 2:
                    break;
                case 3:
                    break;
            }
        }

        //Hier alle Todos ausführen, die beim Erled. der indirekten Datenladens im extra Thread notwendig sind
        protected override bool LoadDataAsyncComplete(System.ComponentModel.BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            // On a load error, Retry hides the indicator and returns true, and Cancel returns
            // false; any other dialog result, like every error-free outcome, also returns true.
            if (Exception != null)
            {
                switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Retry, Exception))
                {
                    case MsgResult.Retry:
                        BusyIndicator.IsBusy = false;
                        //Ab ins Load-Cycle
                        return true;
                    case MsgResult.Cancel:
                        return false;
                }
            }
            else if (!Canceled)
            {
                // wenn abgebrochen wurde, oder im inaktiven page, wird der busyIndicator schon durch die OnPageVisibiltyChanged deaktiviert 
                BusyIndicator.IsBusy = false;
            }

            return true;
        }

        //Hier alle Speicher-Todos ausführen
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // Each pass shows the busy indicator, and with nothing inside the try block it clears
            // the indicator and returns true at once. If an exception occurs, Ignore returns true
            // and Retry returns false. Any other result, such as Abort, leaves the switch, and the
            // loop runs another pass.
            while (true)
            {
                //Anzeige
                BusyIndicator.BusyContent = Strings.BusySaveData;
                BusyIndicator.IsBusy = true;
                try
                {
                    BusyIndicator.IsBusy = false;


                    return true;
                }
                catch (Exception Ex)
                {
                    BusyIndicator.IsBusy = false;
                    switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Retry, Ex))
                    {
                        case MsgResult.Ignore:
                            return true;
                        case MsgResult.Retry:
                            return false;
                    }
                }
            }
        }

        //Hier alle Print-Todos ausführen
        public override void Print(bool Preview, bool Design)
        {
        }
        #endregion
    }
}
