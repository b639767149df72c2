/*
 * Wraps HttpClient over a WebProxyHandler, can attach a bearer access token, and raises started
 * and ended events around each request. SendAsync raises the started event, logs, and chains
 * OnResponse as a continuation. OnResponse turns a cancelled send into a 408 response; otherwise
 * it raises the ended event and passes the response through, logging and rethrowing faults.
 * Dispose clears both events before disposing the base client.
 */
using IdentityModel.Client;
using NLog;
using Raldero.connect.core.Clients;
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Raldero.connect.core
{
    public class AuthenticationErrorEventArgs : EventArgs
    {
        private Exception Exception;

        public bool Cancel { get; set; }
        /// <summary>
        /// A handler can override this default of 3000 before the retry is made.
        /// </summary>
        public int RetryDelay { get; set; } = 3000;

        public AuthenticationErrorEventArgs(Exception exception)
        {
            this.Exception = exception;
        }
    }


    /// <summary>
    /// Http Client that adds a BEARER token
    /// </summary>
    public class BearerHttpClient : HttpClient
    {
        private Logger _Logger;

        public BearerHttpClient() : base(new WebProxyHandler())
        {
        }


        public BearerHttpClient(string AccessToken) : this()
        {
            // SetBearerToken sets the client's default Authorization header, so every request sent
            // through this instance carries the token.
            this.SetBearerToken(AccessToken);   // Assign Access Token 
        }
        public event QlDataClient.WebRequestEventHandler WebRequestStartedEvent;
        public event QlDataClient.WebRequestEventHandler WebRequestEndedEvent;


        private void RaiseWebRequestStartedEvent(Uri WebUri)
        {
            WebRequestStartedEvent?.Invoke(this, new WebRequestEventArgs(WebUri));
        }
        private void RaiseWebRequestEndedEvent(Uri WebUri)
        {
            WebRequestEndedEvent?.Invoke(this, new WebRequestEventArgs(WebUri));
        }
        internal Logger Log
        {
            // The logger is created on first access and cached in _Logger.
            get { return _Logger ??= LogManager.GetLogger("HttpClient"); }
        }
        /* --------------------------------------------------------
        * Send Api Request (async)
        * --------------------------------------------------------*/
        public override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            RaiseWebRequestStartedEvent(request.RequestUri);
            Log.Debug($"BearerHttpClient SendAsync: {request.RequestUri}");
            // OnResponse runs once the send has finished, whether it succeeded, faulted or was
            // cancelled; passing the token also allows the continuation itself to be cancelled.
            return base.SendAsync(request, cancellationToken).ContinueWith(OnResponse, cancellationToken);
        }
        /* --------------------------------------------------------
         * Intern
         * --------------------------------------------------------*/
        private HttpResponseMessage OnResponse(Task<HttpResponseMessage> ResponseTask)
        {
            if (ResponseTask.IsCanceled)
            {
                // A cancelled send becomes a synthetic 408 response instead of an exception, and
                // the ended event is not raised for it.
                return new HttpResponseMessage(HttpStatusCode.RequestTimeout);
            }
            try
            {
                HttpResponseMessage CurrentResponse = ResponseTask.Result;
                // The URI is read from the request attached to the response.
                RaiseWebRequestEndedEvent(CurrentResponse.RequestMessage.RequestUri);
                Log.Debug($"BearerHttpClient OnResponse from: {CurrentResponse.RequestMessage.RequestUri}");
                return CurrentResponse;
            }
            catch (AggregateException ex)
            {
                Log.Error("BearerHttpClient Response-Exception: " + (ex.InnerException ?? ex).Message, ex);
                // Reading Result on a faulted task throws AggregateException; rethrowing it faults
                // the continuation's task, so callers still see the error after it is logged.
                throw;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Removing the subscribers means this client no longer holds references to their
            // handlers.
            WebRequestEndedEvent = null;
            WebRequestStartedEvent = null;
            base.Dispose(disposing);
        }
    }
}
