using System.Linq;
using Raldero.Infrastructure.Extensions;
using Priletra.openQcat.Models.V1_1;

namespace Priletra.openQcat.Adapters.KursNet
{
    /// <summary>
    /// Builds one classification holding a feature per ';'-separated "name|value" entry.
    /// </summary>
    internal class ServiceClassificationTypeAdapter
    {
        /// <summary>
        /// Aus den von der S1_KatalogsystematikenMapping einzulesenden Datensätzen den Katalogsytemeinträgen auswerten
        /// </summary>
        /// <param name="Systematik"> KursmasDB S1_KatalogsystematikenMapping</param>
        /// <returns> typeSERVICE_CLASSIFICATION Priletra SQuaREle Kursbeschreibung</returns>
        internal static typeSERVICE_CLASSIFICATION[] Adapt(string Systematik)
        {

            // Empty input still produces one classification, just with no features.
            string[] Items = string.IsNullOrEmpty(Systematik) ? [] : Systematik.Split(';');

            return [
                new typeSERVICE_CLASSIFICATION
                {
                    // The feature name is cut to 60 characters; an entry without '|' throws on
                    // index 1.
                    REFERENCE_CLASSIFICATION_SYSTEM_NAME = "Kurssystematik",
                    FEATURE = Items.Select(s => new typeFEATURE
                    {
                        FNAME = s.Split('|')[0].TrimString(60), //60 aus dem XSD

                        Items = [s.Split('|')[1].Trim().Trim()]
                    }).ToArray(),
                }
            ];
        }
    }
}
