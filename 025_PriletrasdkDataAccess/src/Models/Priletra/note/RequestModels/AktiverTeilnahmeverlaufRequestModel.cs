/*
 * Describes a request for the active Teilnahmeverlauf. VorgängerVerläufe defaults to true, and the
 * Fields flags select which parts of the record come back.
 */
using System;

namespace Priletra.sdk.DataAccess.Models.Priletra.note.RequestModels
{//Priletra.sdk.DataAccess.Models.Priletra.note.RequestModels.AktiverTeilnahmeverlaufRequestModel
    public class AktiverTeilnahmeverlaufRequestModel
    {
        //Parameter
        public bool VorgängerVerläufe = true;

        //Ausgabefelder
        [Flags]
        public enum Fields
        {
            /// <summary>
            /// There are ten single-bit flags, from 0x001 to 0x200. Standart and All both OR all
            /// ten together, giving 0x3FF, so the two groups are equal.
            /// </summary>
            Status                       = 0x001
           ,Auftragsname                 = 0x002
           ,Abschnitte                   = 0x004
           ,eMaw                         = 0x008
           ,Bemerkungen                  = 0x010
           ,Auftraggeber                 = 0x020
           ,AuftragsspezifischeAngaben   = 0x040
           ,PrimärerBetreuer             = 0x080
           ,Förderzeitraum               = 0x100
           ,Teilnahmezeitraum            = 0x200
           //--- special field groups
           ,Standart                     = Status | Auftragsname | Abschnitte | eMaw | Bemerkungen | Auftraggeber | AuftragsspezifischeAngaben | PrimärerBetreuer | Förderzeitraum | Teilnahmezeitraum
           ,All                          = Status | Auftragsname | Abschnitte | eMaw | Bemerkungen | Auftraggeber | AuftragsspezifischeAngaben | PrimärerBetreuer | Förderzeitraum | Teilnahmezeitraum
        }
 
        /// <summary>
        /// By default every field is requested. To narrow the result, assign a subset, for example
        /// Status | Auftragsname, which is 0x003.
        /// </summary>
        public Fields RequestedFields { get; set; } = Fields.Standart;
    }
}
