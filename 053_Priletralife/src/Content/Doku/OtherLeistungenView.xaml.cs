/*
 * Code-behind that creates its own OtherLeistungenViewModel with a null argument and sets it as
 * DataContext before the XAML is built, so bindings resolve against that instance as soon as they
 * are created.
 */
using Priletra.life.Content.Doku.Leistungserfassung;
using DevExpress.Xpf.Grid;
using Raldero.Components.GridControl;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Doku
{
    /// <summary>
    /// Interaktionslogik fÃ¼r OtherLeistungenView.xaml
    /// </summary>
    public partial class OtherLeistungenView : UserControl
    {
        OtherLeistungenViewModel ViewModel;

        #region Constructors

        public OtherLeistungenView()
        {
            ViewModel = new OtherLeistungenViewModel(null);
            // DataContext is set before InitializeComponent, so the XAML bindings find the view
            // model at creation instead of rebinding after a later change.
            DataContext = ViewModel;
            InitializeComponent();
        }

        #endregion Constructors
    }
}
