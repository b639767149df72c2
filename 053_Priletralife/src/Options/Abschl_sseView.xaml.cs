/*
 * Hosts the Abschlüsse options view. Its constructor sets a new AbschlüsseViewModel as DataContext
 * before the XAML loads, and each sort-order change from the drag-drop grid saves through that
 * view model with a null message.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Options
{
    /// <summary>
    /// Interaktionslogik für AbschlüsseView.xaml
    /// </summary>
    public partial class AbschlüsseView : UserControl
    {
        public AbschlüsseView()
        {
            this.DataContext = new AbschlüsseViewModel();
            this.InitializeComponent();
        }

        private void GridDragDropSorting_SortOrderChanged(object sender, EventArgs e)
        {
            ((AbschlüsseViewModel)this.DataContext).SaveData(null);
        }
    }
}
