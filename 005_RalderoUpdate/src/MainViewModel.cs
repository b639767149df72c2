using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace Raldero.Update
{
    /// <summary>
    /// The main window's view model (resource "Main" of MainWindow.xaml): what the updater is
    /// updating, the proxy for its downloads and the reading of sizes typed as text.
    /// </summary>
    public class MainViewModel : ViewModelBase
    {
        /// <summary>
        /// The product this updater is updating (given with /i:), or null; other programs ask
        /// through SetApp ("CanStart") whether they may start meanwhile.
        /// </summary>
        public static string GetCurrentUpdateProdukt { get; private set; }

        /// <summary>
        /// Runs when the window has loaded.
        /// </summary>
        public void Initialize()
        {
            GetCurrentUpdateProdukt = Application.ForceInstall?.FirstOrDefault();
        }

        /// <summary>
        /// The system's proxy, signed in as the Windows user.
        /// </summary>
        public static IWebProxy GetProxy()
        {
            IWebProxy Proxy = WebRequest.GetSystemWebProxy();
            Proxy.Credentials = CredentialCache.DefaultCredentials;
            return Proxy;
        }

        private static readonly Regex Number = new Regex("[0-9][0-9,\\.]*");

        /// <summary>
        /// The number in a text such as "1,5 MB" (current culture), 0 when there is none.
        /// </summary>
        public static double ToDouble(string Text)
        {
            var Match = Number.Match(Text ?? string.Empty);
            return Match.Success ? double.Parse(Match.Value, NumberStyles.Number, CultureInfo.CurrentCulture) : 0;
        }
    }
}
