/*
 * Turns a semicolon-separated list of comma-separated entries into service references, keeping
 * only each entry's first field as product ID.
 */
using System.Linq;
using Priletra.openQcat.Models.V1_1;

namespace Priletra.openQcat.Adapters.KursNet
{
    internal class ServiceReferenceTypeAdapter
    {
        /// <summary>
        /// Adapter String in ein Array von typeSERVICE_REFERENCE umwandeln.
        ///</summary>
        /// <param name="SerializedString">Serialisiesrter String von typeSERVICE_REFERENCE</param>
        internal static typeSERVICE_REFERENCE[] Adapt(string SerializedString)
        {

            // Only null gives null: an empty string yields one reference with an empty ID.
            if (SerializedString is null)
                return null;

            string[] SerializedStrings = SerializedString.Split(';');

            // For example, "A,x;B,y" gives IDs "A" and "B".
            typeSERVICE_REFERENCE[] ServiceReferences = SerializedStrings.Select(x=> new typeSERVICE_REFERENCE
            {
                PRODUCT_ID_REF = x.Split(',')[0],
           }).ToArray();

            return ServiceReferences;

        }
    }
}
