/*
 * Describes a BausteinTn query. Four optional lists filter by record, Lehrplan, Teilnahmeverlauf
 * or participant number, and the Fields flags pick which BausteinTn members are returned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Security.Cryptography;

namespace Priletra.sdk.DataAccess.Models.Priletra.note.RequestModels
{//Priletra.sdk.DataAccess.Models.Priletra.note.RequestModels.BausteineTnRequestModel
    public class BausteineTnRequestModel
    {
        //Parameter
        public IEnumerable<int> IDs;
        /// <summary>
        /// These are filter lists. A null list applies no filter on that key.
        /// </summary>
        public IEnumerable<int> LehrplanIDs;
        public IEnumerable<int> TeilnahmeverlaufIDs;
        /// <summary>
        /// Matches against the string TnNr, unlike the integer ID lists above.
        /// </summary>
        public IEnumerable<string> TeilnehmerNummern;

        //Ausgabefelder
        [Flags]
        public enum Fields
        {
             /// <summary>
             /// There are nine single-bit flags, from 0x001 to 0x100. All ORs every one of them,
             /// giving 0x1FF.
             /// </summary>
             TnNr                 = 0x001
            ,BeteiligtBetrieb     = 0x002
            ,BeteiligtSchule      = 0x004
            ,BeteiligtTraeger     = 0x008
            ,Bezeichnung          = 0x010
            ,Bemerkungen          = 0x020
            ,Reihenfolge          = 0x040
            ,Wertung              = 0x080
            ,Zeitraum             = 0x100
            // Special field groups
            ,Standart             = TnNr | Reihenfolge
            ,All                  = TnNr | BeteiligtBetrieb | BeteiligtSchule | BeteiligtTraeger
                                    | Bezeichnung | Bemerkungen | Reihenfolge | Wertung | Zeitraum
        }
 
        /// <summary>
        /// The default Standart is TnNr | Reihenfolge, that is 0x001 | 0x040 = 0x041. Every other
        /// member needs an explicit flag.
        /// </summary>
        public Fields RequestedFields { get; set; } = Fields.Standart;
    }
}
