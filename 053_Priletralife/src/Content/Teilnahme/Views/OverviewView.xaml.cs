/*
 * Sets up its view model before InitializeComponent so that bindings resolve against it, and
 * handles a special-key combination with F12 to toggle deleted Tn entries in the view model.
 */
using DevExpress.Utils.Extensions;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using Priletra.life.Content.Teilnahme.ViewModels;
using Priletra.life.Managers;
using Priletra.life.Resources;
using Priletra.life.Utilities;
using System.Windows;
using System.Windows.Input;

namespace Priletra.life.Content.Teilnahme.Views;

/// <summary>
/// Interaktionslogik für OverviewView.xaml
/// </summary>
public partial class OverviewView
{
    public OverviewView()
    {
        DataContext = new OverviewViewModel();
        InitializeComponent();
    }
    private void UserControl_KeyDown(object sender, KeyEventArgs e)
    {
        if (KeyboardManager.UserHoldsSpecialKeys(e.Key, Key.F12))
        {
            // The cast assumes DataContext is still the view model set in the constructor; any
            // other object throws InvalidCastException.
            var viewModel = (OverviewViewModel)DataContext;
            viewModel.ToggleDeletedTn();
        }
    }
}
