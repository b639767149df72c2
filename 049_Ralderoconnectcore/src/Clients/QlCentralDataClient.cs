/*
 * Wraps HTTP calls to a central server for report definitions, document definitions, Ablaufplanung
 * templates, and VorlagenManager and EigeneSeite templates. Each URL is built from ServiceAddress
 * plus a resource path and a query string assembled by hand. All requests go through the GetAsync,
 * PostAsync and PutAsync methods reached on this instance, with the access token handed to the
 * BearerHttpClient base in the constructor. Read methods deserialize the JSON body into the
 * caller's type T, or return default or an empty array when the status is not successful. Write
 * methods send either a JSON body or multipart form data, then read a boolean flag such as
 * updateSuccessful or uploadSuccessful from the JSON reply. The download methods take complete
 * URLs from the caller rather than building them from ServiceAddress.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Web;
using Raldero.connect.core;
using Raldero.connect.core.DataModels;

namespace Raldero.connect.core.Clients;

/// <summary>
/// Client für den Zugriff auf den QL.connect Central Server
/// </summary>
public class QlCentralDataClient : BearerHttpClient
{
    /// <summary>
    /// Die Adresse des Serverdienstes
    /// </summary>
    readonly string ServiceAddress =
        ServiceUrlManager.CentralServerUrl;

    /// <summary>
    /// Only forwards the token to the base class. ServiceAddress is a field initializer, so
    /// ServiceUrlManager.CentralServerUrl is read once per instance when the object is created, not
    /// on every request.
    /// </summary>
    public QlCentralDataClient( string AccessToken ) : base( AccessToken )
    {
    }

    #region Report Definitions

    /// <summary>
    /// Lädt die aktuelle Druckformulardefinition für die angegebene Dokument- und Druckart ab.
    /// </summary>
    /// <param name="AppVersion">Die kurze Versionsangabe im SemVer 2.0 Standard (zB. "1.1.001")</param>
    /// <returns>Eine ReportDefinition</returns>
    public async Task<T> GetReportDefinitionAsync<T>( string AppVersion, int PrintDocumentEnum, int? PrintDocumentId = null, int CachedId = 0 )
    {
        // Stays default(T) (null for reference types) unless a successful response is
        // deserialized, so callers must handle a missing definition as null rather than as an
        // exception.
        T result = default( T );

        // Service-URL zusammenstellen
        var url =
                    $"{ServiceAddress}/report/{AppVersion}/{PrintDocumentEnum}";

        // ggfs Parameter anfügen
        string qs = null;
        // RequestedSubId is optional and carries its own trailing '&' so that CacheId can always
        // be appended after it.
        if( PrintDocumentId != null )
            qs =
                $"RequestedSubId={PrintDocumentId.Value}&";

        // Appending to a null string in C# treats null as empty, so qs is always at least
        // "CacheId=…". For example, PrintDocumentId 7 and CachedId 0 give
        // "RequestedSubId=7&CacheId=0", while a null PrintDocumentId gives "CacheId=0".
        qs +=
                $"CacheId={CachedId}";

        // daten abrufen
        Debug.Print( "URL: " + url + "?" + qs );
        var res =
                await this.GetAsync( url + "?" + qs );

        // Any non-success status (including a server-side miss for this version and enum) ends
        // here with default(T) and no exception; transport failures still throw from GetAsync.
        if( !res.IsSuccessStatusCode )
            return result;

        var reportstream = await res.Content.ReadAsStreamAsync();

        // The body is expected to be JSON matching T with the serializer's default
        // (case-sensitive) property matching; a body of "null" also yields default(T).
        result =
                    await System.Text.Json.JsonSerializer.DeserializeAsync<T>( reportstream );

        return result;
    }

    /// <summary>
    /// Fetches each given URL in order and collects one stream per URL, so the returned array has
    /// the same length and order as Urls.
    /// </summary>
    public async Task<MemoryStream[]> DownloadReportDefinitionAsync( string[] Urls )
    {
        List<MemoryStream> StreamList =
            new();

        foreach( var url in Urls )
        {
            // daten abrufen
            var response =
                        await this.GetAsync( url );

            // A failed request throws HttpRequestException here, which aborts the whole loop;
            // streams already collected are not returned to the caller.
            response.EnsureSuccessStatusCode();

            Stream responseStream =
                await response.Content.ReadAsStreamAsync();

            // The content stream is cast directly rather than copied, so the element type of the
            // array depends on the stream type HttpContent hands back.
            var memoryStream =
                        (MemoryStream)responseStream;

            StreamList.Add( memoryStream );
        }

        return StreamList.ToArray();
    }

    /// <summary>
    /// Creates a new report definition for the given enum via POST. Metadata travels in the query
    /// string and the definition itself in the JSON body. Returns the server's uploadSuccessful
    /// flag, or false when the status is not successful.
    /// </summary>
    public async Task<bool> AddReportAsync( string StartVersion, string EndVersion, int PrintDocumentEnum, int? PrintDocumentId, string Name, string PrintDocumentDescription, string QlNavPath, string ReportType, bool IsDefault, bool PublishImmediately, string PropertiesJson, string Data, CancellationToken cancellationToken = default )
    {
        // Service-URL zusammenstellen
        var url =
                    $"{ServiceAddress}/report/{PrintDocumentEnum}";

        // QueryString Parameter
        var queryList =
                    new List<string>();

        // Version bounds are optional and only sent when non-empty, so an unbounded range is
        // expressed by omitting the parameter rather than sending an empty value.
        if( !string.IsNullOrEmpty( StartVersion ) )
            queryList.Add(
                "AppVersionStart=" + StartVersion );

        if( !string.IsNullOrEmpty( EndVersion ) )
            queryList.Add(
                "AppVersionEnd=" + EndVersion );

        if( PrintDocumentId is not null )
            queryList.Add(
                $"RequestedSubId={PrintDocumentId.Value}" );

        // Name, QlNavPath and ReportType are always sent, even when null or empty; UrlEncode turns
        // null into an empty value, so the server sees "Name=".
        queryList.Add(
                "Name=" + System.Web.HttpUtility.UrlEncode( Name ) );

        if( !string.IsNullOrEmpty( PrintDocumentDescription ) )
            queryList.Add(
                "Description=" + System.Web.HttpUtility.UrlEncode( PrintDocumentDescription ) );

        queryList.Add(
                "QlNavPath=" + System.Web.HttpUtility.UrlEncode( QlNavPath ) );

        queryList.Add(
                "ReportType=" + System.Web.HttpUtility.UrlEncode( ReportType ) );

        // Interpolating a bool yields "True" or "False", so the server receives capitalized
        // literals, for example "IsDefault=True&PublishImmediately=False".
        queryList.Add(
                $"IsDefault={IsDefault}" );

        queryList.Add(
                $"PublishImmediately={PublishImmediately}" );

        if( !string.IsNullOrEmpty( PropertiesJson ) )
            queryList.Add(
                "Properties=" + System.Web.HttpUtility.UrlEncode( PropertiesJson ) );

        // Joins the collected parameters without a trailing '&'. With only the mandatory ones
        // present, the query starts with "Name=".
        var query =
                    string.Join( "&", queryList );

        // Serialisierung der Druckformulardefinition
        var dataString =
                    System.Text.Json.JsonSerializer.Serialize( Data );

        var content =
                    new StringContent( dataString, new UTF8Encoding(), "application/json" );

        var response =
                    await this.PostAsync( url + "?" + query, content, cancellationToken );

        if( !response.IsSuccessStatusCode )
            return false;

        var responsestream =
                    await response.Content.ReadAsStreamAsync();

        var json =
                    await JsonDocument.ParseAsync( responsestream );

        // GetProperty throws KeyNotFoundException if the reply lacks uploadSuccessful, and
        // GetBoolean throws if the value is not true or false, so a successful status with an
        // unexpected body surfaces as an exception rather than as false.
        var result =
                    json.RootElement.GetProperty( "uploadSuccessful" ).GetBoolean();

        return result;
    }

    /// <summary>
    /// Aendert eine bestehende Druckformulardefinition.
    /// </summary>
    public async Task<bool> UpdateReportAsync( int Id, string StartVersion, string EndVersion, string Name, string PrintDocumentDescription, string QlNavPath, string ReportType, bool IsDefault, bool PublishImmediately, string PropertiesJson, string Data, CancellationToken cancellationToken = default )
    {
        // Service-URL zusammenstellen
        var url =
                    $"{ServiceAddress}/report/{Id}";

        // QueryString Parameter
        var queryList =
                    new List<string>();

        if( !string.IsNullOrEmpty( StartVersion ) )
            queryList.Add(
                "AppVersionStart=" + StartVersion );

        if( !string.IsNullOrEmpty( EndVersion ) )
            queryList.Add(
                "AppVersionEnd=" + EndVersion );

        queryList.Add(
                "Name=" + System.Web.HttpUtility.UrlEncode( Name ) );

        if( !string.IsNullOrEmpty( PrintDocumentDescription ) )
            queryList.Add(
                "Description=" + System.Web.HttpUtility.UrlEncode( PrintDocumentDescription ) );

        queryList.Add(
                "QlNavPath=" + System.Web.HttpUtility.UrlEncode( QlNavPath ) );

        queryList.Add(
                "ReportType=" + System.Web.HttpUtility.UrlEncode( ReportType ) );

        queryList.Add(
                $"IsDefault={IsDefault}" );

        // The same flag that AddReportAsync sends as PublishImmediately is sent here under the key
        // Published.
        queryList.Add(
                $"Published={PublishImmediately}" );

        if( !string.IsNullOrEmpty( PropertiesJson ) )
            queryList.Add(
                "Properties=" + System.Web.HttpUtility.UrlEncode( PropertiesJson ) );

        var query =
                    string.Join( "&", queryList );

        // Serialisierung der Druckformulardefinition
        var dataString =
                    System.Text.Json.JsonSerializer.Serialize( Data ?? string.Empty );

        var content =
                    new StringContent( dataString, new UTF8Encoding(), "application/json" );

        var response =
                    await this.PutAsync( url + "?" + query, content, cancellationToken );

        if( !response.IsSuccessStatusCode )
            return false;

        var responsestream =
                    await response.Content.ReadAsStreamAsync();

        var json =
                    await JsonDocument.ParseAsync( responsestream );

        // Update replies are read from updateSuccessful, not uploadSuccessful; a missing property
        // throws here as in AddReportAsync.
        var result =
                    json.RootElement.GetProperty( "updateSuccessful" ).GetBoolean();

        return result;
    }

    #endregion Report Definitions

    #region Document Definitions

    /// <summary>
    /// Same flow as GetReportDefinitionAsync, but the definition is addressed by a string
    /// identifier and no sub-id is supported. The query string is therefore always just CacheId.
    /// For example, CachedId 3 gives "…/document/{AppVersion}/{DocumentIdenitifier}?CacheId=3".
    /// </summary>
    public async Task<T> GetDocumentDefinitionAsync<T>( string AppVersion, string DocumentIdenitifier, int CachedId = 0 )
    {
        T result = default( T );

        // Service-URL zusammenstellen
        var url =
                    $"{ServiceAddress}/document/{AppVersion}/{DocumentIdenitifier}";

        // ggfs Parameter anfügen
        string qs = null;

        // qs starts as null, so += produces exactly "CacheId=…" with no leading separator.
        qs +=
                $"CacheId={CachedId}";

        // daten abrufen
        Debug.Print( "URL: " + url + "?" + qs );
        var res =
                await this.GetAsync( url + "?" + qs );

        // As in the report variant, an unsuccessful status yields default(T) instead of an
        // exception.
        if( !res.IsSuccessStatusCode )
            return result;

        var reportstream = await res.Content.ReadAsStreamAsync();

        result =
                    await System.Text.Json.JsonSerializer.DeserializeAsync<T>( reportstream );

        return result;
    }

    /// <summary>
    /// Same loop as DownloadReportDefinitionAsync: one stream per URL in input order, and the first
    /// non-success status throws and discards the rest.
    /// </summary>
    public async Task<MemoryStream[]> DownloadDocumentDefinitionAsync( string[] Urls )
    {
        List<MemoryStream> StreamList =
            new();

        foreach( var url in Urls )
        {
            // daten abrufen
            var response =
                        await this.GetAsync( url );

            // Throws HttpRequestException on the first failing URL; no partial array is returned.
            response.EnsureSuccessStatusCode();

            Stream responseStream =
                await response.Content.ReadAsStreamAsync();

            // The content stream is cast, not copied, exactly as in DownloadReportDefinitionAsync.
            var memoryStream =
                        (MemoryStream)responseStream;

            StreamList.Add( memoryStream );
        }

        return StreamList.ToArray();
    }

    #endregion Document Definitions

    #region Ablaufplanung Templates

    /// <summary>
    /// Ruft einen angegebenen Vorlagensatz aus den LUV Templates ab.
    /// </summary>
    public async Task<T> GetAblaufplanungTemplateAsync<T>( string appVersion, int auftragstypEnum )
    {
        // Unlike the report and document routes, the version travels in the query string and the
        // enum in the path; appVersion is inserted without URL encoding.
        var url =
                    $"{ServiceAddress}/Templates/AblaufplanungTn/{auftragstypEnum}?appVersion={appVersion}";

        var res =
                    await this.GetAsync( url );

        // Unsuccessful status returns default(T) without reading the body.
        if( !res.IsSuccessStatusCode )
            return default;

        var stream =
                    await res.Content.ReadAsStreamAsync();

        // An empty body is treated as "no template", which avoids handing a zero-length stream to
        // the JSON deserializer, where it would throw.
        if( stream.Length == 0 )
            return default;

        // With a non-empty body, deserialization errors propagate as JsonException to the caller.
        var Template =
                    await JsonSerializer.DeserializeAsync<T>( stream );

        return Template;
    }

    /// <summary>
    /// Creates an Ablaufplanung template via POST with appVersion, name and optional description in
    /// the query and data as the raw JSON body. Returns the new template's Guid, or null when the
    /// status fails or the reply reports no success.
    /// </summary>
    public async Task<Guid?> AddAblaufplanungTemplateAsync( string appVersion, int auftragstypEnum, string name, string description, string data, CancellationToken cancellationToken = default )
    {
        var url =
                    $"{ServiceAddress}/Templates/AblaufplanungTn/{auftragstypEnum}";

        // QueryString Parameter
        var queryList =
                    new List<string>
                    {
                        "appVersion=" + appVersion,
                        "name=" + System.Web.HttpUtility.UrlEncode( name )
                    };

        // Description is the only optional parameter; appVersion and name are always present, and
        // name is URL-encoded while appVersion is not.
        if( !string.IsNullOrEmpty( description ) )
            queryList.Add(
                "description=" + System.Web.HttpUtility.UrlEncode( description ) );

        var query =
                    string.Join( "&", queryList );

        // Unlike AddReportAsync, data is sent as-is, so it must already be a JSON document rather
        // than a string to be wrapped.
        var content =
                    new StringContent( data, new UTF8Encoding(), "application/json" );

        var response =
                    await this.PostAsync( url + "?" + query, content, cancellationToken );

        if( response.IsSuccessStatusCode )
        {
            var responsestream =
                        await response.Content.ReadAsStreamAsync();

            var json =
                        await JsonDocument.ParseAsync( responsestream );

            // The reply may carry either flag name: updateSuccessful is used when present,
            // otherwise uploadSuccessful is required, and GetProperty throws KeyNotFoundException
            // if neither exists.
            var success =
                json.RootElement.TryGetProperty( "updateSuccessful", out var tempEl )
                    ? tempEl.GetBoolean()
                    : json.RootElement.GetProperty( "uploadSuccessful" ).GetBoolean();

            if( success )
            {
                // Only on success is the nested path template.id read. GetGuid throws
                // FormatException if the value is not a GUID string, and missing properties throw
                // KeyNotFoundException.
                tempEl =
                    json.RootElement.GetProperty( "template" );

                tempEl =
                    tempEl.GetProperty( "id" );

                return tempEl.GetGuid();
            }
        }
        else
        {
            var result =
                        await response.Content.ReadAsStringAsync();
        }

        // Reached when the status failed or the success flag was false; both cases collapse into
        // null, so the caller cannot tell them apart.
        return null;
    }

    /// <summary>
    /// Updates an existing Ablaufplanung template addressed by its Guid via PUT. The Auftragstyp
    /// moves from the path into the query as auftragstyp. Returns updateSuccessful, or false on a
    /// non-success status.
    /// </summary>
    public async Task<bool> UpdateAblaufplanungTemplateAsync( Guid Id, int auftragstypEnum, string name, string description, string data, CancellationToken cancellationToken = default )
    {
        var url =
                    $"{ServiceAddress}/Templates/AblaufplanungTn/{Id}";

        // QueryString Parameter
        var queryList =
                    new List<string>
                    {
                        "name=" + System.Web.HttpUtility.UrlEncode( name ),
                        $"auftragstyp={auftragstypEnum}"
                    };

        // As in the add method, description is sent only when non-empty, so an existing
        // description cannot be cleared through this call.
        if( !string.IsNullOrEmpty( description ) )
            queryList.Add(
                "description=" + System.Web.HttpUtility.UrlEncode( description ) );

        var query =
                    string.Join( "&", queryList );

        var content =
                    new StringContent( data, new UTF8Encoding(), "application/json" );

        var response =
                    await this.PutAsync( url + "?" + query, content, cancellationToken );

        if( response.IsSuccessStatusCode )
        {
            var responsestream =
                        await response.Content.ReadAsStreamAsync();

            var json =
                        await JsonDocument.ParseAsync( responsestream );

            // Only updateSuccessful is accepted here; the uploadSuccessful fallback used by the
            // add method does not apply, and a missing property throws.
            var success =
                        json.RootElement.GetProperty( "updateSuccessful" )
                            .GetBoolean();

            return success;
        }

        return false;
    }

    #endregion Ablaufplanung Templates

    #region VorlagenManager Templates

    /// <summary>
    /// Eine Sammlung von Vorlagen, die der Vorlagenmanager oder graphische Manager verwenden können.
    /// </summary>
    /// <param name="appVersion">Version des aufrufenden Programms, der älteste Version der Vorlage wird zurückgegeben.</param>
    /// <param name="usageType">1 = Dokumentvorlagen; 2 = EigeneSeiten.</param>
    /// <param name="auftragstyp">Filter.</param>
    /// <param name="luvTyp">Filter.</param>
    /// <param name="aghBerichtTyp">Filter.</param>
    /// <param name="subIdentifier">Filter.</param>
    public async Task<T[]> GetVorlagenManagerVorlagenAsync<T>( string appVersion, int usageType, int? auftragstyp = null, int? luvTyp = null, int? aghBerichtTyp = null, string subIdentifier = null ) where T : RemoteTemplateModelBase
    {
        //Route = "VorlagenManagerVorlagen/{usageType}"

        var url =
            $"{ServiceAddress}/Templates/VorlagenManagerVorlagen/{usageType}";

        // QueryString Parameter
        var queryList =
            new List<string>();

        // A null appVersion is omitted, but an empty string is still sent as "appVersion=", unlike
        // subIdentifier, which is skipped when empty.
        if( appVersion != null )
            queryList.Add(
                "appVersion=" + System.Web.HttpUtility.UrlEncode( appVersion ) );

        if( auftragstyp.HasValue )
            queryList.Add(
                $"auftragstyp={auftragstyp.Value}" );

        if( luvTyp.HasValue )
            queryList.Add(
                $"luvTyp={luvTyp.Value}" );

        if( aghBerichtTyp.HasValue )
            queryList.Add(
                $"aghBerichtTyp={aghBerichtTyp.Value}" );

        if( !string.IsNullOrEmpty( subIdentifier ) )
            queryList.Add(
                "subIdentifier=" + System.Web.HttpUtility.UrlEncode( subIdentifier ) );

        // For example, appVersion "1.1.001" and auftragstyp 3 yield
        // "appVersion=1.1.001&auftragstyp=3". With no filters the query is empty and the URL ends
        // in a bare '?'.
        var query =
            string.Join( "&", queryList );

        var response =
            await this.GetAsync( url + "?" + query );

        // Failures and empty bodies both give an empty array, so callers can iterate the result
        // without a null check on those paths.
        if( !response.IsSuccessStatusCode )
            return Array.Empty<T>();

        var stream =
            await response.Content.ReadAsStreamAsync();

        if( stream.Length == 0 )
            return Array.Empty<T>();

        // A body containing the JSON literal null deserializes to a null array, which is returned
        // as is.
        var result =
            await JsonSerializer.DeserializeAsync<T[]>( stream );

        return result;
    }

    /// <summary>
    /// Erlaubt das Hinzufügen einer neuen Vorlage im VorlagenManager.
    /// </summary>
    /// <param name="appVersion">Die Programmversion des Aufrufenden.</param>
    /// <param name="usageType">1 = Dokumentvorlagen; 2 = EigeneSeiten.</param>
    /// <param name="name">Name der Vorlage, muss eindeutig pro Vorlagentyp und Dateityp sein.</param>
    /// <param name="description">Optionaler Beschreibungstext.</param>
    /// <param name="data">Die Vorlage als stringifierter JSON-String.</param>
    /// <param name="fileStream">Der Stream der QlXl Excelvorlage</param>
    /// <param name="fileName">Der Dateiname der QlXl Excelvorlage</param>
    /// <param name="contentType">Die Dateieigenschaft der QlXl Excelvorlage</param>
    /// <param name="navigationPath">Optionaler Navigationspfad.</param>
    /// <param name="auftragstyp">Optionaler Typfilter.</param>
    /// <param name="luvTyp">Optionaler Typfilter.</param>
    /// <param name="AGHBerichtTyp">Optionaler Typfilter.</param>
    /// <param name="subIdentifier">Optionaler Identifikationscode als Text.</param>
    /// <param name="cancellationToken">Optionale Möglichkeit, den Request abzubrechen.</param>
    /// <returns>Null bei Fehler, ansonsten die ID des neuen Eintrags.</returns>
    public async Task<(Guid? TemplateId, string ErrorMessage)> AddVorlagenManagerTemplateAsync( string appVersion, int usageType, string name, string description, string data, Stream fileStream, string fileName, string contentType, string navigationPath = null, int? auftragstyp = null, int? luvTyp = null, int? AGHBerichtTyp = null, string subIdentifier = null, CancellationToken cancellationToken = default )
    {
        //Route = "VorlagenManagerVorlagen/{usageType}/{applicationType}"

        var url =
            $"{ServiceAddress}/Templates/VorlagenManagerVorlagen/{usageType}";

        // QueryString Parameter
        var queryList =
            new List<string>() { "appVersion=" + HttpUtility.UrlEncode( appVersion ), };

        var query =
            string.Join( "&", queryList );

        // Disposing the form at the end of the method also disposes every part added to it,
        // including the StreamContent and with it the caller's fileStream. The caller gives up the
        // stream when calling.
        using var formData =
            new MultipartFormDataContent();

        // Name, Description and Data fall back to empty strings so these three parts are always
        // present; only Data carries an application/json content type.
        formData.Add( new StringContent( name ?? string.Empty, Encoding.UTF8 ), "Name" );
        formData.Add( new StringContent( description ?? string.Empty, Encoding.UTF8 ), "Description" );
        formData.Add( new StringContent( data ?? string.Empty, Encoding.UTF8, "application/json" ), "Data" );

        // Optional parts are added only when set, so the server sees an absent field rather than
        // an empty one for NavigationPath, Auftragstyp, LuvTyp, AGHBerichtTyp and SubIdentifier.
        if( !string.IsNullOrEmpty( navigationPath ) )
            formData.Add( new StringContent( navigationPath, Encoding.UTF8 ), "NavigationPath" );

        if( auftragstyp.HasValue )
            formData.Add( new StringContent( auftragstyp.Value.ToString(), Encoding.UTF8 ), "Auftragstyp" );

        if( luvTyp.HasValue )
            formData.Add( new StringContent( luvTyp.Value.ToString(), Encoding.UTF8 ), "LuvTyp" );

        if( AGHBerichtTyp.HasValue )
            formData.Add( new StringContent( AGHBerichtTyp.Value.ToString(), Encoding.UTF8 ), "AGHBerichtTyp" );

        if( !string.IsNullOrEmpty( subIdentifier ) )
            formData.Add( new StringContent( subIdentifier, Encoding.UTF8 ), "SubIdentifier" );


        // The file part is added unconditionally, so fileStream is required here; StreamContent
        // throws ArgumentNullException for a null stream.
        var fileContent =
            new StreamContent( fileStream );

        // A blank contentType falls back to application/octet-stream; a non-blank value must be a
        // valid media type, otherwise MediaTypeHeaderValue throws FormatException.
        fileContent.Headers.ContentType =
            new MediaTypeHeaderValue( string.IsNullOrWhiteSpace( contentType )
                ? "application/octet-stream"
                : contentType );

        // fileName becomes the filename in the part's Content-Disposition header under the form
        // field "File".
        formData.Add( fileContent, "File", fileName );

        // post query
        var result =
            await this.PostAsync( url + "?" + query, formData, cancellationToken );

        if( result.IsSuccessStatusCode )
        {
            var responseStream =
                await result.Content.ReadAsStreamAsync( cancellationToken );

            var json =
                await JsonDocument.ParseAsync( responseStream, cancellationToken: cancellationToken );

            // This add route reports success through updateSuccessful, not uploadSuccessful; a
            // missing property throws KeyNotFoundException.
            var tempElement =
                json.RootElement.GetProperty( "updateSuccessful" );

            var isSuccess =
                tempElement.GetBoolean();

            if( isSuccess == true )
            {
                // On success the new id is taken from template.id, and GetGuid throws if it is not
                // a GUID string.
                tempElement =
                    json.RootElement.GetProperty( "template" );

                tempElement =
                    tempElement.GetProperty( "id" );

                return (tempElement.GetGuid(), null);
            }
        }

        // Reached both for a non-success status and for a success status whose flag is false. In
        // each case the raw body is handed back as the error message with a null id.
        var rawContent =
            await result.Content.ReadAsStringAsync( cancellationToken );

        return (null, rawContent);
    }

    /// <summary>
    /// Replaces an existing VorlagenManager template addressed by its Guid via PUT, using the same
    /// multipart layout as the add method. Returns (updateSuccessful, null) on a successful status,
    /// or (false, raw body) otherwise.
    /// </summary>
    public async Task<ValueTuple<bool, string>> UpdateVorlagenManagerTemplateAsync( Guid id, int usageType, string name, string description, string data, Stream fileStream, string fileName, string contentType, string navigationPath = null, int? auftragstyp = null, int? luvTyp = null, int? AGHBerichtTyp = null, string subIdentifier = null, CancellationToken cancellationToken = default )
    {
        //Route = "VorlagenManagerVorlagen/{key}/{usageType}"

        var url =
            $"{ServiceAddress}/Templates/VorlagenManagerVorlagen/{id}";

        // QueryString Parameter
        var queryList =
            new List<string>() { $"usageType={usageType}" };

        var query =
            string.Join( "&", queryList );

        // As in the add method, disposing the form disposes fileStream too, and the file part is
        // always sent, so a stream is required even when only metadata changes.
        using var formData =
            new MultipartFormDataContent();

        formData.Add( new StringContent( name ?? string.Empty, Encoding.UTF8 ), "Name" );
        formData.Add( new StringContent( description ?? string.Empty, Encoding.UTF8 ), "Description" );
        formData.Add( new StringContent( data ?? string.Empty, Encoding.UTF8, "application/json" ), "Data" );

        if( !string.IsNullOrEmpty( navigationPath ) )
            formData.Add( new StringContent( navigationPath, Encoding.UTF8 ), "NavigationPath" );

        if( auftragstyp.HasValue )
            formData.Add( new StringContent( auftragstyp.Value.ToString(), Encoding.UTF8 ), "Auftragstyp" );

        if( luvTyp.HasValue )
            formData.Add( new StringContent( luvTyp.Value.ToString(), Encoding.UTF8 ), "LuvTyp" );

        if( AGHBerichtTyp.HasValue )
            formData.Add( new StringContent( AGHBerichtTyp.Value.ToString(), Encoding.UTF8 ), "AGHBerichtTyp" );

        if( !string.IsNullOrEmpty( subIdentifier ) )
            formData.Add( new StringContent( subIdentifier, Encoding.UTF8 ), "SubIdentifier" );

        var fileContent =
            new StreamContent( fileStream );

        fileContent.Headers.ContentType =
            new MediaTypeHeaderValue( string.IsNullOrWhiteSpace( contentType )
                ? "application/octet-stream"
                : contentType );

        formData.Add( fileContent, "File", fileName );

        // post query
        var response =
            await this.PutAsync( url + "?" + query, formData, cancellationToken );

        // A non-success status returns the raw body as the message without parsing it as JSON.
        if( !response.IsSuccessStatusCode )
        {
            var result =
                await response.Content.ReadAsStringAsync( cancellationToken );
            
            return (false, result);
        }

        var responseStream =
            await response.Content.ReadAsStreamAsync( cancellationToken );

        var json =
            await JsonDocument.ParseAsync( responseStream, cancellationToken: cancellationToken );

        // On a successful status the flag alone decides the result. A false flag gives (false,
        // null), with no message, unlike the failed-status path.
        var tempElement =
            json.RootElement.GetProperty( "updateSuccessful" );

        var isSuccess =
            tempElement.GetBoolean();

        return (isSuccess, null);
    }

    /// <summary>
    /// Laden der Vorlagendefinition als QlXl-MemoryStream
    /// </summary>
    public async Task<MemoryStream> DownloadTemplateDocumentAsync( string url, CancellationToken cancellationToken = default )
    {
        //Route = "VorlagenManagerVorlagen/{key}/{usageType}/QlXl"

        var response =
            await this.GetAsync( url, cancellationToken );

        // Throws HttpRequestException on a non-success status, so a returned stream always holds a
        // successful body.
        response.EnsureSuccessStatusCode();

        var memoryStream =
            new MemoryStream();

        // The network stream is disposed when the method exits; only the MemoryStream copy
        // outlives the call.
        await using var responseStream =
            await response.Content.ReadAsStreamAsync( cancellationToken );

        await responseStream.CopyToAsync( memoryStream, cancellationToken );

        // Rewinds after copying, since CopyToAsync leaves the position at the end and a reader
        // would otherwise see zero bytes.
        memoryStream.Position = 0;

        return memoryStream;
    }

    #endregion VorlagenManager Templates


    #region EigeneSeite Templates

    /// <summary>
    /// Same query building and fallbacks as GetVorlagenManagerVorlagenAsync on the EigeneSeiten
    /// route, with only auftragstyp and aghBerichtTyp as filters.
    /// </summary>
    public async Task<T[]> GetEigeneSeiteTemplatesAsync<T>( string appVersion, int usageType, int? auftragstyp = null, int? aghBerichtTyp = null ) where T : RemoteTemplateModelBase
    {
        // Route = "EigeneSeiten/{usageType}"

        var url =
            $"{ServiceAddress}/Templates/EigeneSeiten/{usageType}";

        // QueryString Parameter
        var queryList =
            new List<string>();

        // As in the VorlagenManager variant, a null appVersion is omitted and an empty one is sent
        // as "appVersion=".
        if( appVersion != null )
            queryList.Add(
                "appVersion=" + System.Web.HttpUtility.UrlEncode( appVersion ) );

        if( auftragstyp.HasValue )
            queryList.Add(
                $"auftragstyp={auftragstyp.Value}" );

        if( aghBerichtTyp.HasValue )
            queryList.Add(
                $"aghBerichtTyp={aghBerichtTyp.Value}" );

        var query =
            string.Join( "&", queryList );

        var response =
            await this.GetAsync( url + "?" + query );

        // An unsuccessful status and an empty body both return an empty array rather than null.
        if( !response.IsSuccessStatusCode )
            return Array.Empty<T>();

        var stream =
            await response.Content.ReadAsStreamAsync();

        if( stream.Length == 0 )
            return Array.Empty<T>();

        var result =
            await JsonSerializer.DeserializeAsync<T[]>( stream );

        return result;
    }

    /// <summary>
    /// Erlaubt das Hinzufügen einer neuen eigenen Seite mit Vorlage im QL.Office.
    /// </summary>
    /// <param name="description">Optionaler Beschreibungstext.</param>
    /// <param name="data">Die Vorlage als stringifierter JSON-String.</param>
    /// <param name="cancellationToken">Optionale Möglichkeit, den Request abzubrechen.</param>
    /// <returns>Null bei Fehler, ansonsten die ID des neuen Eintrags.</returns>
    public async Task<(Guid? TemplateId, string ErrorMessage)> AddEigeneSeiteTemplateAsync( string appVersion, int usageType, string name, string description, string data, Stream fileStream, string fileName, string contentType, string navigationPath = null, int? auftragstyp = null, int? AGHBerichtTyp = null, CancellationToken cancellationToken = default )
    {
        // Route: "EigeneSeiten/{usageType}/{applicationType}"

        var url =
                    $"{ServiceAddress}/Templates/EigeneSeiten/{usageType}";

        // QueryString Parameter
        var queryList =
                    new List<string>() { "appVersion=" + System.Web.HttpUtility.UrlEncode( appVersion ), };

        var query =
                    string.Join( "&", queryList );

        // Disposing the form disposes the file part and its stream when one was added.
        using var formData =
                    new MultipartFormDataContent();

        formData.Add(new StringContent(name ?? string.Empty, Encoding.UTF8), "Name");
        formData.Add(new StringContent(description ?? string.Empty, Encoding.UTF8), "Description");
        formData.Add(new StringContent(data ?? string.Empty, Encoding.UTF8, "application/json"), "Data");
        
        if( !string.IsNullOrEmpty( navigationPath ) )
            formData.Add( new StringContent( navigationPath, Encoding.UTF8 ), "NavigationPath" );

        if( auftragstyp.HasValue )
            formData.Add( new StringContent( auftragstyp.Value.ToString(), Encoding.UTF8 ), "Auftragstyp" );

        if( AGHBerichtTyp.HasValue )
            formData.Add( new StringContent( AGHBerichtTyp.Value.ToString(), Encoding.UTF8 ), "AGHBerichtTyp" );

        // The file is optional here: without a fileName no file part is built, so fileStream may
        // be null in that case. With a fileName the stream is wrapped and later disposed with the
        // form.
        if (!string.IsNullOrEmpty(fileName))
        {
            var fileContent =
                        new StreamContent( fileStream );

            fileContent.Headers.ContentType =
                        new MediaTypeHeaderValue( string.IsNullOrWhiteSpace( contentType )
                                                      ? "application/octet-stream"
                                                      : contentType );

            formData.Add( fileContent, "File", fileName );
        }

        // post query
        var result =
            await this.PostAsync( url + "?" + query, formData, cancellationToken );

        if( result.IsSuccessStatusCode )
        {
            var responseStream =
                await result.Content.ReadAsStreamAsync( cancellationToken );

            var json =
                await JsonDocument.ParseAsync( responseStream, cancellationToken: cancellationToken );

            // As with VorlagenManager, success is read from updateSuccessful, and template.id
            // supplies the new Guid only when the flag is true.
            var tempElement =
                json.RootElement.GetProperty( "updateSuccessful" );

            var isSuccess =
                tempElement.GetBoolean();

            if( isSuccess == true )
            {
                tempElement =
                    json.RootElement.GetProperty( "template" );

                tempElement =
                    tempElement.GetProperty( "id" );

                return (tempElement.GetGuid(), null);
            }
        }

        // A failed status and a false flag both fall through to returning the raw response text as
        // the error message.
        var rawContent =
            await result.Content.ReadAsStringAsync( cancellationToken );

        return (null, rawContent);
    }

    /// <summary>
    /// Updates an EigeneSeite template addressed by Guid via PUT with usageType in the query. The
    /// multipart body is built as in the add method, including the optional file part.
    /// </summary>
    public async Task<ValueTuple<bool, string>> UpdateEigeneSeiteTemplateAsync( Guid id, int usageType, string name, string description, string data, Stream fileStream, string fileName, string contentType, string navigationPath = null, int? auftragstyp = null, int? AGHBerichtTyp = null, CancellationToken cancellationToken = default )
    {
        // Route = "EigeneSeiten/{id}/{usageType}" mit DataBody

        var url =
            $"{ServiceAddress}/Templates/EigeneSeiten/{id}";

        // QueryString Parameter
        var queryList =
            new List<string>() { $"usageType={usageType}" };

        var query =
            string.Join( "&", queryList );

        using var formData =
            new MultipartFormDataContent();

        formData.Add( new StringContent( name ?? string.Empty, Encoding.UTF8 ), "Name" );
        formData.Add( new StringContent( description ?? string.Empty, Encoding.UTF8 ), "Description" );
        formData.Add( new StringContent( data ?? string.Empty, Encoding.UTF8, "application/json" ), "Data" );

        if( !string.IsNullOrEmpty( navigationPath ) )
            formData.Add( new StringContent( navigationPath, Encoding.UTF8 ), "NavigationPath" );

        if( auftragstyp.HasValue )
            formData.Add( new StringContent( auftragstyp.Value.ToString(), Encoding.UTF8 ), "Auftragstyp" );

        if( AGHBerichtTyp.HasValue )
            formData.Add( new StringContent( AGHBerichtTyp.Value.ToString(), Encoding.UTF8 ), "AGHBerichtTyp" );

        // Leaving fileName empty sends only the metadata and Data parts, so the update can change
        // fields without uploading a new file.
        if (!string.IsNullOrEmpty(fileName))
        {
            var fileContent =
                        new StreamContent( fileStream );

            fileContent.Headers.ContentType =
                        new MediaTypeHeaderValue( string.IsNullOrWhiteSpace( contentType )
                                                      ? "application/octet-stream"
                                                      : contentType );

            formData.Add( fileContent, "File", fileName );
        }

        // post query
        var response =
            await this.PutAsync( url + "?" + query, formData, cancellationToken );

        // A non-success status returns the raw body as the message; no JSON parsing is attempted.
        if( !response.IsSuccessStatusCode )
        {
            var result =
                await response.Content.ReadAsStringAsync( cancellationToken );
            
            return (false, result);
        }

        var responseStream =
            await response.Content.ReadAsStreamAsync( cancellationToken );

        var json =
            await JsonDocument.ParseAsync( responseStream, cancellationToken: cancellationToken );

        // A successful status with a false flag yields (false, null). A missing updateSuccessful
        // property throws rather than returning false.
        var tempElement =
            json.RootElement.GetProperty( "updateSuccessful" );

        var isSuccess =
            tempElement.GetBoolean();

        return (isSuccess, null);
    }
    
    /// <summary>
    /// Same download pattern as DownloadTemplateDocumentAsync: throws on a non-success status,
    /// copies the body into a new MemoryStream owned by the caller, and rewinds it to position 0
    /// before returning.
    /// </summary>
    public async Task<MemoryStream> DownloadEigeneSeiteDocumentAsync( string url, CancellationToken cancellationToken = default )
    {
        var response =
            await this.GetAsync( url, cancellationToken );

        response.EnsureSuccessStatusCode();

        var memoryStream =
            new MemoryStream();

        await using var responseStream =
            await response.Content.ReadAsStreamAsync( cancellationToken );

        await responseStream.CopyToAsync( memoryStream, cancellationToken );

        // Without this reset the returned stream would be positioned at its end and reads would
        // return nothing.
        memoryStream.Position = 0;

        return memoryStream;
    }
    
    #endregion
}
