/*
 * Asks for the master data of one person by nullable ID, with a Fields mask choosing which data
 * blocks to include.
 */
using Priletra.sdk.DataAccess.Models.RequestModels;
using System;

namespace Priletra.sdk.DataAccess.Models.Priletra.life.RequestModels
{
    public class PersonenstammdatenRequestModel : RequestModel
    {
        public int? ID { get; set; }

        /// <summary>
        /// Defaults to Stammdaten (2), the same value as Standard; All ORs the nine bits 1 through
        /// 1 &lt;&lt; 8, giving 511.
        /// </summary>
        public Fields RequestedFields { get; set; } = Fields.Stammdaten;

        [Flags]
        public enum Fields
        {
            Adressen = 1 << 0,
            Stammdaten = 1 << 1,
            Unterbringung = 1 << 2,
            Zuständigkeiten = 1 << 3,
            Bankverbindungen = 1 << 4,
            Verlauf = 1 << 5,
            Zusatzinformation = 1 << 6,
            Sozialversicherungen = 1 << 7,
            GruppenZuordnungen = 1 << 8,

            // Kombinationen
            Standard = Stammdaten,
            All = Adressen | Stammdaten | Unterbringung | Zuständigkeiten | Bankverbindungen | Verlauf | Zusatzinformation | Sozialversicherungen | GruppenZuordnungen,
        }
    }
}
