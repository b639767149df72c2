/*
 * Code-behind that only loads its XAML through InitializeComponent; all other behaviour comes from
 * LeistungenBaseView.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Doku.Leistungserfassung
{
    /// <summary>
    /// Interaction logic for StdLeistungenPersonView.xaml
    /// </summary>
    public partial class StdLeistungenPersonView : LeistungenBaseView
    {
        public StdLeistungenPersonView()
        {
            InitializeComponent();
        }
    }
}
