using System.Reflection;
using DevExpress.Mvvm;
using Priletra.life.Content.Doku.Profiling.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Strengths and weaknesses analyses (SSA): a profile form's property dialog. The page and its dialog need WPF, so the
/// view models are made with their MVVM base's constructor (their own needs WPF's dispatcher) and the dialog is a
/// service that answers as the user would.
/// </summary>
public class ContentDokuProfilingTests
{
    /// <summary>Shows the dialog as the user works it: edits the view model, then presses the button with the result.</summary>
    private sealed class Dialog(Action<object> Edit, MessageResult Result) : IDialogService
    {
        public UICommand ShowDialog(IEnumerable<UICommand> dialogCommands, string title, string documentType, object viewModel, object parameter, object parentViewModel)
        {
            Edit(viewModel);
            return new UICommand { Id = Result };
        }
    }

    [Fact]
    public void Cancel_in_a_saved_forms_property_dialog_puts_back_the_name_it_had()
    {
        var page = FinanzenReisekostenTests.ViewModel<ProfileContentViewModel>();
        // the form as the profile reads it, with the change tracking its base constructor wires
        var form = FinanzenReisekostenTests.ViewModel<ProfileFormViewModel>();
        typeof(Raldero.Components.UI.ViewModelBase).GetField(nameof(form.ChangedProperties))!.SetValue(form, new HashSet<string>());
        typeof(Raldero.Components.UI.ViewModelBase).GetField(nameof(form.ChangeTrackedObjects))!.SetValue(form, new HashSet<System.ComponentModel.INotifyPropertyChanged>());
        form.PropertyChanged += form.OnPropertyChanged;
        form.ReadValues(new ProfilingVorlagenFormulare { ID = 4, ProfilvorlageID = 2, Bezeichnung = "Eingangsbogen", TechDaten = new TechDatenType() });
        ((ISupportServices)page).ServiceContainer.RegisterService("EditFormDialog", new Dialog(vm => ((ProfileFormViewModel)vm).Bezeichnung = "Abschlussbogen", MessageResult.Cancel));

        typeof(ProfileContentViewModel).GetMethod("StartFormEditDialog", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(page, [form, null]);

        Assert.Equal(("Eingangsbogen", false), (form.Bezeichnung, form.HasChanges));
    }
}
