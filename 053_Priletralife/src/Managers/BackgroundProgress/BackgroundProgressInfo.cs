/*
 * Observable state of one background job: an Identifier fixed at construction, plus a description,
 * an indeterminate flag and a progress value that may change while the job runs, with change
 * tracking on.
 */
using Raldero.Components.UI;

namespace Priletra.life.Managers.BackgroundProgress;

public class BackgroundProgressInfo : ViewModelBase
{
    public BackgroundProgressInfo(string identifier)
    {
        Identifier = identifier;
    }

    public string Identifier { get; }
    public string Description
    {
        get => GetValue<string>();
        set => SetValue(value);
    }
    public bool IsIndeterminate
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }
    public int Progress
    {
        get => GetValue<int>();
        set => SetValue(value);
    }

    protected override bool ChangeTrackingEnabled => true;
}
