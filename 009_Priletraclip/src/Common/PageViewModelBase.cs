using DevExpress.Mvvm;
using DevExpress.Xpf.Docking;
using Priletra.clip.Controller;
using Priletra.clip.Interfaces;

namespace Priletra.clip.Common;

/// <summary>
/// Base class for document or tool page view models in main dock application host.
/// </summary>
/// <seealso cref="Priletra.clip.Common.ViewModelBase" />
/// <seealso cref="Priletra.clip.Interfaces.IPage" />
/// <seealso cref="DevExpress.Xpf.Docking.IMVVMDockingProperties" />
public abstract class PageViewModelBase : ViewModelBase, IPage, IMVVMDockingProperties
{
    /// <summary>
    /// Gets or sets a value indicating whether this page currently has focus.
    /// </summary>
    public bool IsFocused
    {
        get => GetValue<bool>(nameof(IsFocused));
        set
        {
            // The hook runs only when the value really changed, not on every assignment.
            if (SetValue(value, nameof(IsFocused)))
                this.OnIsFocusedChanged();
        }
    }

    public abstract string Header { get; protected set; }

    /// <summary>
    /// Gets or sets a value indicating whether this page is currently shown.
    /// </summary>
    public bool IsSelected
    {
        get => GetValue<bool>(nameof(IsSelected));
        set => SetValue(value, nameof(IsSelected));
    }

    /// <summary>
    /// Gets a request signal to hide/close this view model.
    /// </summary>
    public bool CloseRequested
    {
        get => GetValue<bool>(nameof(CloseRequested));
        set => SetValue(value, nameof(CloseRequested));
    }

    /// <summary>
    /// Gets or sets a value indicating whether this page has unsaved pending changes.
    /// </summary>
    public bool HasChanges
    {
        get => GetValue<bool>(nameof(HasChanges));
        set => SetValue(value, nameof(HasChanges));
    }

    /// <summary>
    /// Gets the target dock host name associated with this page.
    /// </summary>
    public string TargetName
    {
        // Every page is docked into the same host; assignments are ignored.
        get => "documentHost";
        set { }
    }

    // Method is called when IsFocused property is changed.
    public virtual void OnIsFocusedChanged()
    {
    }

    // Command that asks the navigation controller to close this page.
    private RelayCommand<bool> _CloseRequestedCommand;

    /// <summary>
    /// The command is created once on first access and then reused.
    /// </summary>
    public virtual RelayCommand<bool> CloseRequestedCommand =>
        _CloseRequestedCommand ??= new RelayCommand<bool>(CloseRequestedCommandExecute);

    /// <summary>
    /// The force flag is not used; closing is always left to the navigation controller.
    /// </summary>
    private void CloseRequestedCommandExecute(bool forceClose)
    {
        NavigationController.Instance.ClosePage(this);
    }

    /// <summary>
    /// Evaluates whether the tab or document can safely be closed by the user.
    /// </summary>
    public virtual bool CanClose()
    {
        return true;
    }

    /// <summary>
    /// Cleans up active resources and file paths when the page is closed.
    /// </summary>
    public virtual void Close()
    {
    }
}
