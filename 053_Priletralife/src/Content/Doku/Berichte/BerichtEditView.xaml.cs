/*
 * Code-behind for an editing user control whose Open command is handled here and passed on to the
 * BerichtEntryViewModel held in the DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Doku.Berichte
{
    /// <summary>
    /// Interaktionslogik für BerichtEditView.xaml
    /// </summary>
    public partial class BeurteilungEditView : UserControl
    {
        public BeurteilungEditView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// DataContext must be a BerichtEntryViewModel; otherwise the cast throws, or a null
        /// DataContext throws when OpenFile is called.
        /// </summary>
        private void Open_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ((BerichtEntryViewModel)DataContext).OpenFile();
        }

        private void Open_OnCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {

            // Open is always enabled.
            e.CanExecute = true;
        }
    }
}
