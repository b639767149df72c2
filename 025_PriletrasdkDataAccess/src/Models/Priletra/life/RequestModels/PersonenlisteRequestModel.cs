/*
 * Filter for person lists by order ID, group ID, name or reference number, with a Fields mask
 * choosing the returned columns.
 */
using Priletra.sdk.DataAccess.Models.Priletra.life.Types;
using Priletra.sdk.DataAccess.Models.RequestModels;
using System;

namespace Priletra.sdk.DataAccess.Models.Priletra.life.RequestModels
{
    public class PersonenlisteRequestModel : RequestModel
    {
        public int? AuftragsID { get; set; }
        public int? TnGruppenID { get; set; }
        public string Name { get; set; }
        public string Referenznummer { get; set; }
        public RefernznummernType? ReferenznummerTyp { get; set; }

        /// <summary>
        /// The default Standard is ID | Name (3); Referenznummer (4) is included only when set
        /// explicitly or through All (7).
        /// </summary>
        public Fields RequestedFields { get; set; } = Fields.Standard;

        [Flags]
        public enum Fields
        {
            ID = 1 << 0,
            Name = 1 << 1,
            Referenznummer = 1 << 2,

            // Kombinationen
            Standard = ID | Name,
            All = ID | Name | Referenznummer,
        }
    }
}
