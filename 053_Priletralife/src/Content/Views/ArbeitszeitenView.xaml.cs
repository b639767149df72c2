/*
 * Code-behind that creates an ArbeitszeitenViewModel and makes it the DataContext before loading
 * the XAML.
 */
using Ql.Connect.Core;
using Raldero.Infrastructure.Messages;
using System.Windows;
using System.Windows.Controls;
using Priletra.life.Content.Orga.UI.ViewModels;
using Priletra.life.Content.ViewModels;
using Priletra.life.Communication;
using DevExpress.Xpf.WindowsUI;
using DevExpress.Xpf.Core;
using Raldero.Components.Dialogs;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using Raldero.Components;

namespace Priletra.life.Content.Views
{
    /// <summary>
    /// Interaction logic for ArbeitszeitenView.xaml
    /// </summary>
    public partial class ArbeitszeitenView : UserControl
	{
        /// <summary>
        /// Public and settable, but DataContext is assigned only in the constructor, so assigning a
        /// new instance here does not change what the bindings see.
        /// </summary>
        public ArbeitszeitenViewModel ViewModel { get; set; }
        public ArbeitszeitenView()
		{
            ViewModel = new ArbeitszeitenViewModel();
            DataContext = ViewModel;
            InitializeComponent();
        }
    }
}
