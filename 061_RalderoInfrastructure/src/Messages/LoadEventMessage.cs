namespace Raldero.Infrastructure.Messages;

/// <summary>
/// Sent through the messenger (or handed to LoadData directly) to ask views and view models to
/// load their data. Publisher and PublishReason decide who acts on it; Parameters carries what the
/// publisher passes along.
/// </summary>
public class LoadEventMessage
{
    public LoadEventMessage()
    {
    }

    public LoadEventMessage(object Publisher, LoadReasons PublishReason, object Parameters = null)
    {
        this.Publisher = Publisher;
        this.PublishReason = PublishReason;
        this.Parameters = Parameters;
    }

    public object Publisher { get; }

    public LoadReasons PublishReason { get; }

    public object Parameters { get; set; }

    /// <summary>
    /// Set by the receiver of a load request to be called once loading has finished.
    /// </summary>
    public Action Callback { get; set; }

    /// <summary>
    /// Set by the receiver when loading failed.
    /// </summary>
    public bool Failed { get; set; }

    public static LoadEventMessage DefaultSelfRequest(object Publisher, object Parameters = null)
    {
        return new LoadEventMessage(Publisher, LoadReasons.IsSelfRequest, Parameters);
    }
}

/// <summary>
/// Load message whose parameters have a known type.
/// </summary>
public class LoadEventMessage<T> : LoadEventMessage
{
    public LoadEventMessage(object Publisher, LoadReasons PublishReason, T Parameters)
        : base(Publisher, PublishReason, Parameters)
    {
    }

    public new T Parameters => (T)base.Parameters;
}
