/*
 * Code-behind that gives the view a new BeziehungenViewModel as its DataContext and then loads the
 * XAML.
 */
using DevExpress.Xpf.Printing;

using System.Windows;
using System.Windows.Controls;
using Raldero.Components;
using Raldero.Components.Dialogs;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.WindowsUI;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Docking;

using Raldero.Infrastructure.Messages;
using System.Diagnostics.CodeAnalysis;
using Ql.Connect.Core.ViewModels;
using Ql.Connect.Core;
using Priletra.life.Content.Models;
using Priletra.life.Content.ViewModels;
using Priletra.life.Content.Orga.UI.ViewModels;
using DevExpress.XtraReports.Parameters;

namespace Priletra.life.Content.Views
{
    /// <summary>
    /// Interaction logic for BeziehungenView.xaml
    /// </summary>
    public partial class BeziehungenView : UserControl
	{
		public BeziehungenView()
		{
            // No field keeps this view model; code that needs it must read it back from
            // DataContext, which a parent or the XAML could still replace.
            DataContext = new BeziehungenViewModel();
            InitializeComponent();
        }
    }
}
