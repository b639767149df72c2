using Raldero.Update.Client.AppWindow.ViewModels;
using Raldero.Update.Client.Windows;

namespace Raldero.Update.Client.Desktop.Windows.ViewModels
{
    /// <summary>
    /// View model of a DialogWindow; the window sets itself here before binding.
    /// </summary>
    public abstract class DialogViewModelBase : ViewModelBase
    {
        public DialogWindow? DialogWindow { get; set; }
    }
}
