/*
 * Code-behind for the Abschluss edit view that only loads its XAML and assigns no DataContext in
 * code.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Options
{
    /// <summary>
    /// Interaktionslogik für AbschlussEditView.xaml
    /// </summary>
    public partial class AbschlussEditView : UserControl
    {
        public AbschlussEditView()
        {
            this.InitializeComponent();
        }
    }
}
