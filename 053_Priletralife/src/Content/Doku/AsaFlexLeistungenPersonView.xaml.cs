/*
 * Code-behind for a view that derives from LeistungenBaseView, so it inherits that base's
 * GridControl_ColumnRestored handler. Its constructor only builds the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Doku
{
    /// <summary>
    /// Interaktionslogik fÃ¼r AsaFlexLeistungenPersonView.xaml
    /// </summary>
    public partial class AsaFlexLeistungenPersonView : LeistungenBaseView
    {
        #region Constructors

        public AsaFlexLeistungenPersonView()
        {
            InitializeComponent();
        }

        #endregion Constructors
    }
}
