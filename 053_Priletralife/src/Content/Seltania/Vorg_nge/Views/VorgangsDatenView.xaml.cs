/*
 * Code-behind for a WPF user control that adds no logic of its own: the constructor only builds
 * the control from its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;
using Raldero.Components.Commands;
using Raldero.Infrastructure.Messages;


namespace Priletra.life.Content.Seltania.Vorgänge.Views
{
    /// <summary>
    /// Interaction logic for VorgangsDatenView.xaml
    /// </summary>
    public partial class VorgangsDatenView : UserControl
    {
        #region Constructors
        public VorgangsDatenView() => InitializeComponent();
        #endregion
    }
}
