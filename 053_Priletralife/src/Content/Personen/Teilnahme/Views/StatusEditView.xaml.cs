/*
 * Code-behind for the status edit control that only loads its XAML. No DataContext is assigned
 * here, so bindings depend on what the control receives.
 */
using Priletra.life.Content.Personen.Teilnahme.ViewModels;

using System.Windows;
using System.Windows.Controls;

using DevExpress.Mvvm;
using DevExpress.Mvvm.Xpf;
using DevExpress.Xpf.Core;

using Raldero.Components.UI;


namespace Priletra.life.Content.Personen.Teilnahme.Views
{
    /// <summary>
    /// Interaction logic for StatusEditView.xaml
    /// </summary>
    public partial class StatusEditView : UserControl
    {


        public StatusEditView() : base()
        { 
            InitializeComponent();
        }

    }



}
