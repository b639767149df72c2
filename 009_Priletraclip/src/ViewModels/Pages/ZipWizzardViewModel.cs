using Priletra.clip.Common;

namespace Priletra.clip.ViewModels.Pages;

/// <summary>
/// Options of the ZipWizard (save as zip): an optional password; Result tells whether the wizard was finished.
/// Written from DocumentProcessorBase.Save and ZipWizard.
/// </summary>
public class ZipWizzardViewModel : ViewModelBase
{
    public string Password { get => GetValue<string>(); set => SetValue(value); }
    public bool? Result { get => GetValue<bool?>(); set => SetValue(value); }
}
