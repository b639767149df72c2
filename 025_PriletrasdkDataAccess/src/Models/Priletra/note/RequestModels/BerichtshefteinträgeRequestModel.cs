/*
 * Describes a Berichtsheft-entry query, filtered by IDs and a Zeitraum, with flags that select
 * Anwesenheitstyp and Zeitraum.
 */
using Priletra.sdk.DataAccess.Models.ValueTypes;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Security.Cryptography;

namespace Priletra.sdk.DataAccess.Models.Priletra.note.RequestModels
{
    public class BerichtshefteinträgeRequestModel
    {
        //Parameter
        public IEnumerable<int> IDs;
        /// <summary>
        /// Limits the result to entries within this period. Left null, it sets no period filter.
        /// </summary>
        public Zeitraum ImZeitraum;

        //Ausgabefelder
        [Flags]
        public enum Fields
        {
             /// <summary>
             /// There are only two bits, so Standart and All are both 0x003 and request everything.
             /// </summary>
             Anwesenheitstyp      = 0x001
            ,Zeitraum             = 0x002
            //--- special field groups
            ,Standart             = Anwesenheitstyp | Zeitraum
            ,All                  = Anwesenheitstyp | Zeitraum
        }
 
        public Fields RequestedFields { get; set; } = Fields.Standart;
    }
}
