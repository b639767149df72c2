/*
 * Code-behind for the order overview of Leistungen. It inherits the column-restore handler from
 * LeistungenBaseView, and its constructor only builds the XAML layout.
 */
using DevExpress.Xpf.Grid;
using DevExpress.XtraPrinting;
using DevExpress.XtraRichEdit;
using Raldero.Components.GridControl;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Doku
{
    /// <summary>
    /// Interaktionslogik fÃ¼r LeistungenView.xaml
    /// </summary>
    public partial class LeistungenOrderOverviewView : LeistungenBaseView
    {
        #region Constructors

        public LeistungenOrderOverviewView()
        {
            InitializeComponent();
        }

        #endregion Constructors
    }
}
