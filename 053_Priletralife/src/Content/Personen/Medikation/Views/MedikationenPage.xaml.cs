/*
 * Medication page plugged into EntryBasePage. It supplies a new MedikationenPageViewModel and
 * loads its XAML when the base class calls InitializeComponentAction.
 */
using Raldero.Components.UI;
using Raldero.Infrastructure.Attributes;
using Priletra.life.Content.Doku;
using Priletra.life.Content.Personen.Medikation.ViewModels;

namespace Priletra.life.Content.Personen.Medikation.Views;

public partial class MedikationenPage : EntryBasePage
{
    protected override EntryBasePageViewModelBase CreateViewModel()
    {
        // Each call creates a fresh view model.
        return new MedikationenPageViewModel();
    }

    protected override void InitializeComponentAction()
    {
        this.InitializeComponent();
    }
}
