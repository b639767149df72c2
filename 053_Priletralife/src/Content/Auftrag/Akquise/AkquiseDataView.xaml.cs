/*
 * Code-behind for a WPF user control whose constructor only loads the layout defined in its XAML;
 * it holds no logic or state of its own.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using Priletra.life.Content.MasterData.AnsprechpartnerAdressen;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Auftrag.Akquise
{
    /// <summary>
    /// Interaction logic for AkquiseDataView.xaml
    /// </summary>
    public partial class AkquiseDataView : UserControl
    {
        public AkquiseDataView()
        {
            this.InitializeComponent();
        }
    }
}
