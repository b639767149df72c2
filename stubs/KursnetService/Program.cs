// Stand-in for the KURSNET upload service (UploadOpenq, SOAP 1.1), used by the tests of Priletra.openQcat.
// It serves the contract UploadOpenqPortType of Priletra.openQcat over HTTPS at /onlinekurs/ws-kursnet/UploadOpenq:
// testAccess answers that the service is reachable; upload checks the login and the openQCAT catalogue it
// receives (action 1 only validates, action 2 validates and stores it for the user) and answers a bad
// catalogue, a wrong login or an unknown action with a SOAP fault listing the faults; download returns
// what the user stored last. It keeps the catalogues in memory.
// Start: dotnet KursnetService.dll --urls https://127.0.0.1:PORT --User=NAME --Password=SECRET
//        --Kestrel:Certificates:Default:Path=cert.pfx --Kestrel:Certificates:Default:Password=PFXPASSWORD
// Point the client at it: KURSNET_URL=https://127.0.0.1:PORT/onlinekurs/ws-kursnet/UploadOpenq
using System.Collections.Concurrent;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System.Xml.Serialization;
using Priletra.openQcat.KursnetServiceReference;
using Priletra.openQcat.Models.V1_1;
using SoapCore;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddSoapCore();
builder.Services.AddSingleton<UploadOpenqPortType>(new Kursnet(builder.Configuration["User"], builder.Configuration["Password"]));
var app = builder.Build();
((IApplicationBuilder)app).UseSoapEndpoint<UploadOpenqPortType>("/onlinekurs/ws-kursnet/UploadOpenq", new SoapEncoderOptions { MessageVersion = MessageVersion.Soap11 }, SoapSerializer.XmlSerializer);
app.Run();

public class Kursnet(string user, string password) : UploadOpenqPortType
{
    // KURSNET writes phone and fax numbers as +country.area.number
    static readonly Regex Phone = new(@"^\+[0-9]+(\.[0-9]+)+$");
    readonly ConcurrentDictionary<string, byte[]> stored = new();

    public testAccessResponse1 testAccess(testAccessRequest request) =>
        new() { testAccessResponse = new() { @return = "KURSNET-Upload erreichbar" } };

    public uploadResponse1 upload(uploadRequest request)
    {
        var data = request.upload;
        Login(data.userLogin, data.userPassword);
        if (data.action != 1 && data.action != 2)
            throw Fault($"Unbekannte Aktion {data.action} (1 = prüfen, 2 = hochladen).");
        var errors = Check(data.openqData);
        if (errors.Count > 0)
            throw Fault(string.Join("\n", errors));
        if (data.action == 1)
            return new() { uploadResponse = new() { @return = "Der Katalog ist gültig." } };
        stored[data.userLogin] = data.openqData;
        return new() { uploadResponse = new() { @return = "Der Katalog wurde gespeichert." } };
    }

    public downloadResponse1 download(downloadRequest request)
    {
        Login(request.download.userLogin, request.download.userPassword);
        return stored.TryGetValue(request.download.userLogin, out var data)
            ? new() { downloadResponse = new() { @return = data } }
            : throw Fault("Für diesen Zugang ist kein Katalog gespeichert.");
    }

    public Task<testAccessResponse1> testAccessAsync(testAccessRequest request) => Task.FromResult(testAccess(request));
    public Task<uploadResponse1> uploadAsync(uploadRequest request) => Task.FromResult(upload(request));
    public Task<downloadResponse1> downloadAsync(downloadRequest request) => Task.FromResult(download(request));

    void Login(string login, string secret)
    {
        if (login != user || secret != password)
            throw Fault("Benutzername oder Passwort ist falsch.");
    }

    static FaultException Fault(string text) => new(new FaultReason(text), new FaultCode("Client"), null);

    /// <summary>The faults of a catalogue: it must be openQCAT 1.1 with a catalogue id, new or updated services with unique product ids, and phone numbers in KURSNET form.</summary>
    static List<string> Check(byte[] data)
    {
        var errors = new List<string>();
        OPENQCAT catalog;
        XDocument xml;
        try
        {
            xml = XDocument.Load(new MemoryStream(data ?? []));
            catalog = (OPENQCAT)new XmlSerializer(typeof(OPENQCAT)).Deserialize(new MemoryStream(data));
        }
        catch (Exception ex)
        {
            errors.Add("Die Daten sind kein openQCAT-Katalog: " + (ex.InnerException ?? ex).Message);
            return errors;
        }
        if (catalog.version != "1.1")
            errors.Add($"openQCAT-Version '{catalog.version}' wird nicht unterstützt (erwartet 1.1).");
        if (string.IsNullOrWhiteSpace(catalog.HEADER?.CATALOG?.CATALOG_ID))
            errors.Add("HEADER/CATALOG/CATALOG_ID fehlt.");
        var services = new List<string>();
        switch (catalog.Item)
        {
            case typeNEW_CATALOG full:
                services.AddRange((full.SERVICE ?? []).Select(s => s.PRODUCT_ID));
                break;
            case OPENQCATUPDATE_CATALOG update:
                if (string.IsNullOrEmpty(update.seq_number))
                    errors.Add("UPDATE_CATALOG ohne seq_number.");
                services.AddRange((update.NEW ?? []).Select(s => s.PRODUCT_ID));
                services.AddRange((update.DELETE ?? []).Select(s => s.PRODUCT_ID));
                break;
            default:
                errors.Add("Der Katalog enthält weder NEW_CATALOG noch UPDATE_CATALOG.");
                break;
        }
        if (services.Any(string.IsNullOrWhiteSpace))
            errors.Add("Ein SERVICE hat keine PRODUCT_ID.");
        foreach (var twice in services.Where(id => !string.IsNullOrWhiteSpace(id)).GroupBy(id => id).Where(g => g.Count() > 1))
            errors.Add($"PRODUCT_ID '{twice.Key}' kommt mehrfach vor.");
        foreach (var number in xml.Descendants().Where(e => e.Name.LocalName is "PHONE" or "FAX" or "MOBILE"))
            if (!Phone.IsMatch(number.Value))
                errors.Add($"{number.Name.LocalName} '{number.Value}' hat nicht die Form +49.30.1234567.");
        return errors;
    }
}
