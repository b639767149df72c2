/*
 * Prepares the SDK web service for the data-access tests. It writes the JSON data below to a
 * temporary file, picks a free port, starts the service script under python3 with both, and
 * exposes the base URL. xUnit creates one instance for the whole "SdkService" collection, so every
 * test there sees the same databases and each other's changes. Dispose ends the process and
 * removes the file.
 */
using System.Diagnostics;

namespace BackEnd.Tests.Part025;

/// <summary>
/// Starts the SDK web service stand-in (stubs/SdkService) on 127.0.0.1 with a free port, with
/// the databases, users, tenants, orders, participants and resources below.
/// </summary>
public sealed class SdkServiceFixture : IDisposable
{
    /// <summary>
    /// These two values must match the "activation" object in Data, which is what GetDatenbanken is
    /// checked against.
    /// </summary>
    public const string ActivationNo = "AKT-4711";
    public const string ActivationSecret = "s3cret";

    /// <summary>
    /// User "gast" has LoginAllowed false and the "Archiv" database has no users or tenants, so
    /// these cases are available to tests as well.
    /// </summary>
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
        var port = StandInProcess.FreePort();

        process = StandInProcess.Start("python3", [StandInProcess.FindStub("SdkService/sdk_service.py"), "--port", port.ToString(), "--data", dataFile], port);
        // Ends with "/" like the production address.
        Url = $"http://127.0.0.1:{port}/";
    }

    public void Dispose()
    {
        // The process is killed and awaited before the data file is deleted, so the file is
        // removed only after the process has exited.
        process.Kill();
        process.WaitForExit();
        process.Dispose();
        File.Delete(dataFile);
    }
}

/// <summary>
/// Binds the "SdkService" collection name used by SdkDataAccessTests to this fixture; xUnit does
/// not run tests of one collection in parallel.
/// </summary>
[CollectionDefinition("SdkService")]
public class SdkServiceCollection : ICollectionFixture<SdkServiceFixture> { }
