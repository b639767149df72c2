/*
 * HTTP handler that applies a shared proxy and user agent to each request, keeps the account
 * server's route cookie across requests and retries some transient failures. The route cookie name
 * and value are static, so every handler instance sends and updates the same pair. Responses from
 * the account hosts can change that pair, and later requests to those hosts then carry the new
 * one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using NLog;

namespace Raldero.connect.core {
    
    public class WebProxyHandler : HttpClientHandler {

        /// <summary>
        /// Static settings are shared by all instances; set them before creating a handler, since
        /// the constructor copies WebProxy into Proxy once.
        /// </summary>
        public static System.Net.IWebProxy WebProxy;
        public static string RouteIdCookieName;
        public static string RouteIdCookieContent;
        public static string UserAgent;
        private Logger _Logger;

        public WebProxyHandler()
        {
            Proxy = WebProxy;
        }

        internal Logger Log => _Logger ?? (_Logger = LogManager.GetLogger("WebProxyHandler"));
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) {
            // Only the two fixed account hosts count here, so a RALDERO_URL_ACCOUNT override
            // pointing elsewhere gets no route cookie.
            var IsQuallIdRequest = request.RequestUri?.Host is "account.platform.example" or "devaccount.platform.example";

            Log.Debug($"SendAsync over Route '{RouteIdCookieContent}' to URL {request.RequestUri}");

            // The Cookie header is added only when a route name is known; for example, name
            // "route" and value "a1" send "route=a1".
            if (IsQuallIdRequest && !string.IsNullOrEmpty(RouteIdCookieName)) {
                request.Headers.Add("Cookie", RouteIdCookieName + "=" + RouteIdCookieContent);
            }
            // Every request, not only account requests, gets the static UserAgent appended.
            request.Headers.UserAgent.ParseAdd(UserAgent);
            // Retries until a response arrives, a non-retried error is rethrown or the token is
            // cancelled.
            while (!cancellationToken.IsCancellationRequested) {
                try {
                    var response = await base.SendAsync(request, cancellationToken);
                    if (IsQuallIdRequest) {
                        // Only the first value of the first Set-Cookie header is read: "route=b2;
                        // Path=/" splits into name "route" and value "b2".
                        var header = response.Headers.FirstOrDefault(x => x.Key == "Set-Cookie");
                        if (!header.Equals(default(KeyValuePair<string, IEnumerable<string>>))) {
                            var parts = header.Value.First().Split('=');
                            var RouteName = parts[0];
                            var RouteValue = parts[1].Split(';')[0];
                            if ((RouteIdCookieContent != RouteValue) || (RouteIdCookieName != RouteName)) {
                                Log.Debug("Re-routing detected (P)! " + RouteIdCookieContent + "-->" + RouteValue);
                                RouteIdCookieContent = RouteValue;
                                RouteIdCookieName = RouteName;
                            }
                        }
                    }
                    return response;
                } catch (HttpRequestException e) {
                    // A failure that coincides with cancellation is rethrown without a retry.
                    if (cancellationToken.IsCancellationRequested) {
                        throw;
                    }
                    // Host not found is retried after 1 s and a prematurely ended response after
                    // 200 ms, with no retry limit. Every other HttpRequestException, and any other
                    // exception, is printed to the console and rethrown.
                    switch (e.InnerException) {
                        case SocketException se:
                            Console.WriteLine(se);
                            switch (se.SocketErrorCode) {
                                case SocketError.HostNotFound:
                                    await Task.Delay(1000);
                                    continue;
                            }
                            break;
                        case System.Net.Http.HttpIOException hex:
                            Console.WriteLine(hex);
                            switch (hex.HttpRequestError) {
                                case HttpRequestError.ResponseEnded:
                                    await Task.Delay(200);
                                    continue;
                            }
                            break;
                        case null:
                            Console.WriteLine(e);
                            break;
                        default:
                            Console.WriteLine(e.InnerException);
                            break;
                    }
                    throw;
                } catch (Exception ex) {
                    Console.WriteLine(ex);
                    throw;
                }
            }
            // This is reached only after cancellation, so it throws OperationCanceledException.
            cancellationToken.ThrowIfCancellationRequested();
            return null;
        }
    }

}
