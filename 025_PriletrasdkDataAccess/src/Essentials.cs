/*
 * Provides the SDK's shared HTTP and conversion helpers. ApiRequestAsJson creates an HttpClient
 * for each call. It sends either a GET with the request object flattened into a query string, or a
 * POST with the object as a JSON body. It unpacks gzip or deflate replies by hand and returns the
 * body as a string or byte array, and for strings it turns failures into a serialized
 * ResponseModel carrying an error code. TryDeserializeResponse then parses such strings through
 * MultiResponseConverter, falling back to an error-carrying model, while the user-agent text is
 * built on the first request and kept in a static field for later calls.
 */
using Priletra.sdk.DataAccess.Models.ResponseModels;
using Newtonsoft.Json;
using Priletra.sdk.DataAccess.Models.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace Priletra.sdk.DataAccess
{
    public static class Essentials
    {
        /// <summary>
        /// Public static switch read on every request: when true, requests advertise gzip and
        /// deflate. Replies are decompressed according to their Content-Encoding header whether or
        /// not this is set.
        /// </summary>
        public static bool EnableHtmlCompression = true;
        /// <summary>
        /// Das ist der korrekte Weg, ein SecureString in einen String umzuwandeln
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        internal static string SecureStringToManagedString(SecureString value)
        {
            IntPtr valuePtr = IntPtr.Zero;
            try
            {
                // Copies the secret into an unmanaged Unicode buffer; a null or failing argument
                // lands in the empty catch, so the method returns null instead of throwing.
                valuePtr = Marshal.SecureStringToGlobalAllocUnicode(value);
                return Marshal.PtrToStringUni(valuePtr);
            }
            catch (Exception) { }
            finally
            {
                // Runs on success and failure alike, overwriting the unmanaged copy with zeros
                // before releasing it, so the plaintext does not stay in unmanaged memory after
                // the call.
                Marshal.ZeroFreeGlobalAllocUnicode(valuePtr);
            }
            return null;
        }
        /// <summary>
        /// Loop used to Upcast given object
        /// note: both objects must have the same property names :(
        /// </summary>
        /// <typeparam name="B">Type of the base class</typeparam>
        /// <typeparam name="S">Type of the derived class</typeparam>
        /// <param name="baseObj">object of base class to be upcasted</param>
        /// <returns></returns>
        public static B Upcast<B, S>(this B baseObj) where B : new() where S : B, new()
        {
            // Every property and field of B is copied by name onto a new B. Only members found by
            // that name on the result (and, for properties, writable) are set; S is not used in the body.
            B result = new B();
            // Because result was created with new B(), result.GetType() is B itself, so each
            // lookup resolves against the type being enumerated; values are assigned as they are,
            // so reference-type members of the copy point to the same objects as the source.
            foreach (var item in typeof(B).GetRuntimeProperties())
            {
                var derivedProperty = result.GetType().GetRuntimeProperty(item.Name);
                // Read-only properties are skipped; writable ones are read from baseObj and
                // written to the copy.
                if (derivedProperty != null && derivedProperty.CanWrite)
                {
                    derivedProperty.SetValue(result, item.GetValue(baseObj, null), null);
                }
            }

            // Fields are copied after the properties, again matched by name, with no writability
            // check.
            foreach (var item in typeof(B).GetRuntimeFields())
            {
                var derivedField = result.GetType().GetRuntimeField(item.Name);
                if (derivedField != null)
                {
                    derivedField.SetValue(result, item.GetValue(baseObj));
                }
            }
            return result;
        }
        /// <summary>
        /// Wrapper for an safe JSON deserialization of any type
        /// Used mostly for generic type initiation, e.g., <code>Essentials.TryDeserializeResponse<![CDATA[<GenericResponseModel<User>>(response, out parsedResult)]]></code>
        /// </summary>
        /// <typeparam name="T">Class to deserialize in</typeparam>
        /// <param name="obj">JSON object as string</param>
        /// <param name="Result">Reference to the generic result object</param>
        /// <returns>TRUE on success, FALSE otherwise</returns>
        internal static bool TryDeserializeResponse<T>(string obj, out T Result) where T : ResponseModel, new()
        {
            try
            {
                // The converter is passed so that MultiResponseModel<> types are rebuilt through
                // their surrogate; other types deserialize normally.
                T parsedResult = JsonConvert.DeserializeObject<T>(obj, new MultiResponseConverter());
                Result = parsedResult;
                return true;
            }
            catch (Exception ex)
            {
                // Any parse failure yields a fresh T marked not OK with InternalError, with the
                // exception message and, if present, the inner exception message added to
                // ErrorInfo.
                T parsedResult = new T()
                {
                    OK = false,
                    ErrorCode = ErrorCodes.InternalError
                };
                Result = parsedResult;
                Result.ErrorInfo.Add(ex.Message);
                if (ex.InnerException != null)
                    Result.ErrorInfo.Add(ex.InnerException.Message);
                return false;
            }
        }
        /// <summary>
        /// Asynchrone Request-Funktion.
        /// Kann auf String oder Byte[] angewendet werden. Die beiden Typen des R-Parameters sind die einzigen, die übergeben werden können.
        /// Token wird ungeprüft in den HTTP-Header geschrieben
        /// Falls ein Fehler während der Anfrage entsteht, wird bei Byte[] null, bei String ein serialisiertes ResponseModel mit Fehlercode übergeben.
        /// </summary>
        /// <typeparam name="T">String oder Byte[]</typeparam>
        /// <param name="URL">Zieladresse/Url</param>
        /// <param name="Token">Authorisierungscode (aka. AccessToken)</param>
        /// <returns>null falls Fehler bei Byte[]</returns>
        internal async static Task<T> ApiRequestAsJson<T>(IWebProxy Proxy, string URL, string Token, Method Method, object obj, CancellationToken CancelToken)
        {
            // Starts as an empty message whose StatusCode is 200 (OK); if the call fails before a
            // reply arrives, the status checks in the catch blocks see this value and fall through
            // to HostNotResponding.
            HttpResponseMessage Response = new HttpResponseMessage();
            // Holds the read body; the byte[] error paths return it when it was already filled and
            // null otherwise.
            byte[] Contents = null;
            try
            {
                // A new handler and client are created and disposed on each call; the proxy is
                // used only when one is given.
                using (var handler = new HttpClientHandler() { Proxy = Proxy, UseProxy = (Proxy != null) })
                using (var client = new HttpClient(handler))
                {
                    // Requests running longer than 30 seconds are cancelled by HttpClient, which
                    // surfaces as a TaskCanceledException and is reported as Timeout below.
                    client.Timeout = TimeSpan.FromSeconds(30);
                    // A null, empty or whitespace token sends no Authorization header; otherwise
                    // it goes out under the Priletra scheme.
                    if (!String.IsNullOrWhiteSpace(Token))
                        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Priletra", Token);
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    // The handler's automatic decompression is not configured here, so compressed
                    // replies are unpacked manually after the response is read.
                    if (EnableHtmlCompression)
                    {
                        client.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("gzip"));
                        client.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("deflate"));
                    }
                    // Built on the first request from the version of the assembly containing
                    // Connector and reused by all later calls through the static field.
                    if (OSstring == null)
                    {
                        OSstring = "Priletra.Api.Access" + "/" + typeof(Connector).GetTypeInfo().Assembly.GetName().Version.ToString() + " apiaccess/" + typeof(Connector).GetTypeInfo().Assembly.GetName().Version.ToString();
                    }
                    client.DefaultRequestHeaders.UserAgent.ParseAdd(OSstring);
                    string url = URL;
                    // Only _GET sends a GET; every other Method value goes to the POST branch.
                    switch (Method)
                    {
                        case Method._GET:
                            // Each property of obj with a non-null value becomes name=value pairs,
                            // e.g. Id = 5 and Tags = {"a","b"} yield ?Id=5&Tags=a&Tags=b& in the
                            // order reflection returns the properties, keeping the trailing
                            // ampersand.
                            if (obj != null)
                            {
                                StringBuilder sb = new StringBuilder();
                                PropertyInfo[] properties = obj.GetType().GetRuntimeProperties().ToArray();
                                foreach (var property in properties)
                                {
                                    object s = property.GetValue(obj);
                                    if (s == null)
                                        continue;
                                    string value = "";
                                    // Strings are tested before IEnumerable because a string is
                                    // itself enumerable and would otherwise be split into
                                    // characters.
                                    if (s is string)
                                        value = (string)s;
                                    else if (s is IEnumerable)
                                    {
                                        // Each element is added as its own pair under the same
                                        // property name; an empty collection adds nothing, and
                                        // these properties skip the cancellation check below.
                                        foreach (var item in (IEnumerable)s)
                                        {
                                            sb.Append(property.Name + "=" + Uri.EscapeDataString(item.ToString()) + "&");
                                            continue;
                                        }
                                        continue;
                                    }
                                    else if (s is DateTime)
                                        value = Convert.ToString(((DateTime)s).ToString("o"));
                                    else
                                        value = s.ToString();
                                    // DateTimes were formatted with the round-trip "o" pattern;
                                    // every value is percent-escaped before being appended.
                                    sb.Append(property.Name + "=" + Uri.EscapeDataString(value) + "&");
                                    if (CancelToken.IsCancellationRequested)
                                        throw new TaskCanceledException();
                                }
                                url += "?" + sb.ToString();
                            }
                            // The token lets a pending request be aborted; the check afterwards
                            // sends a late cancellation down the same TaskCanceledException path.
                            Response = await client.GetAsync(url, CancelToken).ConfigureAwait(false);
                            if (CancelToken.IsCancellationRequested)
                                throw new TaskCanceledException();
                            break;
                        default:
                            HttpContent content = null;
                            if (obj != null)
                            {
                                // The whole request object is serialized as a JSON body; with a
                                // null obj the POST is sent with no content.
                                content = new StringContent(JsonConvert.SerializeObject(obj), Encoding.UTF8, "application/json");
                            }
                            Response = await client.PostAsync(url, content, CancelToken);
                            if (CancelToken.IsCancellationRequested)
                                throw new TaskCanceledException();
                            break;
                    }

                    // wirft auf Fehlercodes von der API Response eine Exception
                    Response.EnsureSuccessStatusCode();

                    var HttpResponse = Response.Content;
                    // Get whether data was compressed
                    ICollection<string> ContentEncodings = HttpResponse.Headers.ContentEncoding;
                    // alles in den Stream packen
                    using (var MemStream = new MemoryStream())
                    {
                        await HttpResponse.CopyToAsync(MemStream);
                        // Rewinds after the copy so the decompression streams read the body from
                        // its first byte.
                        MemStream.Seek(0, SeekOrigin.Begin);
                        using (var outStream = new MemoryStream())
                        {
                            // gzip takes precedence over deflate; without either encoding the raw
                            // bytes are kept.
                            if (ContentEncodings?.Contains("gzip") ?? false)
                            {
                                using (var gZipStream = new GZipStream(MemStream, CompressionMode.Decompress))
                                {
                                    await gZipStream.CopyToAsync(outStream);
                                    Contents = outStream.ToArray();
                                }
                            }
                            else if (ContentEncodings?.Contains("deflate") ?? false)
                            {
                                using (var deflateStrem = new DeflateStream(MemStream, CompressionMode.Decompress))
                                {
                                    await deflateStrem.CopyToAsync(outStream);
                                    Contents = outStream.ToArray();
                                }
                            }
                            else
                            {
                                Contents = MemStream.ToArray();
                            }
                        }
                    }
                    // The body is decoded as UTF-8 for string; for any T other than string or
                    // byte[] nothing is returned here and the method ends with default(T).
                    if (typeof(T) == typeof(string))
                    {
                        return (T)Convert.ChangeType(Encoding.UTF8.GetString(Contents, 0, Contents.Length), typeof(T));
                    }
                    else if (typeof(T) == typeof(byte[]))
                    {
                        return (T)Convert.ChangeType(Contents, typeof(T));
                    }
                }
            }
            catch (HttpRequestException hEx)
            {
                // Non-success replies land here through EnsureSuccessStatusCode: 403, 401 and 404
                // map to dedicated codes, anything else to HostNotResponding with the exception
                // message.
                ResponseModel ErrorResponse = new ResponseModel();
                if (Response.StatusCode.Equals(System.Net.HttpStatusCode.Forbidden))
                    ErrorResponse.ErrorCode = ErrorCodes.PermissionRequired;
                else if (Response.StatusCode.Equals(System.Net.HttpStatusCode.Unauthorized))
                    ErrorResponse.ErrorCode = ErrorCodes.AuthenticationRequired;
                else if (Response.StatusCode.Equals(System.Net.HttpStatusCode.NotFound))
                    ErrorResponse.ErrorCode = ErrorCodes.NoSuchEntry;
                else
                {
                    ErrorResponse.ErrorCode = ErrorCodes.HostNotResponding;
                    ErrorResponse.ErrorInfo.Add(hEx.Message);
                }
                // Only string callers get the serialized error model; other T pass the HTTP
                // exception on to the caller.
                if (typeof(T) == typeof(string))
                    return (T)Convert.ChangeType(JsonConvert.SerializeObject(ErrorResponse), typeof(T));
                else
                    throw hEx;
            }
            catch (TaskCanceledException)
            {
                // Reached on explicit cancellation and on the 30-second client timeout; byte[]
                // callers get the body if it was already read, otherwise null, and other callers
                // get a serialized Timeout model.
                if (typeof(T) == typeof(byte[]))
                {
                    if (Contents == null)
                        return default(T);
                    else
                        return (T)Convert.ChangeType(Contents, typeof(T));
                }
                else
                    return (T)Convert.ChangeType(
                        JsonConvert.SerializeObject(new ResponseModel()
                        {
                            ErrorCode = ErrorCodes.Timeout
                        }
                        ), typeof(T));
            }
            catch (Exception ex)
            {
                // byte[] callers never receive an error model here: they get the body if it was
                // already read, otherwise null.
                if (typeof(T) == typeof(byte[]))
                {
                    if (Contents == null)
                        return default(T);
                    else
                        return (T)Convert.ChangeType(Contents, typeof(T));
                }
                ResponseModel ErrorResponse = new ResponseModel();
                // A connection failure or cancelled request reported through an inner WebException
                // maps straight to HostNotResponding, skipping the status checks.
                if (ex.InnerException is WebException)
                {
                    WebException webEx = (WebException)ex.InnerException;
                    if (webEx.Status == WebExceptionStatus.ConnectFailure || webEx.Status == WebExceptionStatus.RequestCanceled)
                    {
                        ErrorResponse.ErrorCode = ErrorCodes.HostNotResponding;
                        return (T)Convert.ChangeType(JsonConvert.SerializeObject(ErrorResponse), typeof(T));
                    }
                }
                // Same status mapping as for HttpRequestException, using the response received, or
                // the initial OK placeholder if none arrived.
                if (Response.StatusCode.Equals(System.Net.HttpStatusCode.Forbidden))
                    ErrorResponse.ErrorCode = ErrorCodes.PermissionRequired;
                else if (Response.StatusCode.Equals(System.Net.HttpStatusCode.Unauthorized))
                    ErrorResponse.ErrorCode = ErrorCodes.AuthenticationRequired;
                else if (Response.StatusCode.Equals(System.Net.HttpStatusCode.NotFound))
                    ErrorResponse.ErrorCode = ErrorCodes.NoSuchEntry;
                else
                {
                    ErrorResponse.ErrorCode = ErrorCodes.HostNotResponding;
                    ErrorResponse.ErrorInfo.Add(ex.Message);
                }
                // A client-side cancellation overrides the code chosen above: ErrorCode is reset
                // to None and a German cancellation note is appended to ErrorInfo.
                if (CancelToken.IsCancellationRequested)
                {
                    ErrorResponse.ErrorCode = ErrorCodes.None;
                    ErrorResponse.ErrorInfo.Add("Vorgang vom Client abgebrochen.");
                }
                // For T other than string and byte[], control falls through to default(T).
                if (typeof(T) == typeof(string))
                    return (T)Convert.ChangeType(JsonConvert.SerializeObject(ErrorResponse), typeof(T));
            }
            return default(T);
        }
        /// <summary>
        /// Match evaluator for regex replacements: it returns the matched text with each &amp;
        /// replaced by a comma, e.g. a match "x&amp;y" becomes "x,y".
        /// </summary>
        public static string UpperEvaluator(Match match)
        {
            return match.ToString().Replace("&", ",");
        }
        /// <summary>
        /// Selects the request branch in ApiRequestAsJson: _GET builds a query string, _POST sends
        /// a JSON body.
        /// </summary>
        internal enum Method
        {
            _GET,
            _POST
        }
        /// <summary>
        /// Cached user-agent text; null until the first ApiRequestAsJson call fills it.
        /// </summary>
        static string OSstring = null;
    }
}
