/*
 * Subclasses the framework HttpClient without adding behaviour; the parameterless and handler-only
 * constructors both dispose the handler together with the client.
 */
using System.Net.Http;
using System.Net.Http.Headers;

namespace Priletra.life.Net.Http
{
    public sealed class HttpClient : System.Net.Http.HttpClient
    {
        public HttpClient() : this(new System.Net.Http.HttpClientHandler()) { }

        public HttpClient(HttpMessageHandler handler) : this(handler, true) { }

        public HttpClient(HttpMessageHandler handler, bool disposeHandler) : base(handler, disposeHandler) { }
    }
}
