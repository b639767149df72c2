// Stand-in for the error/support report web service that Raldero.Infrastructure's report
// controllers post to (POST <address>/<sub path>, body = the XML-serialised report message).
// It runs on 127.0.0.1 at a free port, decrypts the encrypted contact fields with the shared key,
// keeps each accepted report in memory and answers "<string>OK:<ticket></string>"; a message it
// cannot accept is answered "<string>ERROR: <reason></string>".
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace ReportService;

public sealed class ReportServiceHost : IDisposable
{
    /// <summary>
    /// Fields the client sends encrypted (TripleDES, Base64).
    /// </summary>
    public static readonly string[] EncryptedFields = { "ActivationNo", "Username", "LoginName", "EMail", "Phone" };

    private readonly HttpListener Listener = new();
    private readonly TripleDES Crypto;
    private readonly object Sync = new();
    private readonly List<ReceivedReport> Reports = new();
    private int NextTicket = 1000;

    /// <param name="Key">The key phrase the client encrypts with.</param>
    public ReportServiceHost(string Key)
    {
        Crypto = TripleDES.Create();
        Crypto.Key = DeriveBytes(Key, Crypto.KeySize / 8);
        Crypto.IV = DeriveBytes("", Crypto.BlockSize / 8);

        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();

        Address = $"http://127.0.0.1:{port}/api";
        Listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        Listener.Start();
        _ = Task.Run(ServeAsync);
    }

    /// <summary>
    /// Base address to hand to the client, e.g. http://127.0.0.1:41234/api.
    /// </summary>
    public string Address { get; }

    public IReadOnlyList<ReceivedReport> Received
    {
        get { lock (Sync) return Reports.ToArray(); }
    }

    private async Task ServeAsync()
    {
        while (Listener.IsListening)
        {
            HttpListenerContext ctx;
            try { ctx = await Listener.GetContextAsync(); }
            catch (Exception) { return; }

            using var response = ctx.Response;
            if (ctx.Request.HttpMethod != "POST" || !ctx.Request.Url!.AbsolutePath.StartsWith("/api/"))
            {
                response.StatusCode = ctx.Request.HttpMethod != "POST" ? 405 : 404;
                continue;
            }

            string body;
            using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                body = await reader.ReadToEndAsync();

            string answer = Accept(ctx.Request.Url.AbsolutePath.Substring("/api/".Length), body);
            byte[] bytes = Encoding.UTF8.GetBytes($"<string>{answer}</string>");
            response.ContentType = "text/xml; charset=utf-8";
            await response.OutputStream.WriteAsync(bytes);
        }
    }

    private string Accept(string SubPath, string Body)
    {
        XElement root;
        try { root = XElement.Parse(Body); }
        catch (Exception) { return "ERROR: Die Meldung ist kein gültiges XML."; }

        var fields = root.Elements().ToDictionary(e => e.Name.LocalName, e => e.Value);
        if (!fields.TryGetValue("MessageGuid", out var guid) || !Guid.TryParse(guid, out _))
            return "ERROR: Die Meldung hat keine gültige MessageGuid.";
        if (!fields.TryGetValue("Title", out var title) || string.IsNullOrWhiteSpace(title))
            return "ERROR: Ohne Titel kann keine Meldung angenommen werden.";

        foreach (var name in EncryptedFields.Where(fields.ContainsKey))
        {
            try { fields[name] = Decrypt(fields[name]); }
            catch (Exception) { return $"ERROR: Das Feld {name} konnte nicht entschlüsselt werden."; }
        }

        lock (Sync)
        {
            if (Reports.Any(r => r.Fields["MessageGuid"] == guid))
                return "ERROR: Diese Meldung wurde bereits empfangen.";
            var ticket = (NextTicket++).ToString();
            Reports.Add(new ReceivedReport(SubPath, root.Name.LocalName, ticket, fields));
            return "OK:" + ticket;
        }
    }

    private string Decrypt(string CipherText)
    {
        using var decryptor = Crypto.CreateDecryptor();
        byte[] cipher = Convert.FromBase64String(CipherText);
        return Encoding.Unicode.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
    }

    /// <summary>
    /// SHA-1 of the UTF-16 text, cut or zero-padded to Length bytes (the client's key derivation).
    /// </summary>
    private static byte[] DeriveBytes(string Text, int Length)
    {
        byte[] hash = SHA1.HashData(Encoding.Unicode.GetBytes(Text));
        Array.Resize(ref hash, Length);
        return hash;
    }

    public void Dispose()
    {
        Listener.Close();
        Crypto.Dispose();
    }
}

/// <summary>
/// One accepted report: the sub path it was posted to, the message type (XML root), the ticket and
/// the fields with encrypted ones already decrypted.
/// </summary>
public sealed record ReceivedReport(string SubPath, string MessageType, string Ticket, IReadOnlyDictionary<string, string> Fields);
