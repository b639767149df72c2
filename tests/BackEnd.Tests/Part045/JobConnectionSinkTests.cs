/*
 * Sends mail through JobConnectionSink to a separate process that serves Microsoft Graph style
 * mail endpoints, then reads the sender's mailbox back over HTTP to see what arrived. The class
 * fixture starts that process once for all tests and publishes its address in GRAPH_URL, so every
 * test adds to one mailbox and finds its own message by subject. The private classes implement the
 * host's side of the MX interfaces. Connection holds options and the last error, Mail hands out
 * sender, subject, recipient lists, one text body and attachments, and the enumerators serve these
 * one item per call. Setters and editing members answer E_NOTIMPL.
 */
using System.Diagnostics;
using System.Net.Http.Headers;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Text.Json.Nodes;
using evrilix.MailExtensions;

namespace BackEnd.Tests.Part045;

/// <summary>Starts the Graph mail stand-in on 127.0.0.1 and points the extension at it (GRAPH_URL).</summary>
public sealed class GraphMailServiceFixture : IDisposable
{
    /// <summary>
    /// The service is started with this token; Connection and the HTTP reader both send it, and the
    /// third test shows another token being refused.
    /// </summary>
    public const string Token = "token-of-anna";
    private readonly Process _process;
    public string BaseUrl { get; }

    public GraphMailServiceFixture()
    {
        var port = StandInProcess.FreePort();
        _process = StandInProcess.StartDotnet(port, "GraphMailService.dll", "--urls", $"http://127.0.0.1:{port}", $"--Token={Token}");
        // The base address already includes the /v1.0 path, so request paths are appended directly
        // after it.
        BaseUrl = $"http://127.0.0.1:{port}/v1.0";
        // The variable is set for the whole test process before any test of the class runs,
        // because xUnit creates the class fixture first.
        Environment.SetEnvironmentVariable("GRAPH_URL", BaseUrl);
    }

    public void Dispose()
    {
        // Kill(true) ends the whole process tree, so no child process of the dotnet host stays
        // alive.
        _process.Kill(true);
        _process.Dispose();
    }
}

/// <summary>
/// One fixture instance serves every test here, so messages sent by earlier tests stay in the
/// mailbox.
/// </summary>
public class JobConnectionSinkTests(GraphMailServiceFixture graph) : IClassFixture<GraphMailServiceFixture>
{
    private const string Sender = "anna@example.org";

    [Fact]
    public async Task MailWithTwoAttachmentsArrivesThroughGraph()
    {
        // 3,500,000 random bytes from a fixed seed, so every run sends the same content; as base64
        // they come to 4,666,668 characters.
        var large = new byte[3_500_000];
        new Random(45).NextBytes(large);
        var small = Encoding.UTF8.GetBytes("Anlage 1");
        var connection = new Connection(GraphMailServiceFixture.Token);
        // One recipient carries a display name and the other is a bare address, to check how names
        // are split off.
        var mail = new Mail("Bericht März", "Guten Tag,\r\nanbei der Bericht.", ["Bernd Berg <bernd@example.org>", "carla@example.org"],
            [new Attachment("notiz.txt", "text/plain", small), new Attachment("bericht.pdf", "application/pdf", large)]);

        var sink = new JobConnectionSink();
        // Each step returns an HRESULT where 0 is S_OK, and the steps run in the order Connect,
        // SendMail, Disconnect.
        Assert.Equal(0, sink.Connect(connection, null));
        Assert.Equal(0, sink.SendMail(connection, mail));
        Assert.Equal(0, sink.Disconnect(connection));
        // A null Error means no failure text reached the host through SetExternalError.
        Assert.Null(connection.Error);

        using var http = new HttpClient();
        http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", GraphMailServiceFixture.Token);
        // The mailbox is read under the Sender's user path, and the messages come in the "value"
        // array.
        var list = JsonNode.Parse(await http.GetStringAsync($"{graph.BaseUrl}/users/{Sender}/messages"))!["value"]!.AsArray();
        // Picking the message by subject skips the messages left by the other tests.
        var sent = Assert.Single(list, m => (string?)m!["subject"] == "Bericht März")!;
        // isDraft false shows that the message was sent rather than left as a draft.
        Assert.False((bool)sent["isDraft"]!);
        // a recipient written "Name <address>" keeps its name apart; a bare address has none
        Assert.Equal([("Bernd Berg", "bernd@example.org"), ("", "carla@example.org")],
            sent["toRecipients"]!.AsArray().Select(r => ((string?)r!["emailAddress"]!["name"], (string?)r!["emailAddress"]!["address"])));
        Assert.Equal(Sender, (string?)sent["sender"]!["emailAddress"]!["address"]);
        // Lower-casing accepts any capitalisation of the text content type.
        Assert.Equal("text", ((string?)sent["body"]!["contentType"])?.ToLowerInvariant());
        // The body keeps its CRLF line break unchanged.
        Assert.Equal("Guten Tag,\r\nanbei der Bericht.", (string?)sent["body"]!["content"]);
        // Keyed by name, so the checks below don't depend on the order in which the attachments
        // are listed.
        var attachments = sent["attachments"]!.AsArray().ToDictionary(a => (string)a!["name"]!, a => a!);
        Assert.Equal(small, Convert.FromBase64String((string)attachments["notiz.txt"]["contentBytes"]!));
        Assert.Equal(large, Convert.FromBase64String((string)attachments["bericht.pdf"]["contentBytes"]!));
        // the large one came as an attachment item through an upload session, the small one inline
        Assert.Equal("file", (string?)attachments["bericht.pdf"]["attachmentType"]);
        Assert.Null(attachments["notiz.txt"]["attachmentType"]);
    }

    [Fact]
    public async Task AnAttachmentWrittenWithoutAByteCountArrives()
    {
        var data = Encoding.UTF8.GetBytes("Anlage ohne Zähler");
        var connection = new Connection(GraphMailServiceFixture.Token);
        // countWritten false makes GetContents pass no pointer for the written byte count.
        var mail = new Mail("Ohne Zähler", "Text", ["bernd@example.org"], [new Attachment("ohne.txt", "text/plain", data, countWritten: false)]);

        var sink = new JobConnectionSink();
        Assert.Equal(0, sink.Connect(connection, null));
        Assert.Equal(0, sink.SendMail(connection, mail));
        Assert.Equal(0, sink.Disconnect(connection));
        Assert.Null(connection.Error);

        using var http = new HttpClient();
        http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", GraphMailServiceFixture.Token);
        var list = JsonNode.Parse(await http.GetStringAsync($"{graph.BaseUrl}/users/{Sender}/messages"))!["value"]!.AsArray();
        var sent = Assert.Single(list, m => (string?)m!["subject"] == "Ohne Zähler")!;
        var attachment = Assert.Single(sent["attachments"]!.AsArray())!;
        Assert.Equal(data, Convert.FromBase64String((string)attachment["contentBytes"]!));
    }

    [Fact]
    public void SendWithABadTokenIsRefusedAndItsErrorReachesTheHost()
    {
        // The token is wrong, yet Connect still returns 0; the refusal shows up only at SendMail.
        var connection = new Connection("not-the-token");
        var sink = new JobConnectionSink();
        Assert.Equal(0, sink.Connect(connection, null));
        var hr = sink.SendMail(connection, new Mail("x", "y", ["bernd@example.org"], []));

        Assert.NotEqual(0, hr);
        // The failure text reaches the host through SetExternalError and names both the mailbox
        // and the service's reason.
        Assert.Contains("Failed to access mailbox of " + Sender, connection.Error);
        Assert.Contains("Access token validation failure.", connection.Error);
    }

    // The host's side of the MX interfaces (the report engine's mail export in the product).

    private const int S_OK = 0, S_FALSE = 1, E_FAIL = unchecked((int)0x80004005), E_NOTIMPL = unchecked((int)0x80004001);

    private static void WriteTo(IStream stream, byte[] data)
    {
        // IStream.Write reports the bytes written through this pointer. Eight bytes leave room for
        // that count, and finally frees them even if Write throws.
        var written = Marshal.AllocHGlobal(8);
        try { stream.Write(data, data.Length, written); }
        finally { Marshal.FreeHGlobal(written); }
    }

    /// <summary>
    /// Options live in a dictionary: GetOption answers E_FAIL for a name that was never set, and
    /// SetOption adds an entry or overwrites one.
    /// </summary>
    private sealed class Connection(string token) : IMXMailConnection
    {
        private readonly Dictionary<string, object> _options = new()
        {
            ["Graph.AuthType"] = 3, // AuthToken
            ["Graph.BearerToken"] = token,
            ["Graph.ClientId"] = "0c7c3b1f-4e25-4d55-9c6f-3f7f0e6a1a01",
            ["Graph.TenantId"] = "6b1d2e4a-8f0e-4c3b-a5d7-1e2f3a4b5c6d",
            ["Graph.UserName"] = Sender,
        };

        public string? Error { get; private set; }
        public int SetOption(string option, ref object value) { _options[option] = value; return S_OK; }
        public int GetOption(string option, out object value) => _options.TryGetValue(option, out value!) ? S_OK : E_FAIL;
        /// <summary>
        /// A result of -9999 leaves Error untouched; any other result records the text, replacing
        /// the earlier one.
        /// </summary>
        public int SetExternalError(int result, string error) { if (result != -9999) Error = error; return S_OK; }
        public int SetMailStateNotificationSlot(object stateNtfy) => E_NOTIMPL;
        /// <summary>
        /// Reports result 0 and an empty string when no error has been recorded.
        /// </summary>
        public int GetErrorInformation(out int result, out string error) { result = 0; error = Error ?? ""; return S_OK; }
        public int Connect() => E_NOTIMPL;
        public int Disconnect() => E_NOTIMPL;
        public int CreateMail(int codepage, string cookie, out object mail) { mail = null!; return E_NOTIMPL; }
        public int Send(object mail) => E_NOTIMPL;
        public int QueryMailbox(bool preloadAll) => E_NOTIMPL;
        public int EnumMails(out object enumMails) { enumMails = null!; return E_NOTIMPL; }
        public int DeleteMail(string cookie) => E_NOTIMPL;
        public int MarkMailAsRead(string cookie) => E_NOTIMPL;
        public int ConvertAddressTo(int addressType, string address, out string result) { result = address; return E_NOTIMPL; }
        public int EditUsingNativeEditor(nint handle, object mail) => E_NOTIMPL;
        public int CreateMailClone(object source, out object destination) { destination = null!; return E_NOTIMPL; }
        public int DeleteMailExt(string cookie, bool moveToDeleteFoderIfSupported) => E_NOTIMPL;
        public int SetParentWindowHandle(nint handle) => E_NOTIMPL;
        public int AddAuthTokenProvider(object authTokenProvider) => E_NOTIMPL;
    }

    /// <summary>
    /// Hands recipient strings to the sink one per call, whatever count celt asks for, and never
    /// writes the fetched count.
    /// </summary>
    private sealed class Strings(IReadOnlyList<string> items) : IEnumString
    {
        private int _next;
        public int Next(int celt, string[] rgelt, IntPtr pceltFetched)
        {
            // Once the list is used up Next returns S_FALSE; with two recipients the calls return
            // S_OK, S_OK, then S_FALSE.
            if (_next >= items.Count) return S_FALSE;
            rgelt[0] = items[_next++];
            return S_OK;
        }
        /// <summary>
        /// Skip may move past the end, after which Next returns S_FALSE.
        /// </summary>
        public int Skip(int celt) { _next += celt; return S_OK; }
        public void Reset() => _next = 0;
        /// <summary>
        /// A clone starts again from the first item rather than from the current position.
        /// </summary>
        public void Clone(out IEnumString ppenum) => ppenum = new Strings(items);
    }

    /// <summary>
    /// One enumerator type serves both the body list and the attachment list.
    /// </summary>
    private sealed class Items(IReadOnlyList<object> items) : IMXEnumMailBody, IMXEnumMailAttachment
    {
        private int _next;
        public int Next(int celt, out object item, out int celtFetched)
        {
            // celtFetched is 1 while items remain and 0 after that, and the end gives a null item
            // with S_FALSE.
            celtFetched = _next < items.Count ? 1 : 0;
            item = celtFetched == 1 ? items[_next++] : null!;
            return celtFetched == 1 ? S_OK : S_FALSE;
        }
        public int Skip(int celt) { _next += celt; return S_OK; }
        public int Reset() { _next = 0; return S_OK; }
        /// <summary>
        /// As with Strings, a clone starts from the beginning.
        /// </summary>
        public int Clone(out object item) { item = new Items(items); return S_OK; }
    }

    private sealed class Attachment(string name, string contentType, byte[] data, bool countWritten = true) : IMXMailAttachment
    {
        public int SetName(string value) => E_NOTIMPL;
        public int GetName(out string value) { value = name; return S_OK; }
        public int SetContents(IStream stream) => E_NOTIMPL;
        // IStream's byte count is optional: a host may pass no pointer for it.
        public int GetContents(IStream stream) { if (countWritten) WriteTo(stream, data); else stream.Write(data, data.Length, IntPtr.Zero); return S_OK; }
        public int GetHeaderEntry(string entry, out string value)
        {
            // The query key returns the header names on offer, here only Content-Type; any other
            // entry gives an empty value and so S_FALSE.
            value = entry switch { "*QUERY_LIST_IDENTIFIER*" => "Content-Type", "Content-Type" => contentType, _ => "" };
            return value.Length > 0 ? S_OK : S_FALSE;
        }
        public int GetHeaderEntry2(string entry, out string value, out object options) { options = null!; return GetHeaderEntry(entry, out value); }
        public int GetContentID(out string value) { value = ""; return S_OK; }
    }

    /// <summary>
    /// The only body is plain text whose bytes are UTF-8, matching the charset it reports (code
    /// page 65001).
    /// </summary>
    private sealed class TextBody(string text) : IMXMailBody
    {
        public int GetType(out string name) { name = "text/plain"; return S_OK; }
        public int SetContents(IStream stream) => E_NOTIMPL;
        public int GetContents(IStream stream) { WriteTo(stream, Encoding.UTF8.GetBytes(text)); return S_OK; }
        public int GetCharset(out string charsetName, out int codepage, out int charset) { charsetName = "utf-8"; codepage = 65001; charset = 0; return S_OK; }
        public int GetHeaderEntry(string entry, out string value) { value = ""; return S_FALSE; }
        public int CreateAndAddAttachment(out object attachment) { attachment = null!; return E_NOTIMPL; }
        /// <summary>
        /// The body's own attachment list is empty; attachments come from Mail.EnumAttachments
        /// instead.
        /// </summary>
        public int EnumAttachments(out object enumAttachments) { enumAttachments = new Items([]); return S_OK; }
        public int GetHeaderEntry2(string entry, out string value, out object options) { options = null!; return GetHeaderEntry(entry, out value); }
        public int SetAttachmentRootDirectory(string root) => E_NOTIMPL;
        public int AppendSignatureFromOutlook(string signature) => E_NOTIMPL;
    }

    /// <summary>
    /// Answers every read from its constructor arguments; the Cc, Bcc and reply-to lists are empty.
    /// </summary>
    private sealed class Mail(string subject, string text, string[] to, Attachment[] attachments) : IMXMail
    {
        /// <summary>
        /// This is the same Sender whose mailbox is read back and that the options give as
        /// Graph.UserName.
        /// </summary>
        public int GetSender(out string sender) { sender = Sender; return S_OK; }
        public int GetSubject(out string value) { value = subject; return S_OK; }
        public int EnumRecipients(out object e) { e = new Strings(to); return S_OK; }
        public int EnumCcRecipients(out object e) { e = new Strings([]); return S_OK; }
        public int EnumBccRecipients(out object e) { e = new Strings([]); return S_OK; }
        public int EnumReplyTo(out object e) { e = new Strings([]); return S_OK; }
        public int EnumBodies(out object e) { e = new Items([new TextBody(text)]); return S_OK; }
        public int EnumAttachments(out object e) { e = new Items(attachments); return S_OK; }
        public int GetHeaderEntry(string entry, out string value) { value = ""; return S_FALSE; }
        public int GetCookie(out string cookie) { cookie = ""; return E_NOTIMPL; }
        public int SetSender(string sender) => E_NOTIMPL;
        public int SetReplyAddress(string address) => E_NOTIMPL;
        public int GetReplyAddress(out string address) { address = ""; return E_NOTIMPL; }
        public int SetSubject(string value) => E_NOTIMPL;
        public int GetCharset(out string charsetName, out int codepage, out int charset) { charsetName = "utf-8"; codepage = 65001; charset = 0; return S_OK; }
        public int SetHeaderEntry(string entry, string value) => E_NOTIMPL;
        /// <summary>
        /// The mail always reports itself valid.
        /// </summary>
        public int IsValid() => S_OK;
        public int AddRecipients(string recipient) => E_NOTIMPL;
        public int AddCcRecipients(string recipient) => E_NOTIMPL;
        public int AddBccRecipients(string recipient) => E_NOTIMPL;
        public int CreateAndAddAttachment(out object attachment) { attachment = null!; return E_NOTIMPL; }
        public int CreateAndAddBody(out object body, string type, uint codepage) { body = null!; return E_NOTIMPL; }
        public int SetRawText(IStream value) => E_NOTIMPL;
        public int GetRawText(out IStream value) { value = null!; return E_NOTIMPL; }
        public int Edit(nint handle, int language, bool editable, int rights) => E_NOTIMPL;
        public int GetHeaderEntry2(string entry, out string value, out object options) { options = null!; return GetHeaderEntry(entry, out value); }
        public int EditUsingNativeEditor(nint handle) => E_NOTIMPL;
        public int AddReplyTo(string recipient) => E_NOTIMPL;
        public int AppendSignatureFromOutlook(string signature) => E_NOTIMPL;
    }
}
