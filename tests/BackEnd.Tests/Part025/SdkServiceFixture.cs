using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

namespace BackEnd.Tests.Part025;

/// <summary>
/// Starts the SDK web service stand-in (stubs/SdkService) on 127.0.0.1 with a free port, with
/// the databases, users, tenants, orders, participants and resources below.
/// </summary>
public sealed class SdkServiceFixture : IDisposable
{
    public const string ActivationNo = "AKT-4711";
    public const string ActivationSecret = "s3cret";

    private const string Data = """
    {
      "activation": { "no": "AKT-4711", "secret": "s3cret" },
      "databases": [
        { "ID": 1, "DbName": "Bildung", "KundenNr": 4711, "Bezeichnung": "Bildungswerk", "Anzeigename": "Bildung Süd",
          "_users": [ { "Username": "anna", "Password": "pw-anna" },
                      { "Username": "gast", "Password": "pw-gast", "LoginAllowed": false } ],
          "_mandanten": [
            { "ID": 5, "Name": "Werkstatt", "Unternehmensbezeichnung": "Werkstatt gGmbH", "IstBieterGemeinschaft": false,
              "_auftraege": [ { "ID": 11, "Typ": "AZAV", "Anzeigename": "Umschulung Lager" },
                              { "ID": 12, "Typ": "AZAV", "Anzeigename": "Sprachkurs B1" } ],
              "_teilnehmer": [ { "ID": 100, "Name": { "Vorname": "Lena", "Nachname": "Berg" }, "_auftraege": [11] },
                               { "ID": 101, "Name": { "Vorname": "Omar", "Nachname": "Said" }, "_auftraege": [11, 12] },
                               { "ID": 102, "Name": { "Vorname": "Ida", "Nachname": "Kron" }, "_auftraege": [12] } ],
              "_ressourcen": [ { "ID": 7, "Kürzel": "R1", "Bezeichnung": "Raum 1" },
                               { "ID": 8, "Kürzel": "H1", "Bezeichnung": "Halle 1" } ] },
            { "ID": 6, "Name": "Akademie", "Unternehmensbezeichnung": "Akademie e.V.", "_auftraege": [], "_teilnehmer": [], "_ressourcen": [] } ] },
        { "ID": 2, "DbName": "Archiv", "KundenNr": 4711, "_users": [], "_mandanten": [] }
      ]
    }
    """;

    private readonly Process process;
    private readonly string dataFile = Path.GetTempFileName();

    public string Url { get; }

    public SdkServiceFixture()
    {
        File.WriteAllText(dataFile, Data);
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();

        var start = new ProcessStartInfo("python3") { UseShellExecute = false };
        foreach (var arg in new[] { FindStub("SdkService/sdk_service.py"), "--port", port.ToString(), "--data", dataFile })
            start.ArgumentList.Add(arg);
        process = Process.Start(start)!;

        for (var waited = Stopwatch.StartNew(); ; Thread.Sleep(100))
        {
            if (process.HasExited || waited.Elapsed > TimeSpan.FromSeconds(30))
                throw new InvalidOperationException("SDK stand-in did not start");
            try
            {
                using var probe = new TcpClient();
                probe.Connect(IPAddress.Loopback, port);
                break;
            }
            catch (SocketException) { }
        }
        // Ends with "/" like the production address.
        Url = $"http://127.0.0.1:{port}/";
    }

    /// <summary>Finds stubs/&lt;path&gt; above the test output or above this source file.</summary>
    private static string FindStub(string path, [CallerFilePath] string source = "")
    {
        foreach (var from in new[] { AppContext.BaseDirectory, Path.GetDirectoryName(source)! })
            for (var dir = new DirectoryInfo(from); dir != null; dir = dir.Parent)
            {
                var candidate = Path.Combine(dir.FullName, "stubs", path);
                if (File.Exists(candidate))
                    return candidate;
            }
        throw new FileNotFoundException("stand-in not found", path);
    }

    public void Dispose()
    {
        process.Kill();
        process.WaitForExit();
        process.Dispose();
        File.Delete(dataFile);
    }
}

[CollectionDefinition("SdkService")]
public class SdkServiceCollection : ICollectionFixture<SdkServiceFixture> { }
