/*
 * Code-behind for a WPF user control. Its constructor only builds the layout declared in XAML; it
 * holds no logic or state.
 */
using DevExpress.Xpf.Editors;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Doku
{
    /// <summary>
    /// Interaktionslogik für AsaFlexLeistungDeltaEditView.xaml
    /// </summary>
    public partial class AsaFlexLeistungDeltaEditView : UserControl
    {
        #region Constructors

        public AsaFlexLeistungDeltaEditView()
        {
            InitializeComponent();
        }

        #endregion Constructors
    }
}
