/*
 * Code-behind for the process selection page. Each instance creates its own SelectProcessViewModel
 * and sets it as DataContext before loading the XAML.
 */
using System.Net.Http;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using Priletra.life.Content.Finanzen.Faktura.Belegimport.ViewModels;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;

namespace Priletra.life.Content.Finanzen.Faktura.Belegimport.Views;

public partial class SelectProcessView : System.Windows.Controls.UserControl
{
    public SelectProcessView()
    {
        DataContext = new SelectProcessViewModel();
        InitializeComponent();
    }
}
