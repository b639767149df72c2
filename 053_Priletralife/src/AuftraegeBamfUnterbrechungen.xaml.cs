/*
 * Hosts the list of entries for one order: the constructor creates its own view model as
 * DataContext, the three routed commands forward add, edit and delete to that view model's
 * commands, and a positive AuftragID pushes the ID into the view model and loads its data. When
 * the mouse leaves the control, the selection is cleared unless an entry is being edited.
 */
using Raldero.Components.BaseClasses;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows.Input;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Printing;
using Priletra.emaw.Core;

namespace Priletra.life
{
    public partial class AuftraegeBamfUnterbrechungen : UserControl
    {
        public AuftraegeBamfUnterbrechungen()
        {
            InitializeComponent();
            // The DataContext must be set here before anything reads ViewModel, because that
            // property casts DataContext on every access and would throw for any other type.
            this.DataContext = new AuftragBamfUnterbrechungenViewModel();

            this.MouseLeave += this.UnterbrechungMouseLeave;
        }

        private AuftragBamfUnterbrechungenViewModel ViewModel => (AuftragBamfUnterbrechungenViewModel)this.DataContext;
       
        #region Commands

        /// <summary>
        /// Each command name string holds three pipe-separated parts.
        /// </summary>
        public static RoutedCommand AddUnterbrechungCommand = new RoutedCommand("Unterbrechungen_ADD|Ereignis hinzufügen|Ermöglicht es dem Auftrag ein Ereignis hinzuzufügen.", typeof(AuftraegeBamfUnterbrechungen));
        public static RoutedCommand EditUnterbrechungCommand = new RoutedCommand("Unterbrechungen_EDIT|Ereignis bearbeiten|Ermöglicht es ein Ereignis zu bearbeiten.", typeof(AuftraegeBamfUnterbrechungen));
        public static RoutedCommand DeleteUnterbrechungCommand = new RoutedCommand("Unterbrechungen_DEL|Ereignis löschen|Ermöglicht es ein Ereignis zu löschen.", typeof(AuftraegeBamfUnterbrechungen));
       
        #region AUFTRÄGE RIBBON COMMANDS

        #region Ereignis hinzufügen
        private void AddUnterbrechungCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void AddUnterbrechungCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.ViewModel.AddCommand.Execute(null);
        }
        #endregion

        #region Ereignis bearbeiten 
        private void EditUnterbrechungCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabling depends on the view model's check of the command parameter.
            e.CanExecute = ViewModel.EditCommandCanExecute(e.Parameter);
        }

        private void EditUnterbrechungCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The parameter checked in CanExecute is not passed on: the view model's command
            // always runs with null, so it acts on its own state.
            this.ViewModel.EditCommand.Execute(null);
        }
        #endregion

        #region Ereignis löschen 
        private void DeleteUnterbrechungCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel.DeleteCommandCanExecute(e.Parameter);
        }

        private void DeleteUnterbrechungCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.ViewModel.DeleteCommand.Execute(null);
        }
        #endregion

        #endregion

        #endregion

        public int AuftragID
        {
            get { return (int)GetValue(AuftragIDProperty); }
            set { SetValue(AuftragIDProperty, value); }
        }

        /// <summary>
        /// Defaults to 0. WPF calls AuftragIDChanged only when the value actually changes, so
        /// setting the same ID again does not reload.
        /// </summary>
        public static readonly DependencyProperty AuftragIDProperty = DependencyProperty.Register("AuftragID", typeof(int), typeof(AuftraegeBamfUnterbrechungen), new PropertyMetadata(0, AuftragIDChanged));

        private void UnterbrechungMouseLeave(object sender, MouseEventArgs e)
        {
            // Keeps the selection while editing, so moving the mouse out mid-edit does not drop
            // the item being edited.
            if (this.ViewModel.IsInEditMode == false)
            {
                this.ViewModel.SelectedItem = null;
            }
        }

        private static void AuftragIDChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var c = (AuftraegeBamfUnterbrechungen)d;

            var i = (int)e.NewValue;

            // A value of zero or below, including a reset to the default 0, is ignored. The view
            // model keeps its previous ID and data, so setting 42 and then 0 leaves order 42
            // loaded.
            if (i > 0)
            {
                c.ViewModel.AuftragID = i;
                // The null cast picks the LoadData overload that takes this message type.
                c.ViewModel.LoadData((Raldero.Infrastructure.Messages.LoadEventMessage)null);
            }
        }
    }
}
