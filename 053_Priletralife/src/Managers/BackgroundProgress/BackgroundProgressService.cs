/*
 * Keeps the list of running background jobs and picks the one to show for the current page. Jobs
 * are keyed by a string identifier, which for page jobs is the page type's simple name. SetBusy
 * and ClearBusy add and remove entries, ReportProgress updates determinate ones, and three methods
 * show, restart and hide ProgressRecord entries. After each list change and on every page or frame
 * switch, ActiveProgress is recomputed.
 */
using Raldero.Components.UI;
using Priletra.Navigator;
using System.Collections.ObjectModel;

namespace Priletra.life.Managers.BackgroundProgress;

public class BackgroundProgressService : ViewModelBase, IBackgroundProgressService
{
    public ObservableCollection<BackgroundProgressInfo> ActiveProgresses { get; } = new ObservableCollection<BackgroundProgressInfo>();

    public BackgroundProgressService()
    {
        // Subscribed at construction, so switching pages or frames re-selects the active job even
        // when the list itself did not change.
        PageManager.CurrentFrameChanged += FrameChanged;
        PageManager.CurrentPageChanged += PageChanged;
    }

    public BackgroundProgressInfo ActiveProgress
    {
        get => GetValue<BackgroundProgressInfo>();
        // The callback refreshes HasActiveProgress and ActiveProgressToolTip, which are computed
        // from ActiveProgress.
        set => SetValue(value, OnActiveProgressChanged);
    }

    private void OnActiveProgressChanged()
    {
        RaisePropertiesChanged(nameof(HasActiveProgress), nameof(ActiveProgressToolTip));
    }

    public bool HasActiveProgress => ActiveProgress != null;

    public string ActiveProgressToolTip => ActiveProgress?.Description;

    public void SetPageBusy<TPageType>(string description, bool isIndeterminate = false) where TPageType : BasePageCore
    {
        this.SetBusy(this.GetPageIdentifier(typeof(TPageType)), description, isIndeterminate);
    }

    /// <summary>
    /// A second call with an identifier already in the list is ignored and the first description
    /// and mode stay, so ClearBusy must run before the same identifier can be shown anew.
    /// </summary>
    public void SetBusy(string identifier, string description, bool isIndeterminate = false)
    {
        if (this.ActiveProgresses.Any(x => x.Identifier == identifier))
            return;

        this.ActiveProgresses.Add(new BackgroundProgressInfo(identifier) { Description = description, IsIndeterminate = isIndeterminate });
        this.UpdateActiveProgress();
    }

    /// <summary>
    /// The call does nothing for unknown identifiers and for indeterminate entries; the value is
    /// stored without any clamping.
    /// </summary>
    public void ReportProgress(string identifier, int progress)
    {
        var element = ActiveProgresses.FirstOrDefault(x => x.Identifier == identifier);
        if (element != null && !element.IsIndeterminate)
        {
            element.Progress = progress;
        }
    }

    public void ClearPageBusy<TPageType>() where TPageType : BasePageCore
    {
        ClearBusy(GetPageIdentifier(typeof(TPageType)));
    }

    /// <summary>
    /// An unknown identifier does nothing and leaves ActiveProgress unchanged.
    /// </summary>
    public void ClearBusy(string identifier)
    {
        var element = ActiveProgresses.FirstOrDefault(x => x.Identifier == identifier);
        if (element != null)
        {
            ActiveProgresses.Remove(element);
            UpdateActiveProgress();
        }
    }

    /// <summary>
    /// Shows the record in place of any entry with its identifier; its Text and Steps update the
    /// entry while the job runs.
    /// </summary>
    public Task ShowProgressRecordIndicator(ProgressRecord record)
    {
        ClearBusy(record.Identifier);
        ActiveProgresses.Add(record);
        UpdateActiveProgress();
        return Task.CompletedTask;
    }

    /// <summary>
    /// Starts the record's steps from the beginning.
    /// </summary>
    public Task SetProgressRecord(ProgressRecord record)
    {
        // Resets only the record's flags and steps; it neither adds the record to the list nor
        // recomputes ActiveProgress.
        record.IsBusy = true;
        record.IsCompleted = false;
        record.Steps = 0;
        return Task.CompletedTask;
    }

    /// <summary>
    /// The record is marked as done even if it is not in the list, and ActiveProgress is recomputed
    /// either way.
    /// </summary>
    public Task HideProgressRecordIndicator(ProgressRecord record)
    {
        record.IsBusy = false;
        record.IsCompleted = true;
        ActiveProgresses.Remove(record);
        UpdateActiveProgress();
        return Task.CompletedTask;
    }

    private void PageChanged(object sender, PageManager.PageChangedEventArgs e)
    {
        UpdateActiveProgress();
    }

    private void FrameChanged(object sender, EventArgs e)
    {
        UpdateActiveProgress();
    }

    private void UpdateActiveProgress()
    {
        ActiveProgress = GetActive();
    }

    /// <summary>
    /// With no current page the first job wins. With a page, only a job whose identifier equals
    /// that page's type name counts. Example: with jobs "ImportPage" and "ListPage" and ListPage
    /// current, the ListPage job is returned; with any other page current the result is null
    /// although two jobs run.
    /// </summary>
    private BackgroundProgressInfo GetActive()
    {
        if (!ActiveProgresses.Any())
            return null;

        var currentPage = PageFrame.Manager?.CurrentFrame?.CurrentPage;
        if (currentPage == null)
            return ActiveProgresses.FirstOrDefault();

        var pageName = GetPageIdentifier(currentPage);
        return ActiveProgresses.FirstOrDefault(p => p.Identifier == pageName);
    }

    private string GetPageIdentifier(BasePageCore page)
    {
        return GetPageIdentifier(page.GetType());
    }

    /// <summary>
    /// Type.Name has no namespace, so page types that share a simple name in different namespaces
    /// share one identifier.
    /// </summary>
    private string GetPageIdentifier(Type pageType)
    {
        return pageType.Name;
    }

    protected override bool ChangeTrackingEnabled => true;
}
