namespace Raldero.Infrastructure.Messages;

/// <summary>
/// Sent through the messenger (or handed to SaveData directly) to ask views and view models to
/// save their data. The receiver sets Failed when the save did not succeed.
/// </summary>
public class SaveEventMessage
{
    public SaveEventMessage()
    {
    }

    public SaveEventMessage(object Publisher, SaveReasons PublishReason = SaveReasons.IsSelfRequest, object Parameters = null)
    {
        this.Publisher = Publisher;
        this.PublishReason = PublishReason;
        this.Parameters = Parameters;
    }

    public object Publisher { get; }

    public SaveReasons PublishReason { get; }

    public object Parameters { get; set; }

    public bool Failed { get; set; }

    public static SaveEventMessage DefaultSelfRequest(object Publisher, object Parameters = null)
    {
        return new SaveEventMessage(Publisher, SaveReasons.IsSelfRequest, Parameters);
    }
}
