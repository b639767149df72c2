using System.Linq;
using Priletra.life.data.ValueTypeClasses;
using Priletra.openQcat.Models.V1_1;

namespace Priletra.openQcat.Adapters.KursNet
{
    /// <summary>
    /// Collects up to two e-mail addresses from a communication record.
    /// </summary>
    internal class EmailsTypeAdapter
    {
        /// <summary>
        /// Werte ermitteln String für E-Mail extrahieren
        /// </summary>
        /// <param name="Kommunikation"> String für E-Mail extrahieren</param>
        /// <returns>E-Mail(s) und Status</returns>
        internal static typeEMAILS Adapt(KommunikationType Kommunikation)
        {
            string[] emails = (new[] { Kommunikation.EMail1, Kommunikation.EMail2 })
                                .Where(m => !string.IsNullOrWhiteSpace(m))
                                .ToArray();
            // Returns null rather than an empty list when neither address has text, so the element
            // can be left out entirely.
            if (!emails.Any())
                return null;

            return new typeEMAILS{EMAIL =emails};
        }
    }
}
