/*
 * Tests the error-report controller against a local ReportServiceHost that uses the controller's
 * shared Sec value and is reached through the static ServiceAddress. A report is built with
 * CreateMessage, sent with SendAsync and checked as the service received it: the sub-path, the
 * message type, the decoded fields, and the ticket handed back as the response. Further cases
 * cover a server error answer, an address with nothing listening, and sending before any message
 * was created.
 */
using System.Text;
using Raldero.Infrastructure.Contollers;
using ReportService;

namespace BackEnd.Tests.Part061;

public class ReportUploadTests
{
    /// <summary>
    /// Throwing and catching gives the exception a stack trace, as a real crash would have.
    /// </summary>
    private static Exception Thrown(string message)
    {
        try { throw new InvalidOperationException(message); }
        catch (Exception ex) { return ex; }
    }

    [Fact]
    public async Task ErrorReport_IsPostedWithEncryptedFields_AndTheTicketComesBack()
    {
        using var service = new ReportServiceHost(ReportControllerBase.Sec);
        // ServiceAddress is static, so each test points it at its own host before it creates the
        // controller.
        ReportControllerBase.ServiceAddress = service.Address;

        var controller = new ErrorReportController();
        controller.CreateMessage("Absturz", "Beim Speichern", "kunde@example.org", "Passiert beim Öffnen", Thrown("Datei gesperrt"));
        var result = await controller.SendAsync();

        Assert.True(result.Success, result.Exception?.Message);
        var report = Assert.Single(service.Received);
        Assert.Equal(report.Ticket, result.Response);
        Assert.Equal("ErrorMessage/send", report.SubPath);
        Assert.Equal("ErrorReportMessage", report.MessageType);
        Assert.Equal("kunde@example.org", report.Fields["EMail"]);
        Assert.Equal("mmuster", report.Fields["Username"]);
        Assert.Equal("Passiert beim Öffnen", report.Fields["Comment"]);
        // The serialized exception arrives Base64-encoded, and decoding it must bring back the
        // original message text.
        var exceptionJson = Encoding.Default.GetString(Convert.FromBase64String(report.Fields["SerializedException"]));
        Assert.Contains("Datei gesperrt", exceptionJson);
    }

    [Fact]
    public async Task ErrorAnswer_IsAFailureCarryingTheServerText()
    {
        using var service = new ReportServiceHost(ReportControllerBase.Sec);
        ReportControllerBase.ServiceAddress = service.Address;

        var controller = new ErrorReportController();
        // An empty title makes the service answer with an error. Its text becomes the exception
        // message and nothing is recorded as received.
        controller.CreateMessage("", "ohne Titel", "kunde@example.org", null, null);
        var result = await controller.SendAsync();

        Assert.False(result.Success);
        Assert.Null(result.Response);
        Assert.Equal("Ohne Titel kann keine Meldung angenommen werden.", result.Exception.Message);
        Assert.Empty(service.Received);
    }

    [Fact]
    public async Task UnreachableService_GivesAFailedResult()
    {
        var service = new ReportServiceHost(ReportControllerBase.Sec);
        ReportControllerBase.ServiceAddress = service.Address;
        // Disposing the host after its address was published leaves nothing listening there, so
        // the send fails with HttpRequestException.
        service.Dispose();

        var controller = new ErrorReportController();
        controller.CreateMessage("Absturz", "Text", "kunde@example.org", null, null);
        var result = await controller.SendAsync();

        Assert.False(result.Success);
        Assert.IsType<HttpRequestException>(result.Exception);
    }

    [Fact]
    public async Task SendWithoutMessage_Throws()
    {
        await Assert.ThrowsAsync<MissingMethodException>(() => new ErrorReportController().SendAsync());
    }
}
