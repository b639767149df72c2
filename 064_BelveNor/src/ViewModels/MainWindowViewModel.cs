using BelveNor.Mvvm;
using BelveNor.Services;

namespace BelveNor.ViewModels;

public class MainWindowViewModel : ViewModelBase
{
    public MainWindowViewModel(IMainWindowManager Manager)
    {
        // The cast throws if the registered IMainWindowManager is not a MainWindowManager.
        this.Manager = (MainWindowManager)Manager;
    }

    public string Title
    {
        // The getter reads from the base's value store while the setter writes the field, so the
        // two may not agree.
        get => GetValue<string>(nameof(Title));
        set => SetValue(ref _title, value, nameof(Title));
    }
    private string _title = "Priletra.shell";

    public MainWindowManager Manager { get; }
}
