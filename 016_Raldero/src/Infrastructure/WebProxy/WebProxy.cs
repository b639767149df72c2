using System;
using System.Net;
using Microsoft.Extensions.Logging;

namespace Raldero.Infrastructure.WebProxy
{
    /// <summary>
    /// Stellt eine Möglichkeit zur Verwendung eines Proxyservers für eine Verbindung mithilfe der WebRequest-Klasse bereit.
    /// </summary>
    public class WebProxy : IWebProxy
    {
        /// <summary>
        /// Ruft einen Wert ab oder legt einen Wert fest, der angibt, ob ein Proxy verwendet oder eine direkte Verbindung genutzt werden soll.
        /// </summary>
        public static bool UseWebProxy = false;

        /// <summary>
        /// Ruft die Adresse des Systemproxys ab oder legt sie fest.
        /// </summary>
        public static string ServerAddress = string.Empty;

        /// <summary>
        /// Ruft den Port für den Systemproxy ab oder legt ihn fest.
        /// </summary>
        public static string ServerPort = "0";

        /// <summary>
        /// Ruft einen Wert ab oder legt einen Wert fest, der angibt, ob für die Verbindung zum Systemproxy eine Authentifizierung angefordert wird.
        /// </summary>
        public static bool UseAuthentication = false;

		/// <summary>
		/// Ruft einen Benutzernamen ab oder legt ihn fest.
		/// </summary>
		public static string Username;

		/// <summary>
		/// Ruft ein Kennwort ab oder legt es fest.
		/// </summary>
		public static System.Security.SecureString Password;

		/// <summary>
		/// Speichert die ICredentials-Instanz, die für den WebProxy verwendet wird.
		/// </summary>
		private ICredentials _Credentials;

		/// <summary>
		/// Der Logger.
		/// </summary>
		private readonly ILogger? Log;

		/// <summary>
		/// Initialisiert eine neue Instanz der WebProxy-Klasse.
		/// </summary>
		public WebProxy() : base() { }

		/// <summary>
		/// Initialisiert eine neue Instanz der WebProxy-Klasse mit einem Logger.
		/// </summary>
		public WebProxy(ILogger? logger) : base() { Log = logger; }

		/// <summary>
		/// Ruft diejenigen Anmeldeinformationen ab oder legt diese fest, die an den Systemproxy gesendet werden, die in <see cref="ServerAddress" /> angegeben sind.
		/// </summary>
		public ICredentials Credentials
        {
            get
            {
                // Built lazily and cached on first read. Later changes to the static Username,
                // Password or UseAuthentication are not seen by this instance unless Credentials
                // is set to null or reassigned. An empty NetworkCredential is returned when the
                // proxy or authentication is off.
                return _Credentials ??= UseWebProxy == true && UseAuthentication == true ? new NetworkCredential(Username, Password) : new NetworkCredential();
            }
            set { _Credentials = value; }
        }

        /// <summary>
        /// Gibt die URL des Systemproxys zurück, die für einen übergebenen URI verwendet werden soll.
        /// </summary>
        /// <returns>Ein <see cref="System.Uri" />, der die URL des Systemproxys enthält.</returns>
        public Uri GetProxy(Uri destination)
        {
            try
            {
                var uri = new Uri("http://" + ServerAddress.Trim().TrimEnd('/') + ":" + ServerPort);
                Log?.LogDebug("Network request proxy URI for destination: " + destination.AbsoluteUri + " - Answer: " + uri.AbsoluteUri, destination.AbsoluteUri, uri.AbsoluteUri);
                return uri;
            }
            catch (Exception ex)
            {
                Log?.LogError(ex, "Exception while getting proxy");
                Console.WriteLine(ex);
                // If no proxy URI can be built, the destination itself is returned as the proxy
                // address.
                return destination;
            }
        }

        /// <summary>
        /// Ruft einen Wert ab, der angibt, ob der Systemproxy für den angegebenen Host umgangen wird.
        /// </summary>
        /// <returns>
        /// <see langword="true" />, wenn der angegebene Host den Systemproxy umgeht, ansonsten <see langword="false" />.
        /// </returns>
        public bool IsBypassed(Uri host)
        {
			// Only the shared UseWebProxy flag decides. The host is used for logging alone, so
			// either every host bypasses or none does.
			bool answer = UseWebProxy == false;
			Log?.LogDebug($"Network request for bypass address: {host.AbsoluteUri} - Answer: {answer}", host.AbsoluteUri, answer);
			return answer;
        }
    }
}
