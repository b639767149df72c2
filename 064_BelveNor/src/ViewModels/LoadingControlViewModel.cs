/*
 * View model for a loading overlay whose text change reaches the screen at once, even while the UI
 * thread is busy with other work.
 */
using System.Runtime.ConstrainedExecution;
using System.Windows.Threading;
using DevExpress.Mvvm;
using BelveNor.Controls;
using BelveNor.Mvvm;
using BelveNor.Services;

namespace BelveNor.ViewModels;

public class LoadingControlViewModel : OverlayViewModelBase<LoadingModulesControl>
{
    private string _LoadingText = "Initialisiere...";
    public string LoadingText
    {
        get => _LoadingText; set
        {
            _LoadingText = value;
            ForceWpfUpdate();
        }
    }

    private void ForceWpfUpdate()
    {
        DispatcherFrame frame = new();
        frame.Dispatcher.BeginInvoke(new Action(() =>
        {
            RaisePropertyChanged(nameof(LoadingText));
            frame.Dispatcher.BeginInvoke(new Action(() =>
            {
                frame.Continue = false;
            }), DispatcherPriority.Input);
        }));
        // Runs a nested message loop until the Input-priority callback ends it; Input ranks below
        // Render, so the new text is drawn before the setter returns.
        Dispatcher.PushFrame(frame);
    }

    public LoadingControlViewModel(OverlayStyle Style) : base(Style)
    {
    }
}
