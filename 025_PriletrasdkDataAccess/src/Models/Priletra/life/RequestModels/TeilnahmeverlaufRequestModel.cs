/*
 * Requests the participation history of one record by nullable ID, with a Fields mask that selects
 * which parts of each entry come back.
 */
using Priletra.sdk.DataAccess.Models.RequestModels;
using Priletra.sdk.DataAccess.Models.ValueTypes;
using Priletra.sdk.DataAccess.Models.Weclapp;
using System;

namespace Priletra.sdk.DataAccess.Models.Priletra.life.RequestModels
{
    public class TeilnahmeverlaufRequestModel : RequestModel
    {
        public int? ID { get; set; }

        /// <summary>
        /// The default Standard is Status | Auftragsname = 4 + 32 = 36, so ID and the other nine
        /// bits are left out unless set; All covers bits 0 through 10, value 2047.
        /// </summary>
        public Fields RequestedFields { get; set; } = Fields.Standard;

        [Flags]
        public enum Fields
        {
            ID = 1 << 0,
            eMaw = 1 << 1,
            Status = 1 << 2,
            Bemerkungen = 1 << 3,
            Auftraggeber = 1 << 4,
            Auftragsname = 1 << 5,
            Foerderzeitraum = 1 << 6,
            PrimärerBetreuer = 1 << 7,
            Teilnahmezeitraum = 1 << 8,
            Maßnahmeabschnitte = 1 << 9,
            MaßnahmespezifischeAngaben = 1 << 10,

            // Kombinationen
            Standard = Status | Auftragsname,
            All = ID | eMaw | Status | Bemerkungen | Auftraggeber | Auftragsname | Foerderzeitraum | PrimärerBetreuer | Teilnahmezeitraum | Maßnahmeabschnitte | MaßnahmespezifischeAngaben,
        }
    }
}
