/*
 * Filter and field selection for employee queries: an optional ID list, name and reference-number
 * criteria, and a [Flags] Fields mask that picks which data groups come back, defaulting to
 * Standard.
 */
using Priletra.sdk.DataAccess.Models.Priletra.life.Types;
using Priletra.sdk.DataAccess.Models.RequestModels;
using System;
using System.Collections.Generic;

namespace Priletra.sdk.DataAccess.Models.Priletra.life.RequestModels
{
    public class MitarbeiterRequestModel : RequestModel
    {
        public IEnumerable<int> IDs { get; set; }
        public string Name { get; set; }
        public string Referenznummer { get; set; }
        public RefernznummernType? ReferenznummerTyp { get; set; }

        /// <summary>
        /// Standard sets all fourteen single bits, 1 through 1 &lt;&lt; 13, so its value is 16383
        /// and equals All; the default therefore asks for every group.
        /// </summary>
        public Fields RequestedFields { get; set; } = Fields.Standard;

        [Flags]
        public enum Fields
        {
            /// <summary>
            /// No member has value 0, so a cleared mask has no name and prints as "0".
            /// </summary>
            Name = 1 << 0,
            Abteilung = 1 << 1,
            Ausweisnummer = 1 << 2,
            Bemerkungen = 1 << 3,
            Geburtsdatum = 1 << 4,
            Geburtsname = 1 << 5,
            Geburtsort = 1 << 6,
            Geschlecht = 1 << 7,
            IstStaatenlos = 1 << 8,
            Ausstiegsgrund = 1 << 9,
            IstLehrkraft = 1 << 10,
            Referenznummern = 1 << 11,
            SozialversicherungsDaten = 1 << 12,
            WeiterePersöhnlicheMerkmale = 1 << 13,
           
            // Kombinationen
            Standard = Name | Abteilung | Ausweisnummer | Bemerkungen | Geburtsdatum | Geburtsname | Geburtsort | Geschlecht | IstStaatenlos | Ausstiegsgrund |
                IstLehrkraft | Referenznummern | SozialversicherungsDaten | WeiterePersöhnlicheMerkmale,
            All = Standard,
        }
    }
}
