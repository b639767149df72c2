namespace Priletra.life.Managers.BackgroundProgress;

/// <summary>
/// Progress of a job that runs in steps, shown in the background progress list: Text is its
/// description, and Steps of TotalSteps give its progress in percent.
/// </summary>
public class ProgressRecord(string identifier) : BackgroundProgressInfo(identifier)
{
    public int ObjectId { get; set; }
    public string DisplayName { get; set; }
    public object RelatedObject { get; set; }
    public bool IsBusy { get; set; }
    public bool IsCompleted { get; set; }
    public int TotalSteps { get; set; }

    public string Text
    {
        get => Description;
        set => Description = value;
    }

    public int Steps
    {
        get => GetValue<int>();
        set
        {
            SetValue(value);
            Progress = TotalSteps > 0 ? Math.Min(100, value * 100 / TotalSteps) : 0;
        }
    }
}
