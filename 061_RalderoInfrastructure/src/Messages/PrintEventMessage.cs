using Raldero.Infrastructure.Reporting;

namespace Raldero.Infrastructure.Messages;

/// <summary>
/// Sent to a page to ask it to print or export what it shows: Publisher and PublishReason say who
/// asks and why, Settings.Mode how the report runs (preview, print job, design, export).
/// </summary>
public class PrintEventMessage
{
    public PrintEventMessage(object Publisher, PrintReasons PublishReason, ReportModes Mode)
    {
        this.Publisher = Publisher;
        this.PublishReason = PublishReason;
        Settings = new ReportSettings { Mode = Mode };
    }

    public object Publisher { get; }

    public PrintReasons PublishReason { get; }

    public ReportSettings Settings { get; }
}
