using System.Collections.Generic;
using Priletra.sdk.DataAccess.Models.RequestModels;
using Priletra.sdk.DataAccess.Models.ValueTypes;

namespace Priletra.sdk.DataAccess.Models.Priletra.note.RequestModels
{//Priletra.sdk.DataAccess.Models.Priletra.note.RequestModels.DokumentenMetaRequestModel
    /// <summary>
    /// Inherits LastUpdate and paging from RequestModel.
    /// </summary>
    public class DokumentenMetaRequestModel: RequestModel
    {
        [System.Flags]
        public enum Fields
        {
            /// <summary>
            /// Uncompressed size of the document in bytes
            /// </summary>
             Groesse                        = 0x001
            ,/// <summary>
            /// Compressed size of the document in bytes
            /// </summary>
             GroesseCompressed              = 0x002
            ,/// <summary>
            /// The document's bytes themselves
            /// </summary>
             Daten                          = 0x004
             //--- special field groups
            ,Standart                       = Groesse | GroesseCompressed | Daten
            ,All                            = Groesse | GroesseCompressed | Daten
        }

        public Fields RequestedFields { get; set; } = Fields.Standart;

        /// <summary>
        /// Filters are public fields, null when not set.
        /// </summary>
        public IEnumerable<DokumentKategorie.InterneBibliotheksarten> StandardAuswertungsdefinitionen;
        public string PfadContains;
        public string BezeichnungContains;
    }
}
