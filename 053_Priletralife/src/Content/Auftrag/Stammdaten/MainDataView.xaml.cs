/*
 * Creates its MainDataViewModel as the DataContext. It also sends the RefNumbers control's
 * permission checks through PermissionManager before that control goes on with its action.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.WindowsUI.Navigation;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.UI.Interfaces;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using Priletra.life.Managers.Permissions;
using System.Windows.Controls;

namespace Priletra.life.Content.Auftrag.Stammdaten;

public partial class MainDataView : UserControl
{
    private readonly MainDataViewModel ViewModel;

    public MainDataView()
    {
        ViewModel = new();
        DataContext = ViewModel;
        InitializeComponent();
        // Set after InitializeComponent, because RefNumbers exists only once the XAML has loaded.
        RefNumbers.CheckPermission = OnRefNumCheckPermissionRequested;
    }

    private void OnRefNumCheckPermissionRequested(Action continueExecution)
    {
        // Whether continueExecution runs is left to ProtectCommand, which also receives the view
        // model's Parent.
        PermissionManager.ProtectCommand("AC07C3C9-32A2-4DC4-A596-7893B01DD05C", ViewModel.Parent, continueExecution, false);
    }
}
