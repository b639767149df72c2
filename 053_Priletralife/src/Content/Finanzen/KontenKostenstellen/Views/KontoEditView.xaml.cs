/*
 * Code-behind that only loads the control's XAML markup; it sets no data context or handlers
 * itself.
 */
using Priletra.life.Content.Finanzen.KontenKostenstellen.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Finanzen.KontenKostenstellen.Views
{
    /// <summary>
    /// Interaction logic for KontoEditView.xaml
    /// </summary>
    public partial class KontoEditView : UserControl
    {
        public KontoEditView()
        {
            InitializeComponent();
        }
    }
}
