/*
 * Code-behind for a plain WPF user control. Its constructor only builds the XAML layout, and it
 * adds no members or state.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Doku
{
    /// <summary>
    /// Interaktionslogik für AsaFlexLeistungEditView.xaml
    /// </summary>
    public partial class AsaFlexLeistungEditView : System.Windows.Controls.UserControl
    {
        #region Constructors

        public AsaFlexLeistungEditView()
        {
            InitializeComponent();
        }

        #endregion Constructors
    }
}
