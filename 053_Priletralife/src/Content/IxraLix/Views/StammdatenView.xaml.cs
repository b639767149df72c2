/*
 * User control that creates its StammdatenViewModel, exposes it to callers and uses it as data
 * context, passing permission requests for the reference number check on to it.
 */
using Raldero.Infrastructure.Attributes;

using Priletra.life.Content.IxraLix.ViewModels;
using Priletra.life.Resources;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.IxraLix.Views;

/// <summary>
/// Interaction logic for StammdatenView.xaml
/// </summary>
public partial class StammdatenView : UserControl
{
    public StammdatenViewModel ViewModel { get; }

    public StammdatenView()
    {
        ViewModel = new StammdatenViewModel();
        DataContext = ViewModel;

        InitializeComponent();
    }

    private void OnRefNumCheckPermissionRequested(Action continueExecution)
    {
        // The continuation is passed unchanged; whether and when it runs is up to the view model.
        ViewModel.OnRefNumCheckPermissionRequested(continueExecution);
    }
}
