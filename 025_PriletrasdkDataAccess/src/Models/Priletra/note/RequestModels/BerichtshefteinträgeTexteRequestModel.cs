/*
 * Describes a query for entry texts, filtered by text IDs, entry IDs or section IDs, with eight
 * flags that choose the returned columns.
 */
using System;
using System.Collections.Generic;

namespace Priletra.sdk.DataAccess.Models.Priletra.note.RequestModels
{
    public class BerichtshefteinträgeTexteRequestModel
    {
        //Parameter
        public IEnumerable<int> IDs;
        public IEnumerable<int> EinträgeIDs;
        /// <summary>
        /// A null list applies no filter on that key.
        /// </summary>
        public IEnumerable<int> IndividufenveRixbschnittIDs;
        public IEnumerable<int> LehrplanabschnittIDs;

        //Ausgabefelder
        [Flags]
        public enum Fields
        {
             /// <summary>
             /// The eight single bits run from 0x01 to 0x80, and All is 0xFF. Standart is Status |
             /// Inhalt | Zeit | ZeitEinheit = 0x02 | 0x01 | 0x10 | 0x08 = 0x1B.
             /// </summary>
             Inhalt                         = 0x01
            ,Status                         = 0x02
            ,Zeitraum                       = 0x04
            ,ZeitEinheit                    = 0x08
            ,Zeit                           = 0x10
            ,AbweichenderAnwesenheitstyp    = 0x20
            ,RelatedEducationPart            = 0x40
            ,AnmerkungenBetreuer            = 0x80
            //--- special field groups
            ,Standart                       = Status | Inhalt | Zeit | ZeitEinheit
            ,All                            = 0xFF
        }
 
        /// <summary>
        /// Zeit is in Standart together with ZeitEinheit, so the amount is not returned without its
        /// unit by default.
        /// </summary>
        public Fields RequestedFields { get; set; } = Fields.Standart;
    }
}
