using System.Linq;
using Priletra.openQcat.Models.V1_1;

namespace Priletra.openQcat.Adapters.KursNet
{
    /// <summary>
    /// Converts a ';'-separated list of "type,name" pairs into ordered handicap entries.
    /// </summary>
    internal class HandicapTypeAdapter
    {
        /// <summary>
        /// Werte aus der KursmasDB S1_Behinderungen in openQcat Behinderungen extrahieren
        /// </summary>
        /// <param name="Behinderungen">Behinderungen</param>
        /// <returns>Behinderungen in im Quer-Schema</returns>
        internal static typeEDUCATIONHANDICAP[] Adapt(string Behinderungen)
        {
            string[] Items = string.IsNullOrEmpty(Behinderungen) ? [] : Behinderungen.Split(';');
            // Order is incremented inside the projection, so numbering starts at 1 and follows the
            // input order; an entry without a comma throws on index 1.
            int Order = 0;

            return Items.Select(s => new typeEDUCATIONHANDICAP
            {
                HAND_NAME = s.Split(',')[1], //Handicap
                HAND_ORDER = (++Order).ToString(),
                HAND_CATEGORY = "",
                type = s.Split(',')[0]
            }).ToArray();
        }
    }
}
