/*
 * Describes an address query. The public fields are filters (ID lists, main or correspondence
 * addresses only, a validity period), and the Fields flags choose which output columns come back.
 * Callers set the filters they need, then combine flags with | into RequestedFields.
 */
using Priletra.sdk.DataAccess.Models.ValueTypes;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Security.Cryptography;

namespace Priletra.sdk.DataAccess.Models.Priletra.note.RequestModels
{//Priletra.sdk.DataAccess.Models.Priletra.note.RequestModels.AdressenRequestModel
    public class AdressenRequestModel
    {
        //Parameter
        public IEnumerable<int> IDs;
        /// <summary>
        /// Filters by owning company or person. A null list sets no filter for that key.
        /// </summary>
        public IEnumerable<int> FirmaIDs;
        public IEnumerable<int> PersonenIDs;
        /// <summary>
        /// Each bool narrows the result when true. Setting both asks for addresses that are main
        /// and correspondence addresses at once.
        /// </summary>
        public bool NurHauptanschriften;
        public bool NurKorrespondenzanschriften;
        /// <summary>
        /// Limits the result to addresses valid within this Zeitraum.
        /// </summary>
        public Zeitraum NurImGültigkeitszeitraum;

        //Ausgabefelder
        [Flags]
        public enum Fields
        {
            /// <summary>
            /// Each member is a single bit, so any set of columns fits in one value. For example,
            /// Name | Telefon1 is 0x101. All is 0xFFFF, which covers exactly the sixteen bits
            /// 0x0001 through 0x8000.
            /// </summary>
            Name                       = 0x001
           ,Gültigkeit                 = 0x002
           ,IstHauptanschrift          = 0x004
           ,IstKorrespondenzanschrift  = 0x008
           ,Anschrift                  = 0x010
           ,PersonName                 = 0x020
           ,Land                       = 0x040
           ,Bundesland                 = 0x080
           ,Telefon1                   = 0x100
           ,Telefon2                   = 0x200
           ,EMail1                     = 0x400
           ,EMail2                     = 0x800
           ,Mobil1                     = 0x1000
           ,Mobil2                     = 0x2000
           ,Telefax                    = 0x4000
           ,Homepage                   = 0x8000
            //--- special field groups
           ,Standart                   = Name | Anschrift
           ,All                        = 0xFFFF
        }
 
        /// <summary>
        /// The default Standart is Name | Anschrift, that is 0x001 | 0x010 = 0x011, so only those
        /// two columns are requested unless the caller widens the mask.
        /// </summary>
        public Fields RequestedFields { get; set; } = Fields.Standart;
    }
}
