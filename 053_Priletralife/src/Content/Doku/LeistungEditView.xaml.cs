/*
 * Code-behind for a WPF user control whose constructor only builds the XAML layout. It carries no
 * fields, handlers or other logic.
 */
using DevExpress.XtraRichEdit.Import.Doc;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Doku
{
    /// <summary>
    /// Interaktionslogik fÃ¼r LeistungEditView.xaml
    /// </summary>
    public partial class LeistungEditView : UserControl
    {
        #region Constructors

        public LeistungEditView()
        {
            InitializeComponent();
        }

        #endregion Constructors
    }
}
