/*
 * Contract for marking work as busy, reporting its progress and clearing it, with each call keyed
 * by the same string identifier.
 */
using System.Collections.ObjectModel;

namespace Priletra.life.Managers.BackgroundProgress;

public interface IBackgroundProgressService
{
    void SetBusy(string identifier, string description, bool isIndeterminate = false);
    void ReportProgress(string identifier, int progress);
    void ClearBusy(string identifier);
    ObservableCollection<BackgroundProgressInfo> ActiveProgresses { get; }
}
