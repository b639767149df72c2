/*
 * Decodes the embedded Systematik resource as UTF-8 and parses it into a new XDocument on every
 * call.
 */
using System.Text;
using System.Xml.Linq;

namespace Priletra.openQcat.KURSNET {
    public class Data {
        public static XDocument GetSystematik() {
            return XDocument.Parse(Encoding.UTF8.GetString(Properties.Resources.Systematik, 0, Properties.Resources.Systematik.Length));
        }
    }
}
