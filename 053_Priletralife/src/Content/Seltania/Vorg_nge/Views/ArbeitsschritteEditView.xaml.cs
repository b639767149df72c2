/*
 * Code-behind for a WPF user control whose only logic is loading its XAML-defined content in the
 * constructor; its bindings and behaviour come from the markup and its DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;
using Raldero.Components.Commands;
using Raldero.Infrastructure.Messages;
using Priletra.life.Qualliservices.QLViews;


namespace Priletra.life.Content.Seltania.Vorgänge.Views
{
    /// <summary>
    /// Interaction logic for ArbeitsschrittEditView.xaml
    /// </summary>
    public partial class ArbeitsschrittEditView : UserControl
    {
        #region Constructors
        public ArbeitsschrittEditView() => InitializeComponent();
        #endregion
    }
}
