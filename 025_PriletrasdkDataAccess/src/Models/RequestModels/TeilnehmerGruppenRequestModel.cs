/*
 * Describes a query for participant groups, by name and group kind, with flags for the returned
 * columns.
 */
using Priletra.sdk.DataAccess.Models.Types;
using System;

namespace Priletra.sdk.DataAccess.Models.RequestModels
{
    public class TeilnehmerGruppenRequestModel : RequestModel
    {
        [Flags]
        public enum Fields
        {
            Gruppenart = 1,
            Gruppenname = 2,
            Standard = Gruppenname,
            All = Gruppenart | Gruppenname
        }

        public string GruppenName { get; set; }
        public GruppenartType? Gruppenart { get; set; }

        /// <summary>
        /// Defaults to Gruppenname, which has the same value (2) as Standard.
        /// </summary>
        public Fields RequestedFields { get; set; } = Fields.Gruppenname;
    }
}
