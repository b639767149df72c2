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
        // The getter and the setter both use the backing field, so the
        // two always agree.
        get => _title;
        set => SetValue(ref _title, value, nameof(Title));
    }
    private string _title = "Priletra.shell";

    public MainWindowManager Manager { get; }
}
