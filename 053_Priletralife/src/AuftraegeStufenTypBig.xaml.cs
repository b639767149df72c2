/*
 * Hosts the list of sections of an order, taking its list view model from the control's resources
 * under the key "ViewModel". The add, edit and delete routed commands each show a dialog or
 * message on an AuftraegeStufenEntryViewModel. On confirmation they commit it into the entity,
 * hand it to the list view model and write a log line. On cancelling an edit, the entry is
 * reloaded from its entity. Two dependency properties pass the bound order and the statistics
 * switch on to the list view model, and IsInEditMode is set to true while each command runs.
 */
using Raldero.Components;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Priletra.life.Content.Auftrag.Stammdaten;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für AuftraegeStufenTypBig.xaml
    /// </summary>
    public partial class AuftraegeStufenTypBig : UserControl
    {
        private readonly AuftraegeStufenViewModel ViewModel;

        public AuftraegeStufenTypBig()
        {
            InitializeComponent();

            // The cast fails if the XAML resource under that key is not an
            // AuftraegeStufenViewModel.
            this.ViewModel = (AuftraegeStufenViewModel)FindResource("ViewModel");
        }

        #region Commands

        public static RoutedCommand AddCommand = new RoutedCommand("Stufen_ADD|Stufe/Abschnitt hinzufügen|Ermöglicht das Hinzufügen einer Stufe/eines Abschnitts.", typeof(AuftraegeStufenTypBig));
        public static RoutedCommand EditCommand = new RoutedCommand("Stufen_EDIT|Stufe/Abschnitt bearbeiten|Ermöglicht das Bearbeiten einer Stufe/eines Abschnitts.", typeof(AuftraegeStufenTypBig));
        public static RoutedCommand DeleteCommand = new RoutedCommand("Stufen_DEL|Stufe/Abschnitt löschen|Ermöglicht das Löschen einer Stufe/eines Abschnitts.", typeof(AuftraegeStufenTypBig));

        private void AddCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void AddCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.IsInEditMode = true;

            // A fresh, empty entity is wrapped with this control's list view model as its parent,
            // so the parent-dependent bindings in the dialog can resolve.
            var vm = new AuftraegeStufenEntryViewModel(new AuftraegeStufen(), this.ViewModel);

            // The shared dialog settings are set again before each dialog. The add dialog is 200
            // high, and the edit dialog below sets 250.
            Dialog.Settings.Height = 200;
            Dialog.Settings.ResizeMode = ResizeMode.NoResize;
            Dialog.Settings.Padding = new Thickness(0);

            var DialogResult = Raldero.Components.Dialogs.Dialog.ShowDialog( new DevExpress.Mvvm.UICommand[] {
                    new DevExpress.Mvvm.UICommand { Id = Raldero.Components.Dialogs.DialogResult.Ok, Caption = "Bestätigen", IsDefault = true },
                    new DevExpress.Mvvm.UICommand { Id = Raldero.Components.Dialogs.DialogResult.Cancel, Caption = "Abbrechen", IsCancel = true }
                },
                    "Abschnitt hinzufügen",
                    new AbschnittEditView(),
                    DataContext: vm
                    );

            if (DialogResult == Raldero.Components.Dialogs.DialogResult.Ok)
            {
                // The dialog edits only the view-model copy, so the values reach the new entity
                // here, before it is added to the list. On cancel, nothing is added.
                vm.ApplyViewModelValues();
                ViewModel.AddStufe(vm);
                Log.Info("Auftragsstufen: Abschnitt '" + vm.Bezeichnung + "' wurde hinzugefügt.");
            }
            // Clears any override the user turned on with the BAMF action inside the dialog, so
            // the lock applies again next time.
            vm.IsReadOnlyOverride = false;
            this.IsInEditMode = false;
        }

        private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.IsInEditMode = true;

            // The command parameter must be the entry being edited. A parameter of another type
            // makes this cast throw.
            var vm = (AuftraegeStufenEntryViewModel) e.Parameter;

            Dialog.Settings.Height = 250;
            Dialog.Settings.ResizeMode = ResizeMode.NoResize;
            Dialog.Settings.Padding = new Thickness(0);

            var DialogResult = Raldero.Components.Dialogs.Dialog.ShowDialog(new DevExpress.Mvvm.UICommand[] {
                    new DevExpress.Mvvm.UICommand { Id = Raldero.Components.Dialogs.DialogResult.Ok, Caption = "Bestätigen", IsDefault = true },
                    new DevExpress.Mvvm.UICommand { Id = Raldero.Components.Dialogs.DialogResult.Cancel, Caption = "Abbrechen", IsCancel = true }
                 },
    "Abschnitt bearbeiten",
    new AbschnittEditView(),
    DataContext: vm
    );

            if (DialogResult == Raldero.Components.Dialogs.DialogResult.Ok)
            {
                vm.ApplyViewModelValues();
                // After the commit the period may have changed, so the binding is refreshed and
                // the list view model's Reorder runs.
                vm.Changed("Zeitraum");
                ViewModel.Reorder();
                Log.Info("Auftragsstufen: Abschnitt '" + vm.Bezeichnung + "' wurde bearbeitet. - OK");
            }
            else
            {
                // Cancel throws away the dialog's edits by reloading the copy from the unchanged
                // entity. The Teamteaching counts were written to the entity directly and are not
                // restored.
                vm.ApplyDbEntryValues();
                Log.Info("Auftragsstufen: Abschnitt '" + vm.Bezeichnung + "' wurde bearbeitet. - CANCEL");
            }
            vm.IsReadOnlyOverride = false;
            this.IsInEditMode = false;
        }

        private void DeleteCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Delete is available only when an entry is passed as the parameter.
            e.CanExecute = e.Parameter != null;
        }

        private void DeleteCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.IsInEditMode = true;

            var vm = (AuftraegeStufenEntryViewModel)e.Parameter;
            
            // A section that still has a positive occupancy count is refused. Edit mode is cleared
            // before the early return.
            if (vm.Eingebucht != null && vm.Eingebucht > 0)
            { 
                Raldero.Components.Dialogs.Msg.Show("Abschnitt löschen", "Löschen nicht möglich", "Der aktuell ausgewählte Abschnitt kann nicht gelöscht werden, da sich noch Tn in diesem Abschnitt befinden.<br /><br />Entfernen Sie die Tn aus diesem Abschnitt und wiederholen Sie den Vorgang.", MsgButtons.Ok, MsgIcons.Error);
                this.IsInEditMode = false;
                return;
            }

            if (Raldero.Components.Dialogs.Msg.Show("Abschnitt löschen", "Abschnitt löschen", "Der aktuell ausgewählte Abschnitt wird unwiderruflich gelöscht.<br /><br />Wollen Sie fortfahren?", MsgButtons.YesNo, MsgIcons.Delete) == MsgResult.Yes)
            {
                // An empty name is replaced with a fixed placeholder before the record is marked
                // deleted.
                if (string.IsNullOrEmpty(vm.DbEntry.Bezeichnung))
                    vm.DbEntry.Bezeichnung = "Durch User gelöscht";

                // The entity is kept and flagged as deleted in TechDaten, with the current user's
                // acronym and the time. Only then is it taken out of the list view model.
                var td = vm.DbEntry.TechDaten;
                td.Geloescht = true;
                td.GeloeschtUser = MainModule.ActUser.Acronym;
                td.GeloeschtDatum = DateTime.Now;
                Log.Info("Auftragsstufen: Abschnitt '" + vm.Bezeichnung + "' wurde gelöscht.");
                ViewModel.RemoveStufe(vm);
            }
            this.IsInEditMode = false;
        }
        #endregion

        #region Dependency Properties

        public AuftragViewModel Auftrag
        {
            get { return (AuftragViewModel)GetValue(AuftragProperty); }
            set { SetValue(AuftragProperty, value); }
        }

        public static readonly DependencyProperty AuftragProperty =
            DependencyProperty.Register("Auftrag", typeof(AuftragViewModel), typeof(AuftraegeStufenTypBig),
                new PropertyMetadata(null, AuftragChanged));

        /// <summary>
        /// A null order is ignored, so clearing the property leaves the list view model on its last
        /// order.
        /// </summary>
        private static void AuftragChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                var auftrag = (AuftragViewModel)e.NewValue;

                var proper = ((AuftraegeStufenTypBig)d);
                proper.ViewModel.ApplyAuftrag(auftrag);
            }
        }

        public bool ShowAbschnittStatistik
        {
            get { return (bool)GetValue(ShowAbschnittStatistikProperty); }
            set { SetValue(ShowAbschnittStatistikProperty, value); }
        }

        public static readonly DependencyProperty ShowAbschnittStatistikProperty =
            DependencyProperty.Register("ShowAbschnittStatistik", typeof(bool), typeof(AuftraegeStufenTypBig),
                new PropertyMetadata(true, ShowAbschnittStatistikChanged));

        private static void ShowAbschnittStatistikChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                var value = (bool)e.NewValue;

                var proper = ((AuftraegeStufenTypBig)d);
                proper.ViewModel.ShowAbschnittStatistik = value;
            }
        }

        #endregion

        /// <summary>
        /// Set to true at the start of each command and back to false on every exit path of the
        /// handlers.
        /// </summary>
        public bool IsInEditMode { get; set; }
    }
}
