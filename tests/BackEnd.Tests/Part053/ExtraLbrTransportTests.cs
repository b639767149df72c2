/*
 * Starts an HttpListener on a local port and points an ExtraClient at it over a custom binding:
 * SOAP 1.1 text in ISO-8859-1 over plain HTTP. For each exchange Receive is started first, so the
 * listener is already waiting when execute sends, and execute runs through Task.Run because it
 * blocks until the reply arrives. The first exchange answers E00. The test checks the parsed flag,
 * the request's content type and missing byte order mark, the Transport root in the request
 * namespace and that a non-ASCII sender id survives. The second exchange answers a SOAP fault with
 * HTTP 500 and expects a typed FaultException carrying the ExtraError detail.
 */
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Xml.Linq;
using Priletra.life;
using Ql.XRepo.Extra.extra13;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// LBR sending (eXTra 1.3): the client sends the Transport element itself as the SOAP body, in
/// ISO-8859-1 without a byte order mark, and reads the receiver's reply in the charset the reply
/// names. A receiver started here on 127.0.0.1 answers E00, or faults with E99, which arrives as
/// the typed fault LbrService reads. LbrService itself reads the tenant settings and certificates
/// through App (WPF); the test sends with its binding's encoder over plain HTTP.
/// </summary>
public class ExtraLbrTransportTests
{
    private const string Soap = "http://schemas.xmlsoap.org/soap/envelope/";
    /// <summary>
    /// The components namespace holds both the reply's flags and the request's SenderID, so one
    /// constant serves both lookups.
    /// </summary>
    private const string Cmp = "http://www.extra-standard.de/namespace/components/1";

    /// <summary>
    /// A reply holding one INFO flag with code E00; its text contains "Ü", which Receive sends as
    /// UTF-8, so reading it back checks that the client decodes in the charset the reply names.
    /// </summary>
    private const string E00Reply = $"""
        <s:Envelope xmlns:s="{Soap}"><s:Body>
        <Transport version="1.3" profile="http://www.extra-standard.de/profile/LBR/1.3" xmlns="http://www.extra-standard.de/namespace/response/1" xmlns:c="{Cmp}">
        <TransportHeader><c:ResponseDetails><c:ResponseID>R-1</c:ResponseID><c:Report><c:Flag weight="http://www.extra-standard.de/weight/INFO"><c:Code>E00</c:Code><c:Text>Übermittlung erfolgreich empfangen</c:Text></c:Flag></c:Report></c:ResponseDetails></TransportHeader>
        </Transport></s:Body></s:Envelope>
        """;

    /// <summary>
    /// A SOAP 1.1 fault whose detail is an ExtraError in the service namespace with one ERROR flag,
    /// E99.
    /// </summary>
    private const string E99Fault = $"""
        <s:Envelope xmlns:s="{Soap}"><s:Body><s:Fault><faultcode>s:Server</faultcode><faultstring>Fehler beim Empfang</faultstring><detail>
        <ExtraError xmlns="http://www.extra-standard.de/namespace/service/1" xmlns:c="{Cmp}"><c:Report><c:Flag weight="http://www.extra-standard.de/weight/ERROR"><c:Code>E99</c:Code><c:Text>Die Daten konnten nicht gespeichert werden.</c:Text></c:Flag></c:Report></ExtraError>
        </detail></s:Fault></s:Body></s:Envelope>
        """;

    /// <summary>Answers one request with the given status and UTF-8 body; hands back the request's content type and bytes.</summary>
    private static async Task<(string ContentType, byte[] Body)> Receive(HttpListener Listener, HttpStatusCode Status, string Reply)
    {
        // Takes exactly one request, so each exchange needs its own call.
        var context = await Listener.GetContextAsync();
        var request = new MemoryStream();
        await context.Request.InputStream.CopyToAsync(request);
        // Status and content type are set before the body is written, because HttpListener sends
        // the headers with the first write.
        context.Response.StatusCode = (int)Status;
        context.Response.ContentType = "text/xml; charset=utf-8";
        var bytes = Encoding.UTF8.GetBytes(Reply);
        await context.Response.OutputStream.WriteAsync(bytes);
        context.Response.Close();
        // Hands back the raw request bytes, so the encoding can be checked byte by byte rather
        // than after decoding.
        return (context.Request.ContentType!, request.ToArray());
    }

    /// <summary>
    /// The sender id contains "ö", which only reads back correctly if the request is encoded and
    /// decoded with the same single-byte charset.
    /// </summary>
    private static TransportRequestType Request() => new()
    {
        version = SupportedVersionsType.Item13,
        profile = "http://www.extra-standard.de/profile/LBR/1.3",
        TransportHeader = new TransportRequestHeaderType
        {
            Sender = new SenderType { SenderID = new ClassifiableIDType { Value = "Bildungswerk Nörd" } },
            Receiver = new ReceiverType { ReceiverID = new ClassifiableIDType { Value = "DSRV" } },
            RequestDetails = new RequestDetailsType { RequestID = new ClassifiableIDType { Value = "A-17" }, Procedure = "http://www.extra-standard.de/procedures/LBR" },
        },
        TransportBody = new TransportRequestBodyType { Items = [new DataType { Item = new Base64CharSequenceType { Value = Encoding.UTF8.GetBytes("<LBRFORM/>") } }] },
    };

    [Fact]
    public async Task An_E00_reply_is_read_and_an_E99_fault_arrives_typed()
    {
        var port = StandInProcess.FreePort();
        using var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        var binding = new CustomBinding(new CustomTextMessageBindingElement("ISO-8859-1", "text/xml", MessageVersion.Soap11), new HttpTransportBindingElement());
        var client = new ExtraClient(binding, new EndpointAddress($"http://127.0.0.1:{port}/extra"));

        // Started before execute, so the listener is already waiting when the request arrives.
        var received = Receive(listener, HttpStatusCode.OK, E00Reply);
        // execute blocks until the reply comes back, so it runs on the thread pool while the
        // listener task finishes the exchange.
        var response = await Task.Run(() => client.execute(Request()));
        var (contentType, body) = await received;

        var flag = response.TransportHeader.ResponseDetails.Report.Flag.Single();
        Assert.Equal(("E00", "Übermittlung erfolgreich empfangen"), (flag.Code.Value, flag.Text.Value));
        Assert.Equal("text/xml; charset=ISO-8859-1", contentType, ignoreCase: true);
        // 0xEF is the first byte of the UTF-8 byte order mark; the request must not begin with it.
        Assert.NotEqual(0xEF, body[0]);
        // Decodes with Latin1, the same charset as ISO-8859-1, and takes the single element inside
        // the SOAP Body.
        var transport = XDocument.Parse(Encoding.Latin1.GetString(body)).Root!.Element(XName.Get("Body", Soap))!.Elements().Single();
        Assert.Equal(XName.Get("Transport", "http://www.extra-standard.de/namespace/request/1"), transport.Name);
        // The sender id comes back as "Bildungswerk Nörd" only if "ö" was sent as its single
        // Latin-1 byte.
        Assert.Equal("Bildungswerk Nörd", transport.Descendants(XName.Get("SenderID", Cmp)).Single().Value);

        // The fault is sent with HTTP 500, the status a SOAP 1.1 fault travels with.
        received = Receive(listener, HttpStatusCode.InternalServerError, E99Fault);
        var fault = await Assert.ThrowsAsync<FaultException<Ql.XRepo.Extra.extra13.service.ExtraErrorType>>(() => Task.Run(() => client.execute(Request())));
        // Awaited after the throw so the listener task completes and any error in it surfaces.
        await received;
        Assert.Equal(("E99", "Die Daten konnten nicht gespeichert werden."), (fault.Detail.Report.Flag.Single().Code.Value, fault.Detail.Report.Flag.Single().Text.Value));
    }
}
