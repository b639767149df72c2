/*
 * Code-behind for the plan edit view that only loads its XAML and sets no DataContext of its own.
 */
using DevExpress.Xpf.WindowsUI;
using Raldero.Components;
using System.Windows;
using System.Windows.Controls;


namespace Priletra.life.Content.Ablaufpläne
{
    /// <summary>
    /// Interaction logic for AblaufplanEditView.xaml
    /// </summary>
    public partial class AblaufplanEditView : UserControl
    {
        public AblaufplanEditView()
        {
            InitializeComponent();
		}
    }
}
