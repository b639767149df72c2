/*
 * IWebProxy that routes every destination through the single URI given at construction and never
 * bypasses it. Credentials are held for the caller to set.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;

namespace Priletra.sdk.DataAccess
{
    public class WebProxy : IWebProxy
    {
        private readonly Uri _proxyUri;

        public WebProxy(Uri proxyUri)
        {
            _proxyUri = proxyUri;
        }

        public ICredentials Credentials { get; set; }

        public Uri GetProxy(Uri destination)
        {
            return _proxyUri;
        }
        public bool IsBypassed(Uri destination)
        {
            return false;
        }
    }
}
