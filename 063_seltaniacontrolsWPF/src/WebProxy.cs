/*
 * Gives an IWebProxy whose switch, address, port and login come from static fields, so every
 * instance shares one setting. When UseWebProxy is false, each host is bypassed.
 */
using System;
using System.Net;
using System.Security;

namespace seltania.controlsWPF
{
    public class WebProxy : IWebProxy
    {
        private ICredentials _Credentials;
        public static bool UseWebProxy = false;
        public static string ServerAddress = string.Empty;
        public static string ServerPort = "0";
        public static bool UseAuthentication = false;
        public static string Username;
        public static SecureString Password;

        public ICredentials Credentials
        {
            get
            {
                // Created on first read and then cached, so later changes to the static settings
                // do not reach an instance that already has credentials. Without proxy
                // authentication, an empty NetworkCredential is used.
                if (_Credentials == null)
                    if (UseWebProxy & UseAuthentication)
                        _Credentials = new NetworkCredential(Username, Password);
                    else
                        _Credentials = new NetworkCredential();
                return _Credentials;
            }

            set => _Credentials = value;
        }

        public Uri GetProxy(Uri destination)
        {
            return new Uri(string.Format("http://{0}:{1}", ServerAddress.Trim().TrimEnd('/'), ServerPort.ToString()));
        }

        public bool IsBypassed(Uri host)
        {
            return !UseWebProxy;
        }
    }
}
