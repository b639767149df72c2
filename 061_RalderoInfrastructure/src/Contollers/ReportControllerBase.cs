/*
 * Base for sending a report message to a web service over HTTP. CreateMessage must be called
 * first: it creates a message of a type derived directly from ReportMessageBase, fills it, and
 * encrypts the contact and identity fields with TripleDES into Base64 text. SendAsync then
 * XML-serializes that message, posts it to ServiceAddress plus the subclass's GetAddressSubPath,
 * and turns the text reply into a ReportResponseResult. Send errors are logged and returned as
 * failed results; only a missing message makes SendAsync throw. One HttpClient is shared by all
 * instances, while the message and the lazily built cipher belong to each instance.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Text;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using System.Threading.Tasks;
using System.Xml.Serialization;
using NLog;

namespace Raldero.Infrastructure.Contollers;


public abstract class ReportControllerBase
{
    /// <summary>
    /// Key text that TruncateHash hashes into the TripleDES key; changing it changes every
    /// encrypted field the service receives.
    /// </summary>
    public const string Sec = "REPLACE_WITH_ENCRYPTION_KEY";
    /// <summary>
    /// Default base address; InitializeWebRequest appends the subclass's sub-path to it.
    /// </summary>
    public const string WebServiceAddress = "http://localhost:33030/api";

    /// <summary>
    /// Address the reports are posted to; WebServiceAddress unless set otherwise.
    /// </summary>
    public static string ServiceAddress { get; set; } = WebServiceAddress;

    /// <summary>
    /// One client shared by every instance and every send.
    /// </summary>
    private static readonly HttpClient httpClient = new();
    private ReportMessageBase _ReportMessage;

    /// <summary>
    /// Built on first use by the TripleDES property and reused for every EncryptData call of this
    /// instance.
    /// </summary>
    private TripleDES _TripleDES;

    /// <summary>
    /// Path segment appended to the address; returning null posts to the base address itself.
    /// </summary>
    internal abstract string GetAddressSubPath();

    internal ReportMessageBase ReportMessage
    {
        get => _ReportMessage;
        private set => _ReportMessage = value;
    }

    /// <summary>
    /// BaseType is only the direct parent, so a class deriving from a subclass of ReportMessageBase
    /// fails this check. T also needs a public parameterless constructor for Activator.
    /// </summary>
    public void CreateMessage<T>(string Title, string Message, string EMail)
    {
        if (typeof(T).BaseType != typeof(ReportMessageBase))
            throw new ArgumentException($"CreateMessage: {typeof(T)} muss von {typeof(ReportMessageBase)} ableiten.");

        ReportMessage = (ReportMessageBase)(object)Activator.CreateInstance<T>();
        ReportMessage.Title = Title;
        ReportMessage.Message = Message;
        ReportMessage.EMail = EncryptData(EMail);
        // Runs last, because it writes into the message created above.
        FillStandardMessageData();
    }

    /// <summary>
    /// Fills the sender identity with fixed values, encrypting all of them except the GUID and the
    /// database name.
    /// </summary>
    private void FillStandardMessageData()
    {
        ReportMessage.MessageGuid = Guid.NewGuid().ToString();
        ReportMessage.ActivationNo = EncryptData("11111");
        ReportMessage.DbName = "KD11111-LIFE";
        ReportMessage.Username = EncryptData("mmuster");
        ReportMessage.LoginName = EncryptData(@"example\mmuster");
        ReportMessage.Phone = EncryptData("0000 0000000-0");
        ReportMessage.Properties = GenerateProperties();
    }

    /// <summary>
    /// Builds the diagnostics text as lines ending in an HTML break tag; the first line holds the
    /// local date and time.
    /// </summary>
    private string GenerateProperties()
    {
        var Msg = string.Empty;
        Msg = $"PC-Zeit: {DateTime.Now.Date.ToShortDateString()} {DateTime.Now.ToShortTimeString()} Uhr{"<br />"}";
        Msg += "Proxy: TODO<br />";
        Msg += "Proxyserver: TODO<br />";
        Msg += "Proxy-Port: TODO<br />";
        Msg += "Proxy-Auth: TODO<br />";
        Msg += "DB-Override: TODO<br />";
        Msg += "DB-Server: TODO<br />";
        Msg += "DB-Port: TODO<br />";
        Msg += "Disable Conn.Pool.: TODO<br />";
        Msg += "Version .Net Fx: TODO<br />";
        Msg += "Version OS: TODO<br />";
        Msg += "Version QL: TODO<br />";
        Msg += "Session-ID: TODO<br />";
        return Msg;
    }

    public async Task<ReportResponseResult> SendAsync()
    {
        if (ReportMessage == null)
        {
            // Thrown before the try block, so unlike the send errors below it reaches the caller.
            throw new MissingMethodException("Call CreateMessage() before SendAsync()!");
        }

        try
        {
            using (var request = InitializeWebRequest(ServiceAddress))
            using (var sourceStream = Serialize(ReportMessage))
            {
                // ToArray copies the whole stream regardless of its position.
                request.Content = new ByteArrayContent(sourceStream.ToArray());
                request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/xml");
                using var response = await httpClient.SendAsync(request);
                // Throws on a non-2xx status; the catch below turns that into a failed result.
                response.EnsureSuccessStatusCode();

                return await EvaluateResponseAsync(response);
            }
        }
        catch (Exception ex)
        {
            // Logs only the exception type name, not its message.
            LogManager.GetCurrentClassLogger().Error("Report request failed; category {0}.", ex.GetType().Name);
            return new ReportResponseResult(ex);
        }
    }

    private async Task<ReportResponseResult> EvaluateResponseAsync(HttpResponseMessage Response)
    {
        try
        {
            switch (Response.StatusCode)
            {
                case HttpStatusCode.OK:

                    var content = await Response.Content.ReadAsStringAsync();
                    var ResponseString = content;
                    // Removes the XML string wrapper, so "<string>OK:42</string>" becomes "OK:42".
                    ResponseString = ResponseString.Replace("<string>", "").Replace("</string>", "");

                    if (ResponseString.StartsWith("ERROR: "))
                    {
                        // The text after the prefix becomes the exception message.
                        return new ReportResponseResult(
                            new Exception(ResponseString.Substring("ERROR: ".Length)));
                    }

                    if (ResponseString.StartsWith("OK:"))
                    {
                        // TrimStart removes every leading O, K or colon rather than the prefix
                        // once; "OK:42" yields "42".
                        var TicketID = ResponseString.TrimStart("OK:".ToCharArray());
                        return new ReportResponseResult(true, TicketID, null);
                    }

                    // A reply with neither prefix becomes a failure carrying the server text.
                    return new ReportResponseResult(new Exception(
                        "Die Antwort vom Server konnte nicht verarbeitet werden. Entweder liegt ein technisches Problem vor oder Ihre Softwareversion ist nicht mehr aktuell. Wenden Sie sich an den Support. Meldung des Servers: " +
                        ResponseString));

                case HttpStatusCode.NotFound:
                    return new ReportResponseResult(new Exception(
                        "Der Server konnte nicht erreicht werden. Die Seite wurde nicht gefunden (404). Entweder ist der Server vorübergehend nicht erreichbar oder ein Netzwerkgerät verhindern den Zugriff darauf (Firewall oder Proxyserver). Kontaktieren Sie ggfs. Ihren Administrator"));

                default:
                    return new ReportResponseResult(new Exception(
                        $"Der Server konnte nicht erreicht werden. Es wurde folgender Fehler gemeldet: {Response.ReasonPhrase} ({(int)Response.StatusCode}). Entweder ist der Server vorübergehend nicht erreichbar oder ein Netzwerkgerät verhindern den Zugriff darauf (Firewall oder Proxyserver). Kontaktieren Sie ggfs. Ihren Administrator"));
            }
        }
        catch (Exception ex)
        {
            return new ReportResponseResult(ex);
        }
    }

    /// <summary>
    /// Builds a POST with fixed headers; an empty Address makes Last throw.
    /// </summary>
    internal HttpRequestMessage InitializeWebRequest(string Address)
    {
        var SubPath = GetAddressSubPath();
        if (SubPath != null)
        {
            Address += Address.Last() != '/' ? "/" + SubPath : SubPath;
        }

        var request = new HttpRequestMessage(HttpMethod.Post, Address);
        request.Headers.TryAddWithoutValidation("User-Agent", "Priletra:life");
        // Asks for the connection to be closed after the reply, so each send opens a new one.
        request.Headers.ConnectionClose = true;
        return request;
    }


    /// <summary>
    /// Uses the runtime type, so subclass properties are written. The stream is rewound for
    /// readers.
    /// </summary>
    internal MemoryStream Serialize(object SerialisationObject)
    {
        var serializer = new XmlSerializer(SerialisationObject.GetType());
        var memStm = new MemoryStream();

        serializer.Serialize(memStm, SerialisationObject);
        memStm.Position = 0;

        return memStm;
    }

    /// <summary>
    /// System.Text.Json refuses reflection members such as Exception.TargetSite, so properties of
    /// that kind are left out.
    /// </summary>
    private static readonly JsonSerializerOptions ExceptionJsonOptions = new()
    {
        TypeInfoResolver = new DefaultJsonTypeInfoResolver
        {
            Modifiers = { Info => { foreach (var Property in Info.Properties.Where(p => typeof(MemberInfo).IsAssignableFrom(p.PropertyType)).ToList()) Info.Properties.Remove(Property); } }
        }
    };

    /// <summary>
    /// Serializes the exception with the options above, then Base64-encodes the bytes from
    /// Encoding.Default.
    /// </summary>
    internal string ObjectToBase64String(Exception obj)
    {

        var JSON = JsonSerializer.Serialize(obj, ExceptionJsonOptions);
        return Convert.ToBase64String(Encoding.Default.GetBytes(JSON));
    }

    /// <summary>
    /// Hashes the UTF-16 key with SHA-1 (20 bytes) and resizes the hash to Length - 1 bytes,
    /// cutting it or padding it with zero bytes.
    /// </summary>
    private byte[] TruncateHash(string Key, int Length)
    {
        using (var sha1 = SHA1.Create())
        {
            //Hash the key.
            var keyBytes = Encoding.Unicode.GetBytes(Key);
            var hash = sha1.ComputeHash(keyBytes);

            Array.Resize(ref hash, Length - 1);

            return hash;
        }
    }

    private TripleDES TripleDES
    {
        get
        {
            if (_TripleDES == null)
            {
                _TripleDES = TripleDES.Create();
                // Callers pass size + 1, so the result matches the cipher exactly: a 192-bit key
                // gives 25, resized to 24, which is the 20 hash bytes plus four zeros.
                _TripleDES.Key = TruncateHash(Sec, (_TripleDES.KeySize / 8) + 1);
                // Key and IV are derived deterministically, so every instance turns a given text
                // into the same Base64 output; a 64-bit block gives 9, resized to 8.
                _TripleDES.IV = TruncateHash("", (_TripleDES.BlockSize / 8) + 1);
            }

            return _TripleDES;
        }
    }

    /// <summary>
    /// Encrypts the UTF-16 bytes of the text and returns Base64; a null Plaintext throws in
    /// GetBytes.
    /// </summary>
    internal string EncryptData(string Plaintext)
    {
        //Convert the plaintext string to a byte array.
        var plaintextBytes = Encoding.Unicode.GetBytes(Plaintext);

        //Create the stream.
        using (var ms = new MemoryStream())
        {
            using (var cs = new CryptoStream(ms, TripleDES.CreateEncryptor(), CryptoStreamMode.Write))
            {
                //Encrypt the data.
                cs.Write(plaintextBytes, 0, plaintextBytes.Length);
                // Writes the padded last block before ms is read.
                cs.FlushFinalBlock();
            }

            //Convert the encrypted stream to a printable string.
            return Convert.ToBase64String(ms.ToArray());
        }
    }
}
