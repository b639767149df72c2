using Raldero.Components.UI;
using Raldero.Components.Threading;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using DevExpress.Mvvm;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Threading;
namespace Priletra.life;

public class ChangesViewModel : Raldero.Components.UI.ViewModelBase, ISupportServices, ISupportsTagsList
{
    public ChangesOverviewPage Page;

    #region Fields
    private ChangedObjectViewModel _SelectedEntry;
    /// <summary>
    /// Gets or sets the list of entries.
    /// </summary>
    /// <value>
    /// The entries.
    /// </value>
    public ObservableCollection<ChangedObjectViewModel> Entries
    {
        get { return GetValue<ObservableCollection<ChangedObjectViewModel>>(); }
        set { SetValue(value); }
    }

    /// <summary>
    /// Gets or sets the selected entry.
    /// </summary>
    /// <value>
    /// The selected entry.
    /// </value>
    public ChangedObjectViewModel SelectedEntry
    {
        get => _SelectedEntry;
        set { _SelectedEntry = value; Changed(); }
    }

    /// <summary>
    /// Gets or sets the available tags.
    /// </summary>
    /// <value>
    /// The available tags.
    /// </value>
    [ChangeTrackerExclude]
    public CategoryDisplayViewModel[] AvailableTags
    {
        get { return GetValue<CategoryDisplayViewModel[]>(); }
        set { SetValue(value); }
    }

    private bool _IsAuftragModus;
    /// <summary>
    /// Gets or sets a value indicating whether this instance is in auftrag modus.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this instance is auftrag modus; otherwise, <c>false</c>.
    /// </value>
    public bool IsAuftragModus
    {
        get => _IsAuftragModus;
        set
        {
            _IsAuftragModus = value;
            Changed();
            // The checkbox visibility is derived from this flag, so its change is raised too.
            Changed(nameof(IsAuftragModusVisibility));
        }
    }

    public Visibility IsAuftragModusVisibility
    {
        get { return IsAuftragModus ? Visibility.Visible : Visibility.Collapsed; }
    }
    #endregion

    #region ZeitraumFilter
    public IEnumerable<ChangeTimeSpan> Zeiten
    {
        get;
        set;
    }

    private ChangeTimeSpan[] GetZeiten()
    {
        var zeiträume = new ChangeTimeSpan[]
        {
            new ChangeTimeSpan("Heute", new ZeitraumType() { Von = DateTime.Now.Date, Bis = DateTime.Now.Date }),
            new ChangeTimeSpan("Gestern", new ZeitraumType() { Von = DateTime.Now.Date.AddDays(-1), Bis = DateTime.Now.Date.AddDays(-1) }),
            new ChangeTimeSpan("Diese Woche", new ZeitraumType() { Von = DateTime.Now.Date.GetMondayDate(), Bis = DateTime.Now.Date }),
            new ChangeTimeSpan("Letzte Woche", new ZeitraumType() { Von = DateTime.Now.Date.GetMondayDate().AddDays(-7), Bis = DateTime.Now.Date.GetMondayDate().AddDays(-1) }),
            new ChangeTimeSpan("Individuell", new ZeitraumType() { Von = DateTime.Now.Date, Bis = DateTime.Now.Date}, Zeitchanged),
            new ChangeTimeSpan("Alle Einträge", new ZeitraumType() { Von = null, Bis = null })
        };

        return zeiträume;
    }

    private ChangeTimeSpan _Zeit;
    /// <summary>
    /// Gets or sets the time of the change entries.
    /// </summary>
    /// <value>
    /// The zeit.
    /// </value>
    public ChangeTimeSpan Zeit
    {
        get => _Zeit;
        set
        {
            var oldValue = _Zeit;
            if (value != null)
            {
                _Zeit = value;
                Changed();
                // Compares the time span view model instances, so choosing the already selected
                // span does not reload.
                if (value.Zeitraum != oldValue?.Zeitraum)
                {
                    // An editable span reloads only once both ends are set, avoiding loads on
                    // half-entered dates.
                    if (!Zeit.IsChangeable || (Zeit.Zeitraum.Von.HasValue && Zeit.Zeitraum.Bis.HasValue))
                    {
                        // Cancels a running load, then debounces the reload by 800 ms so quick
                        // selections cause one refresh.
                        Page.CancelLoad();
                        LoadLater.Start();
                    }
                }
            }
        }
    }

    public ChangesViewModel()
    {
        Zeiten = GetZeiten();
        // Sets the field directly so no load starts before Page is assigned; the initial load
        // comes from the page.
        _Zeit = Zeiten.First();
        LoadLater = new DelayedSubProcess(ProcessExecutionMode.UIThreadDelayedLast, () => Page.RefreshData(Zeit.Zeitraum, true), 800, int.MaxValue, false, DispatcherPriority.Normal);
    }

    private readonly DelayedSubProcess LoadLater;

    private bool _UseTnFilter;
    /// <summary>
    /// Gets or sets a value indicating whether[use Tn filter].
    /// </summary>
    /// <value>
    /// <c>true</c> if [use Tn filter]; otherwise, <c>false</c>.
    /// </value>
    public bool UseTnFilter
    {
        get => _UseTnFilter;
        set
        {
            _UseTnFilter = value;
            // Refreshes before raising the change; Page must already be set or this throws.
            Page.RefreshData(null, true);
            Changed();
        }
    }

    private void Zeitchanged()
    {
        Page.CancelLoad();
        LoadLater.Start();
    }

    #endregion

    #region LoadingTools
    /// <summary>
    /// Starts the loading.
    /// </summary>
    public void StartLoading()
    {
        SetBusy("Einträge werden abgerufen...");
    }

    /// <summary>
    /// Loadings the canceled.
    /// </summary>
    /// <param name="StopLoading">if set to <c>true</c> [stop loading].</param>
    public void LoadingCanceled(bool StopLoading)
    {
        if (StopLoading)
        {
            ClearBusy();
        }
        else
        {
            SetBusy("Zeitraum wird geändert...");
        }
    }

    /// <summary>
    /// Loadings the complete.
    /// </summary>
    public void LoadingComplete()
    {
        ClearBusy();
    }

    #endregion

    #region Save-Tools
    /// <summary>
    /// Starts the saving.
    /// </summary>
    public void StartSaving()
    {
        SetBusy("Daten werden gespeichert...");
    }

    /// <summary>
    /// Stops the saving.
    /// </summary>
    public void StopSaving()
    {
        ClearBusy();
    }

    #endregion

    #region Dialoge
    internal void RegisterDialogService(IDialogService Service)
    {
        ServiceContainer.RegisterService(Service, false);
    }
    #endregion

    #region ISupportServices
    private IServiceContainer _ServiceContainer;
    public IServiceContainer ServiceContainer
    {
        get { return _ServiceContainer ?? (_ServiceContainer = new ServiceContainer(this)); }
    }
    #endregion

    protected override bool ChangeTrackingEnabled
    {
        get { return false; }
    }
}
