/*
 * Abstract base for one row of a goal agreement. It holds the row's layout data (header, heights,
 * size group), its focus and optional-state visibilities, and the load/save protocol. LoadSync
 * wraps LoadIntern in the IsBusy flag and clears FirstLoad afterwards. Saves go through
 * DelayedSave, which calls SaveSync. SaveSync declines before the first load, while busy, on a
 * read-only page, and when nothing changed and no save is forced. Loads after the first one are
 * skipped while a save is waiting, so unsaved edits are not replaced.
 */
using Raldero.Components.Commands;
using Raldero.Infrastructure.Extensions;
using Raldero.Components.Threading;
using ProcessExecutionMode = Raldero.Infrastructure.Threading.ProcessExecutionMode;
using Raldero.Components.UI;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using Priletra.life.Managers.ExecutionManagers;
using Priletra.life.ViewModels.ManualAuftrag;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Priletra.life.Ziele;

public abstract class ZvRowBase : ViewModelBase
{
    // Minimum height of a row whose label runs over several lines.
    public const int MaxLabelWith = 22;

    /// <summary>
    /// Set from outside the class. Nothing in this class reads it.
    /// </summary>
    public ZvRowBase ParentRow;

    /// <summary>
    /// Set by SaveAsync and cleared only after SaveIntern succeeds. If saving throws, the force
    /// remains set for the next attempt.
    /// </summary>
    internal bool ForceSave;

    public DelayedSubProcess DelayedSave;
    protected ZvRowBase()
    {
        // The delayed process calls SaveSync, so every delayed save passes its guards.
        DelayedSave = new DelayedSubProcess(ProcessExecutionMode.SingleExecution, SaveSync, 1500, 30_000, false);
        ActionCommand = new RelayCommand<object>(ActionCommandExecuted, ActionCommandCanExecute);
    }

    protected ZvRowBase(string Header, Zielvereinbarung ParentZv, string SharedSizeGroup, int MinHeight, int MaxHeight)
        : this()
    {
        Zv = ParentZv;
        // Subscribes to the agreement's selection change so that focus follows whether the
        // agreement is selected.
        Zv.IsSelectedChanged += SelectedZvChanged;
        this.Header = Header;
        this.MinHeight = MinHeight;
        this.MaxHeight = MaxHeight;
        this.SharedSizeGroup = SharedSizeGroup;
    }
    public virtual bool ActionCommandCanExecute(object Arg) => true;

    public virtual void ActionCommandExecuted(object Arg)
    { }

    public ICommand ActionCommand { get; set; }

    protected abstract void LoadIntern();

    protected abstract void SaveIntern();

    public abstract string TokenFieldName { get; }

    public abstract DynamicPropertyToken CreateToken(Tokenizer Tokenizer);

    /// <summary>
    /// True whenever the minimum height differs from the default of 22.
    /// </summary>
    public bool HasMinHeight => MinHeight != 22;

    public virtual bool ReLoadOnNavigation => false;

    public Zielvereinbarung Zv { get; internal set; }
    private void SelectedZvChanged(object sender, EventArgs e)
        => HasFocus = Zv.IsSelected;

    internal ZieleKompetenzenPage Page
        => Zv.Page;

    public int MinHeight { get; set; }

    public int MaxHeight { get; set; }

    public string Header { get; set; }

    public string SharedSizeGroup { get; set; }

    public virtual bool IsComboBox => false;

    /// <summary>
    /// Stays true until the first successful LoadIntern. Until then saves are refused and
    /// LoadIntern implementations may fill defaults.
    /// </summary>
    protected bool FirstLoad = true;
    public virtual bool IsOptional
    {
        get => GetValue(() => IsOptional);
        set => SetValue(value, IsOptionalChanged);
    }
    protected virtual void IsOptionalChanged()
        => RaisePropertiesChanged(() => IsOptionalVisibility, () => IsNotOptionalVisibility);

    public Visibility IsOptionalVisibility
        => IsOptional.ToVisibility();
    public Visibility IsNotOptionalVisibility
        => IsOptional.ToVisibilityReverse();

    public virtual bool HasFocus
    {
        // The getter always reflects the agreement's selection. A value given to the setter only
        // triggers the visibility notifications.
        get => Zv?.IsSelected ?? false;
        set => SetValue(value, HasFocusChanged);
    }
    protected virtual void HasFocusChanged()
        => RaisePropertiesChanged(() => IsOptionalVisibility, () => IsNotOptionalVisibility,
            () => HasFocusVisibility, () => HasNotFocusVisibility);
    public Visibility HasFocusVisibility
    => HasFocus.ToVisibility();

    public Visibility HasNotFocusVisibility
    => HasFocus.ToVisibilityReverse();

    public Visibility Visibility
    {
        get => GetValue(() => Visibility);
        set => SetValue(value, IsVisibilityChanged);
    }
    protected virtual void IsVisibilityChanged()
    { }

    public virtual object InternValue { get; set; }
    public Task LoadAsync()
    {
        if (Zv == null)
            throw new NullReferenceException("Zielvereinbarung ist null");

        // Runs LoadSync on the thread pool. The null check runs before the task starts, so the
        // exception is thrown to the caller directly.
        return Task.Run(LoadSync);
    }

    public void LoadSync()
    {
        if (Zv == null)
            throw new NullReferenceException("Zielvereinbarung ist null");

        if (IsBusy)
            return;

        // Once loaded, a row with a pending save keeps its in-memory values.
        if (!FirstLoad && DelayedSave.IsWaiting)
            return;

        try
        {
            IsBusy = true;
            LoadIntern();
        }
        finally
        {
            IsBusy = false;
        }

        // Reached only when LoadIntern did not throw. After a failed first load the row still
        // counts as unloaded and refuses saves.
        FirstLoad = false;
    }

    public void SaveAsync(bool forceSave = false)
    {
        if (Zv == null)
            throw new NullReferenceException("Zielvereinbarung ist null");
        ForceSave = forceSave;
        // Resets the force flag even when a previous forced save is still pending.
        DelayedSave.Start(0);
    }

    public virtual void SaveSync()
    {
        if (Zv == null)
            throw new NullReferenceException("Zielvereinbarung ist null");

        // Saving before anything has been loaded would write values that never came from the
        // database.
        if (FirstLoad)
			return;

        if (IsBusy)
            return;

        if (Page.IsReadOnly)
            return;

        // Rows that do not override ValueHasChanged are saved only when forced.
        if (!ForceSave && !ValueHasChanged)
            return;

        try
        {
            IsBusy = true;
            SaveIntern();
            ForceSave = false;
        }
        catch (Exception)
        {
            throw;
        }
        finally
        {
            IsBusy = false;
        }
    }
    protected virtual bool ValueHasChanged => false;

    protected DynamicPropertyToken<TTokenType> createToken<TTokenType>(TTokenType token, string Description = null) where TTokenType : TokenBase
    {
        // The description defaults to the header. ToolReference is always the row's token field
        // name.
        return new(token, Description ?? Header) { ToolReference = TokenFieldName };
    }

    protected override bool ChangeTrackingEnabled => false;
}
