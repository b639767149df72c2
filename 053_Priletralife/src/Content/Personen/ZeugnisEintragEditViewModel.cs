/*
 * Backs the dialog for editing one certificate entry, keeping the entry and its certificate view
 * model, and offers a command that leaves the dialog for the subject configuration page.
 */
using Raldero.Components.Commands;
using Raldero.Components.UI;
using Priletra.ai;
using Priletra.life.Content.Personen.Lebensziele.Teilziele;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Identity;
using Priletra.life.Options;
using Priletra.life.Reporting;
using Priletra.life.Setup;
using System.Windows;

namespace Priletra.life.Content.Personen;
internal class ZeugnisEintragEditViewModel : ViewModelBase
{
    public ZeugnisEintragViewModel Data { get; }
    public ZeugnisViewModel Parent { get; }

    public ZeugnisEintragEditViewModel(ZeugnisEintragViewModel data, ZeugnisViewModel parent)
    {
        this.Data = data;
        this.Parent = parent;

        LinkCommand = new RelayCommand(LinkCommandExecuted, LinkCommandCanExecute);
    }

    /// <summary>
    /// Static, so every instance shares it and each constructor replaces it; it always runs the
    /// handler of the most recently built dialog model.
    /// </summary>
    public static RelayCommand LinkCommand;
    /// <summary>
    /// Closes the current dialog with a Cancel result first, then opens the predefined-data page
    /// under the title for configuring certificate subjects.
    /// </summary>
    void LinkCommandExecuted(object param)
    {
        var acceptCmd = this.GetService<DevExpress.Mvvm.ICurrentDialogService>();
        acceptCmd.Close(DevExpress.Mvvm.MessageResult.Cancel);

        MainModule.NavigateTo(typeof(PredefinedDataPage), [], "Zeugnisfächer konfigurieren");
    }

    bool LinkCommandCanExecute(object param)
    {
        return true;
    }

    protected override bool ChangeTrackingEnabled => false;
}
