namespace Raldero.Infrastructure.Contollers;

/// <summary>
/// Sends an error report: the report message plus the user's comment and the exception.
/// </summary>
public class ErrorReportController : ReportControllerBase
{
    internal override string GetAddressSubPath() => "ErrorMessage/send";

    /// <summary>
    /// Builds the message; the exception travels as Base64 of its JSON form.
    /// </summary>
    public void CreateMessage(string Title, string Message, string EMail, string Comment, Exception Exception)
    {
        CreateMessage<ErrorReportMessage>(Title, Message, EMail);

        var ErrorMessage = (ErrorReportMessage)ReportMessage;
        ErrorMessage.Comment = Comment;
        ErrorMessage.SerializedException = Exception == null ? null : ObjectToBase64String(Exception);
    }
}

[Serializable]
public class ErrorReportMessage : ReportMessageBase
{
    public string Comment { get; set; }
    public string SerializedException { get; set; }
}
