/*
 * Wraps the data access server's HTTP endpoints in typed async methods. Each method builds a URI
 * from ServiceAddress and sends a GET or POST through the inherited GetAsync/PostAsync. The reply
 * comes back as a model, a string, a data URI or the unchecked HttpResponseMessage. Failure
 * handling varies by method: some return an error-flagged model or null, the e-invoice and Emaw
 * entry calls throw, and the rest leave the status to the caller. Stream and string overloads of
 * the e-invoice calls decode their input to text and funnel into one private worker each.
 */
using Raldero.connect.core.DataModels;
using Raldero.emaw.Types;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Web;


namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// The access token given to the constructor is handed to BearerHttpClient, and every request
    /// below goes through that base class's GetAsync and PostAsync.
    /// </summary>
    public class QlSpecialDataClient : BearerHttpClient
    {
        /// <summary>
        /// Read once per instance at construction; every endpoint path below starts with '/' and is
        /// appended directly to this value.
        /// </summary>
        public readonly string ServiceAddress = ServiceUrlManager.DataAccessServerUrl;
        /// <summary>
        /// Shared options with JsonExceptionConverter registered, used only when serializing
        /// LogModel data in the two Log overloads; the other methods serialize with defaults or
        /// fresh case-insensitive options.
        /// </summary>
        private JsonSerializerOptions JsonOptions;


        public QlSpecialDataClient(string AccessToken) : base(AccessToken)
        {
            JsonOptions = new JsonSerializerOptions();
            JsonOptions.Converters.Add(new JsonExceptionConverter());
        }


        public async Task<LicenseInfo> GetLicenseInfoAsync(string Appname, string AppVersion)
        {

            string uri = $"{ServiceAddress}/license/info/";

            // A non-success status does not throw; it yields a LicenseInfo with IsError set and
            // the status name, e.g. "Unauthorized", as ErrorMessage.
            var response = await GetAsync($"{uri}?Appname={Appname}&AppVersion={AppVersion}");
            if (!response.IsSuccessStatusCode)
                return new LicenseInfo() { ErrorMessage = response.StatusCode.ToString(), IsError = true };
            var resultString = await (response.Content.ReadAsStringAsync());
            return JsonSerializer.Deserialize<LicenseInfo>(resultString, new JsonSerializerOptions() { PropertyNameCaseInsensitive = true });
        }

        /// <summary>
        /// Posts a single entry to /log/; the response status is not inspected, so only transport
        /// errors or cancellation reach the caller.
        /// </summary>
        public async Task Log(LogModel LogData, CancellationToken cancellationToken)
        {
            string uri = $"{ServiceAddress}/log/";
            var content = new StringContent(JsonSerializer.Serialize(LogData, JsonOptions), new UTF8Encoding(), "application/json");
            var response = await PostAsync(uri, content, cancellationToken);

        }

        /// <summary>
        /// Batch variant used by DataAccessServerTarget for grouped events; the whole sequence is
        /// serialized as one JSON array and posted to /log/batch.
        /// </summary>
        public async Task Log(IEnumerable<LogModel> LogData, CancellationToken cancellationToken)
        {
            string uri = $"{ServiceAddress}/log/batch";
            var content = new StringContent(JsonSerializer.Serialize(LogData, JsonOptions), new UTF8Encoding(), "application/json");
            var response = await PostAsync(uri, content, cancellationToken);

        }




    /// <summary>
    /// Returns null rather than throwing on a non-success status, so callers must null-check; on
    /// success the body is read as a flat JSON object of string pairs.
    /// </summary>
    public async Task<Dictionary<string, string>> GetTokenCompatibilityDictionaryAsync(string Appname, string AppVersion, int DictVersion)
    {


        string uri = $"{ServiceAddress}/tokenizer/dic/";

        var response = await GetAsync($"{uri}?Appname={Appname}&AppVersion={AppVersion}&DictVersion={DictVersion}");
        if (!response.IsSuccessStatusCode)
            return null;
        var resultString = await (response.Content.ReadAsStringAsync());
        return JsonSerializer.Deserialize<Dictionary<string, string>>(resultString, new JsonSerializerOptions() { PropertyNameCaseInsensitive = true });
    }

    [Obsolete("Nutzt den alten Endpunkt auf legacy-server.example. Dieser hat ausgedient.")]
    public async Task<string> GetXRechnungPreviewAsync(string XmlData)
    {


        string uri = $"{ServiceAddress}/xrechnung/preview";

        // The XML is JSON-serialized, so the body is a quoted JSON string, not raw XML; the body
        // text of a successful reply is returned as is.
        var content = new StringContent(JsonSerializer.Serialize(XmlData), new UTF8Encoding(), "application/json");

        var response = await PostAsync(uri, content);
        if (!response.IsSuccessStatusCode)
            return null;
        return await (response.Content.ReadAsStringAsync());
    }


    public async Task<string> GetERechnungPreviewAsync(string XmlData, string OutputFormat)
    {


       return await getERechnungPreviewAsync(XmlData, OutputFormat);
       
    }

    /// <summary>
    /// The stream is copied from its current position into memory and decoded as UTF-8; a leading
    /// byte order mark stays in the string as U+FEFF.
    /// </summary>
    public async Task<string> GetERechnungPreviewAsync(System.IO.Stream Utf8XmlData, string OutputFormat)
    {
        using (var ms = new System.IO.MemoryStream())
        {
            await Utf8XmlData.CopyToAsync(ms);
            var stringContent = Encoding.UTF8.GetString(ms.ToArray());
            return await getERechnungPreviewAsync(stringContent, OutputFormat);
        }
    }


    private async Task<string> getERechnungPreviewAsync(string StringContent, string OutputFormat)
    {


        // OutputFormat becomes the last path segment, e.g. "pdf" gives /e-invoice/preview/pdf,
        // while the XML travels form-urlencoded as FileContent together with a fixed MimeType of
        // text/xml.
        string uri = $"{ServiceAddress}/e-invoice/preview/" + OutputFormat;

        var content = new FormUrlEncodedContent(new[]
            {
           new KeyValuePair<string, string>("FileContent", StringContent),
            new KeyValuePair<string, string>("MimeType", "text/xml")
        });

        var response = await PostAsync(uri, content);
        // Unlike most getters here, failure throws, with the status code and reason phrase in the
        // message.
        if (!response.IsSuccessStatusCode)
            throw new Exception($"Der Server hat beim Erzeugen der Belegvorschau den Fehler {response.StatusCode} zurückgegeben. {response.ReasonPhrase}");

        // The result is always a data URI wrapping the raw bytes in base64, built from the full
        // Content-Type value including parameters, e.g. "data:text/html;
        // charset=utf-8;base64,..."; with no header it falls back to text/html.
        var mediaType = response.Content.Headers.ContentType;
        byte[] result = await response.Content.ReadAsByteArrayAsync();

        if (mediaType != null)
            return $"data:{mediaType};base64,{Convert.ToBase64String(result)}";

        return "data:text/html;base64," + Convert.ToBase64String(result);
    }

    private async Task<string> getXRechnungValidateAsync(string Utf8JsonContent, string MimeType)
    {


        // Unlike the preview, MimeType goes in the query string URL-encoded and the body is sent
        // as JSON.
        string uri = $"{ServiceAddress}/e-invoice/validate?MimeType=" + HttpUtility.UrlEncode(MimeType);

        var content = new StringContent(Utf8JsonContent, new UTF8Encoding(), "application/json");

        var response = await PostAsync(uri, content);
        if (!response.IsSuccessStatusCode)
            throw new Exception($"Der Server hat bei der Validierung den Fehler {response.StatusCode} zurückgegeben. {response.ReasonPhrase}");

        var mediaType = response.Content.Headers.ContentType;
        byte[] result = await response.Content.ReadAsByteArrayAsync();

        // A JSON reply is decoded to plain text using the header's charset, defaulting to UTF-8,
        // and an unknown charset name makes GetEncoding throw; any other type is wrapped as a data
        // URI as in the preview.
        if (mediaType?.MediaType == "application/json")
            return Encoding.GetEncoding(mediaType.CharSet ?? "utf-8").GetString(result);

        if (mediaType != null)
            return $"data:{mediaType};base64,{Convert.ToBase64String(result)}";

        return "data:text/html;base64," + Convert.ToBase64String(result);
    }

    public async Task<string> GetXRechnungValidateAsync(System.IO.Stream Utf8XmlData, string MimeType)
    {
        using (var ms = new System.IO.MemoryStream())
        {
            await Utf8XmlData.CopyToAsync(ms);
            var stringContent = Encoding.UTF8.GetString(ms.ToArray());
            // The decoded XML is JSON-serialized into a quoted string before posting, matching
            // what the string overload sends.
            return await getXRechnungValidateAsync(JsonSerializer.Serialize(stringContent), MimeType);
        }
    }

    public async Task<string> GetXRechnungValidateAsync(string FileContent, string MimeType)
    {


        return await getXRechnungValidateAsync(JsonSerializer.Serialize(FileContent), MimeType);
        
    }



    /// <summary>
    /// The response is returned without a status check, so the caller decides how to treat
    /// failures.
    /// </summary>
    public async Task<HttpResponseMessage> SendErrorReportAsync(ErrorMessage Message)
    {

        string uri = $"{ServiceAddress}/ErrorMessage/send/";

        var content = new StringContent(JsonSerializer.Serialize(Message), new UTF8Encoding(), "application/json");
        return await PostAsync(uri, content);
    }


    public async Task<HttpResponseMessage> SendMrfReportAsync(MrfMessage Message)
    {

        string uri = $"{ServiceAddress}/MrfMessage/send/";

        var content = new StringContent(JsonSerializer.Serialize(Message), new UTF8Encoding(), "application/json");

        return await PostAsync(uri, content);
    }

    public async Task<IEnumerable<EmawEntry>> GetEmawEntries(EmawQuery QueryParameter)
    {

        string uri = $"{ServiceAddress}/EmawMetadata/Entries/";

        var query = new StringContent(JsonSerializer.Serialize(QueryParameter), new UTF8Encoding(), "application/json");

        var response = await PostAsync(uri, query);
        // Only exactly 200 counts as success; every other status, including other 2xx codes such
        // as 204, throws, and 404 gets its own message.
        switch ((int)response.StatusCode)
        {
            case 200:
                string resultString = await (response.Content.ReadAsStringAsync());
                return JsonSerializer.Deserialize<IEnumerable<EmawEntry>>(resultString, new JsonSerializerOptions() { PropertyNameCaseInsensitive = true });
            case 404:
                throw new Exception("Der Nachrichtenserver konnte nicht erreicht werden. Die Seite wurde nicht gefunden (404). Entweder ist der Server vorübergehend nicht erreichbar oder ein Netzwerkgerät verhindern den Zugriff darauf (Firewall oder Proxyserver). Kontaktieren Sie ggf. Ihren Administrator");
            default:
                throw new Exception($"Der Nachrichtenserver konnte nicht erreicht werden. Es wurde der Fehlercode {(int)response.StatusCode} gemeldet. Entweder ist der Server vorübergehend nicht erreichbar oder ein Netzwerkgerät verhindern den Zugriff darauf (Firewall oder Proxyserver). Kontaktieren Sie ggf. Ihren Administrator");
        }

    }

    public async Task<HttpResponseMessage> GetEmawMessageAsync(string EreignisId, string format, CancellationToken CancelToken)
    {

        string uri = $"{ServiceAddress}/EmawMetadata/message";

        // The id and format become path segments, e.g. "42" and "pdf" give
        // /EmawMetadata/message/42/pdf; the response is returned unchecked.
        var resp = await GetAsync($"{uri}/{EreignisId}/{format}", CancelToken);
     
        return resp;
    }

    public async Task<HttpResponseMessage> GetEmawMessagePostAsync(string EmawXml, string format, CancellationToken CancelToken)
    {

        string uri = $"{ServiceAddress}/EmawMetadata/message";

        var content = new StringContent(JsonSerializer.Serialize(EmawXml), new UTF8Encoding(), "application/json");
        // Posts the XML as a JSON string to /EmawMetadata/message/custom/{format} and returns the
        // response unchecked.
        var resp = await PostAsync($"{uri}/custom/{format}", content, CancelToken);
       
        return resp;
    }



    public async Task<ResourceCheckResult> GetResourceReservationAsync(int ResourceId, int RessourcenZuweisungId)
    {

        string uri = $"{ServiceAddress}/ResourceCheck/Reservation/";

        var response = await GetAsync($"{uri}?ResourceId={ResourceId}&RessourcenZuweisungId={RessourcenZuweisungId}");
        // A failed status returns a ResourceCheckResult with IsError set and the status name as
        // ErrorMessage instead of throwing.
        if (!response.IsSuccessStatusCode)
            return new ResourceCheckResult() { ErrorMessage = response.StatusCode.ToString(), IsError = true };
        var resultString = await (response.Content.ReadAsStringAsync());
        return JsonSerializer.Deserialize<ResourceCheckResult>(resultString, new JsonSerializerOptions() { PropertyNameCaseInsensitive = true });
    }


    public async Task<ResourceCheckResult> GetResourceAvailabilityAsync(int ResourceId, int? RessourcenZuweisungId = null)
    {

        string uri = $"{ServiceAddress}/ResourceCheck/Availability/?ResourceId={ResourceId}";

        // The assignment id is appended only when given, e.g. ResourceId 5 alone yields
        // ?ResourceId=5, and with 7 it yields ?ResourceId=5&RessourcenZuweisungId=7.
        if (RessourcenZuweisungId != null)
            uri += $"&RessourcenZuweisungId={RessourcenZuweisungId}";

        var response = await GetAsync(uri);
        if (!response.IsSuccessStatusCode)
            return new ResourceCheckResult() { ErrorMessage = response.StatusCode.ToString(), IsError = true };
        var resultString = await (response.Content.ReadAsStringAsync());
        return JsonSerializer.Deserialize<ResourceCheckResult>(resultString, new JsonSerializerOptions() { PropertyNameCaseInsensitive = true });
    }


    public async Task StartCheckBookingAsync(int ResourceId, int AssignmentId)
    {

        string uri = $"{ServiceAddress}/ResourceCheck/Book/?ResourceId={ResourceId}&AssignmentId={AssignmentId}";

        var response = await GetAsync(uri);
        // EnsureSuccessStatusCode throws HttpRequestException on any non-2xx status; on success
        // the body is ignored.
        response.EnsureSuccessStatusCode();
       
    }


    public async Task StartCheckResourceAsync(int ResourceId)
    {

        string uri = $"{ServiceAddress}/ResourceCheck/Resource/?ResourceId={ResourceId}";

        var response = await GetAsync(uri);
        // Same pattern as StartCheckBookingAsync, without an assignment id.
        response.EnsureSuccessStatusCode();

    }



}
}
