/*
 * Describes a lookup of databases for an activation number and secret, with field flags and an
 * optional name filter.
 */
using Priletra.sdk.DataAccess.Models.Common;
using System;
using System.Collections.Generic;

namespace Priletra.sdk.DataAccess.Models.RequestModels
{//Priletra.sdk.DataAccess.Models.RequestModels.DatenbankenVonAktivierungRequestModel
    public class DatenbankenVonAktivierungRequestModel
    {
        [Flags]
        public enum Fields
        {
            /// <summary>
            /// Standard is ID | DbName | KundenNr = 7, and All is 31.
            /// </summary>
            ID = 1,
            DbName = 2,
            KundenNr = 4,
            Bezeichnung = 8,
            Anzeigename = 16,
            //--- special field groups
            Standard = ID | DbName | KundenNr,
            All = ID | DbName | KundenNr | Bezeichnung | Anzeigename
        }
 
        /// <summary>
        /// Both start as empty strings rather than null.
        /// </summary>
        public string AktivierungsNo { get; set; }="";
        public string AktivierungsSec { get; set; } = "";

        public Fields RequestedFields { get; set; } = Fields.Standard;

        /// <summary>
        /// Optional filter on database names.
        /// </summary>
        public IEnumerable<string> DBnames { get; set; }
    }
}
