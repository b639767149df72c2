/*
 * Describes a request for the active Berichtsheft. One mask selects the Berichtsheft's own fields,
 * and a second mask selects the fields of its Lehrplan entries.
 */
using System;

namespace Priletra.sdk.DataAccess.Models.Priletra.note.RequestModels
{
    public class AktivesBerichtsheftRequestModel
    {
        //Ausgabefelder
        [Flags]
        public enum Fields
        {
            /// <summary>
            /// There are five single-bit flags, from 0x01 to 0x10. All is 0x1F, the OR of all five,
            /// which makes it equal to Standart.
            /// </summary>
            Willkommenstext   = 0x01
            ,Intervall         = 0x02
            ,IstEinträgeÄnderungErlaubt = 0x04
            ,Lehrplan           = 0x08
            ,Bezeichnung        = 0x010
            //--- special field groups
            ,Standart           = Willkommenstext | Intervall | IstEinträgeÄnderungErlaubt | Lehrplan |Bezeichnung
            ,All                = 0x1F
        }
 
        public Fields RequestedFields { get; set; } = Fields.Standart;
        /// <summary>
        /// Uses the field enum of BerichtsheftLehrpläneRequestModel. Its Standart there is
        /// Kategorie | Lernziel | Referenznummern | Zeitraum, which is 0x0F.
        /// </summary>
        public BerichtsheftLehrpläneRequestModel.Fields InnerLehrplanRequest = BerichtsheftLehrpläneRequestModel.Fields.Standart;
    }
}
