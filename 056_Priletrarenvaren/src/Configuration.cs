using System.Security;
namespace Priletra.renvaren
{
    /// <summary>
    /// Holds static settings and a demo client factory.
    /// </summary>
    public class Configuration
    {
        private static string _DatabaseName;
        public static string DatabaseName
        {
            get
            {
                // An unset or empty name throws on read instead of returning null.
                if (string.IsNullOrEmpty(_DatabaseName))
                    throw new System.ArgumentNullException("DatabaseName is NULL!");
                return _DatabaseName;
            }
            set
            {
                _DatabaseName = value;
            }
        }
        public const string CsvIdFileName = "demo_id.csv";

        /// <summary>
        /// Zum Testen sind hier die Zugriffsdaten hinterlegt. Eine echte Applikation sollte die Zugriffsdaten besser von einer extern Datenquelle ausle-sen oder ggf. vom Nutzer abfragen.Als einfache Variante kann die Configuration.cs genutzt werden.
        /// </summary>
        /// <returns></returns>
        public static Client GetNewClient()
        {
            // The password is copied into a SecureString because Connection and Client expect one.
            var Password = new SecureString();
            foreach (char c in "<PASSWORD>".ToCharArray())
            {
                Password.AppendChar(c);
            }
            var MyConnection = new Connection(System.Environment.GetEnvironmentVariable("RENVAREN_URL") ?? "https://jobmatching.example/crm-demo-ws/", "crm-demo", "demo-ws", Password);
            return new Client(MyConnection);
        }
    }
}
