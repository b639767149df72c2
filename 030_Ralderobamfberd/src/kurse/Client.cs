// Written for this project: the course client of the BERD REST API in the shape NSwag generates
// (System.Text.Json), holding only the operations that test.cs calls. The service address comes from
// the BERD_URL setting (or BaseUrl / HttpClient.BaseAddress); the commit names none.
#nullable disable

namespace Raldero.bamf.berd.kurse
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class Client
    {
        private string _baseUrl;
        private System.Net.Http.HttpClient _httpClient;
        private static System.Lazy<System.Text.Json.JsonSerializerOptions> _settings = new System.Lazy<System.Text.Json.JsonSerializerOptions>(() => new System.Text.Json.JsonSerializerOptions(), true);

        public Client(System.Net.Http.HttpClient httpClient)
        {
            BaseUrl = System.Environment.GetEnvironmentVariable("BERD_URL");
            _httpClient = httpClient;
        }

        public string BaseUrl
        {
            get { return _baseUrl; }
            set
            {
                _baseUrl = value;
                if (!string.IsNullOrEmpty(_baseUrl) && !_baseUrl.EndsWith("/"))
                    _baseUrl += '/';
            }
        }

        protected System.Text.Json.JsonSerializerOptions JsonSerializerSettings { get { return _settings.Value; } }

        public virtual System.Threading.Tasks.Task<MeldungList> GetMeldungenAsync(string UserId, string KursNr, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            return SendAsync<MeldungList>("GET", "kurse/" + System.Uri.EscapeDataString(KursNr ?? throw new System.ArgumentNullException("KursNr")) + "/meldungen", "UserId", UserId, null, cancellationToken);
        }

        public virtual System.Threading.Tasks.Task<MeldungCreateResponse> PostMeldungAsync(string Person, string KursNr, MeldungCreate body, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            return SendAsync<MeldungCreateResponse>("POST", "kurse/" + System.Uri.EscapeDataString(KursNr ?? throw new System.ArgumentNullException("KursNr")) + "/meldungen", "Person", Person, body, cancellationToken);
        }

        public virtual System.Threading.Tasks.Task<TransitionResponse> PostMeldungTransitionAsync(System.Guid Meldung_Id, string Person, TransitionCreate body, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            return SendAsync<TransitionResponse>("POST", "meldungen/" + Meldung_Id + "/transitions", "Person", Person, body, cancellationToken);
        }

        public virtual System.Threading.Tasks.Task<TeilnehmerCreateResponse> PostMeldungsteilnehmerAsync(System.Guid Meldung_Id, string Person, TeilnehmerCreate body, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            return SendAsync<TeilnehmerCreateResponse>("POST", "meldungen/" + Meldung_Id + "/teilnehmer", "Person", Person, body, cancellationToken);
        }

        public virtual System.Threading.Tasks.Task<BesonderheitCreateResponse> PostMeldungBesonderheitenAsync(System.Guid Meldung_Id, string Teilnehmer_Id, string Person, BesonderheitCreate body, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            return SendAsync<BesonderheitCreateResponse>("POST", "meldungen/" + Meldung_Id + "/teilnehmer/" + System.Uri.EscapeDataString(Teilnehmer_Id ?? throw new System.ArgumentNullException("Teilnehmer_Id")) + "/besonderheiten", "Person", Person, body, cancellationToken);
        }

        private async System.Threading.Tasks.Task<T> SendAsync<T>(string method, string path, string headerName, string headerValue, object body, System.Threading.CancellationToken cancellationToken)
        {
            if (headerValue == null)
                throw new System.ArgumentNullException(headerName);

            using (var request_ = new System.Net.Http.HttpRequestMessage())
            {
                request_.Headers.TryAddWithoutValidation(headerName, headerValue);
                if (body != null)
                {
                    var json_ = System.Text.Json.JsonSerializer.SerializeToUtf8Bytes(body, body.GetType(), JsonSerializerSettings);
                    var content_ = new System.Net.Http.ByteArrayContent(json_);
                    content_.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                    request_.Content = content_;
                }
                request_.Method = new System.Net.Http.HttpMethod(method);
                request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));
                request_.RequestUri = new System.Uri((_baseUrl ?? "") + path, System.UriKind.RelativeOrAbsolute);

                using (var response_ = await _httpClient.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false))
                {
                    var headers_ = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IEnumerable<string>>();
                    foreach (var item_ in response_.Headers)
                        headers_[item_.Key] = item_.Value;
                    foreach (var item_ in response_.Content.Headers)
                        headers_[item_.Key] = item_.Value;

                    var status_ = (int)response_.StatusCode;
                    if (status_ == 200 || status_ == 201)
                    {
                        var objectResponse_ = await ReadObjectResponseAsync<T>(response_, headers_, cancellationToken).ConfigureAwait(false);
                        if (objectResponse_.Object == null)
                        {
                            throw new BerdException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null);
                        }
                        return objectResponse_.Object;
                    }
                    else
                    {
                        var objectResponse_ = await ReadObjectResponseAsync<Problem>(response_, headers_, cancellationToken).ConfigureAwait(false);
                        if (objectResponse_.Object == null)
                        {
                            throw new BerdException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null);
                        }
                        throw new BerdException<Problem>("Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null);
                    }
                }
            }
        }

        protected struct ObjectResponseResult<T>
        {
            public ObjectResponseResult(T responseObject, string responseText)
            {
                this.Object = responseObject;
                this.Text = responseText;
            }

            public T Object { get; }

            public string Text { get; }
        }

        protected virtual async System.Threading.Tasks.Task<ObjectResponseResult<T>> ReadObjectResponseAsync<T>(System.Net.Http.HttpResponseMessage response, System.Collections.Generic.IReadOnlyDictionary<string, System.Collections.Generic.IEnumerable<string>> headers, System.Threading.CancellationToken cancellationToken)
        {
            var responseText = await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false);
            try
            {
                var typedBody = System.Text.Json.JsonSerializer.Deserialize<T>(responseText, JsonSerializerSettings);
                return new ObjectResponseResult<T>(typedBody, responseText);
            }
            catch (System.Text.Json.JsonException exception)
            {
                var message = "Could not deserialize the response body string as " + typeof(T).FullName + ".";
                throw new BerdException(message, (int)response.StatusCode, responseText, headers, exception);
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class BerdException : System.Exception
    {
        public int StatusCode { get; private set; }

        public string Response { get; private set; }

        public System.Collections.Generic.IReadOnlyDictionary<string, System.Collections.Generic.IEnumerable<string>> Headers { get; private set; }

        public BerdException(string message, int statusCode, string response, System.Collections.Generic.IReadOnlyDictionary<string, System.Collections.Generic.IEnumerable<string>> headers, System.Exception innerException)
            : base(message + "\n\nStatus: " + statusCode + "\nResponse: \n" + ((response == null) ? "(null)" : response.Substring(0, response.Length >= 512 ? 512 : response.Length)), innerException)
        {
            StatusCode = statusCode;
            Response = response;
            Headers = headers;
        }

        public override string ToString()
        {
            return string.Format("HTTP Response: \n\n{0}\n\n{1}", Response, base.ToString());
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class BerdException<TResult> : BerdException
    {
        public TResult Result { get; private set; }

        public BerdException(string message, int statusCode, string response, System.Collections.Generic.IReadOnlyDictionary<string, System.Collections.Generic.IEnumerable<string>> headers, TResult result, System.Exception innerException)
            : base(message, statusCode, response, headers, innerException)
        {
            Result = result;
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    internal class DateFormatConverter : System.Text.Json.Serialization.JsonConverter<System.DateTimeOffset>
    {
        public override System.DateTimeOffset Read(ref System.Text.Json.Utf8JsonReader reader, System.Type typeToConvert, System.Text.Json.JsonSerializerOptions options)
        {
            var dateTime = reader.GetString();
            if (dateTime == null)
            {
                throw new System.Text.Json.JsonException("Unexpected JsonTokenType.Null");
            }

            return System.DateTimeOffset.Parse(dateTime, System.Globalization.CultureInfo.InvariantCulture);
        }

        public override void Write(System.Text.Json.Utf8JsonWriter writer, System.DateTimeOffset value, System.Text.Json.JsonSerializerOptions options)
        {
            writer.WriteStringValue(value.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
