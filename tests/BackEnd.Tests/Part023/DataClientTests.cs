using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.OData.Client;
using Raldero.connect.core.Clients;
using Raldero.connect.core.Clients.Extensions;

namespace BackEnd.Tests.Part023;

/// <summary>
/// QlDataClient against a small OData answerer on 127.0.0.1 (RALDERO_URL_DATA points the client at it):
/// $metadata is the client's own embedded DataAccessServiceCsdl.xml, the Mandanten set answers one entity.
/// </summary>
[Collection("connect.core statics")]
public sealed class DataClientTests : IDisposable
{
    private readonly HttpListener listener = new();
    private readonly List<(string Path, string Auth, string Source, string ApiAuth)> requests = new();
    private readonly string url;

    public DataClientTests()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}";
        probe.Stop();
        listener.Prefixes.Add(url + "/");
        listener.Start();
        _ = Task.Run(Answer);
        Environment.SetEnvironmentVariable("RALDERO_URL_DATA", url);
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("RALDERO_URL_DATA", null);
        listener.Close();
    }

    private async Task Answer()
    {
        var csdl = typeof(QlDataClient).Assembly.GetManifestResourceNames().Single(n => n.EndsWith("DataAccessServiceCsdl.xml"));
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); } catch { return; }
            var r = context.Request;
            lock (requests) requests.Add((r.Url!.PathAndQuery, r.Headers["Authorization"], r.Headers["X-Source"], r.Headers["X-Priletra.life.ApiAuth"]));
            var path = r.Url.AbsolutePath;
            byte[] body;
            if (path == "/odata/$metadata")
            {
                context.Response.ContentType = "application/xml";
                using var ms = new MemoryStream();
                typeof(QlDataClient).Assembly.GetManifestResourceStream(csdl)!.CopyTo(ms);
                body = ms.ToArray();
            }
            else if (path.StartsWith("/odata/Mandanten"))
            {
                context.Response.ContentType = "application/json;odata.metadata=minimal";
                body = Encoding.UTF8.GetBytes($$"""{"@odata.context":"{{url}}/odata/$metadata#Mandanten","value":[{"ID":5,"IstBg":true,"IstInterneBg":false,"SeltaniaDBNr":12}]}""");
            }
            else
            {
                context.Response.StatusCode = 404;
                body = [];
            }
            context.Response.Headers["OData-Version"] = "4.0";
            await context.Response.OutputStream.WriteAsync(body);
            context.Response.Close();
        }
    }

    [Fact]
    public async Task Reads_a_set_with_the_token_and_reports_each_request()
    {
        var client = new QlDataClient(() => "token-7", "api-1", "tests");
        var started = 0; var ended = 0;
        client.WebRequestStartedEvent += (s, e) => started++;
        client.WebRequestEndedEvent += (s, e) => ended++;

        var found = await ((DataServiceQuery<Mandanten>)client.Mandanten.Where(m => m.ID == 5)).ToArrayAsync();

        var mandant = Assert.Single(found);
        Assert.Equal((5, true, 12), (mandant.ID, mandant.IstBg, mandant.SeltaniaDBNr));
        Assert.Equal($"{url}/odata/Mandanten(5)", client.Mandanten.ByKey(5).RequestUri.ToString());
        Assert.Contains(requests, x => x.Path.StartsWith("/odata/Mandanten?$filter=ID%20eq%205"));
        Assert.All(requests, x => Assert.Equal(("Bearer token-7", "tests", "api-1"), (x.Auth, x.Source, x.ApiAuth)));
        Assert.True(started > 0);
        Assert.Equal(started, ended);
    }
}
