/*
 * Code-behind that only loads its XAML through InitializeComponent; all other behaviour comes from
 * LeistungenBaseView.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Doku.Leistungserfassung
{
    /// <summary>
    /// Interaction logic for LbrLeistungenPersonView.xaml
    /// </summary>
    public partial class LbrLeistungenPersonView : LeistungenBaseView
    {
        public LbrLeistungenPersonView()
        {
            InitializeComponent();
        }
    }
}
