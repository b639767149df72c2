/*
 * Builds service base URLs from a host label and moves anchor-server URLs onto the host of the
 * current environment. WebRequestEventArgs only wraps the Uri of a web request.
 */
using System;

namespace Raldero.connect.core
{

    public class WebRequestEventArgs : EventArgs
    {

        public WebRequestEventArgs(Uri WebUri)
        {
            Uri = WebUri;
        }

        public Uri Uri { get; }

    }

    public static class ServiceUrlManager
    {
        public static bool UseDevUrls = false;

        public static string AnchorServerUrl => Url("core");

        public static string IdentityServerUrl => Url("account");

        public static string DataAccessServerUrl => Url("data");

        public static string AiServerUrl => Url("ai");

        public static string ODataUrl => DataAccessServerUrl + "/odata";

        public static string CentralServerUrl => Url("central");

        /// <summary>
        /// An environment variable RALDERO_URL_&lt;HOST&gt; (e.g. RALDERO_URL_ACCOUNT=http://127.0.0.1:5001)
        /// points that service at another address, for local runs and tests.
        /// </summary>
        static string Url(string host) => Environment.GetEnvironmentVariable("RALDERO_URL_" + host.ToUpperInvariant())
            ?? "https://" + (UseDevUrls ? "dev" : "") + host + ".platform.example";

        public static string FixDynamicAnchorUrl(string checkUrl) {
            if (string.IsNullOrWhiteSpace(checkUrl) || !Uri.TryCreate(checkUrl, UriKind.Absolute, out var checkUri))
                return checkUrl;

            var checkHost = checkUri.Host;
            if (!checkHost.EndsWith("core.platform.example", StringComparison.OrdinalIgnoreCase))
                return checkUrl;

            var targetHost = UseDevUrls ? "devcore.platform.example" : "core.platform.example";
            if (string.Equals(checkHost, targetHost, StringComparison.OrdinalIgnoreCase))
                return checkUrl;

            var fixedUrlBuilder = new UriBuilder(checkUri) {
                Host = targetHost
            };
            return fixedUrlBuilder.Uri.ToString();
        }

    }

}
