using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Security.Cryptography;

namespace Priletra.sdk.DataAccess.Models.Priletra.note.RequestModels
{//Priletra.sdk.DataAccess.Models.Priletra.note.RequestModels.KontakteRequestModel
    /// <summary>
    /// Fields mirror AusbildungsRequestModel bit for bit; changes to one enum may need matching
    /// changes in the other.
    /// </summary>
    public class KontakteRequestModel
    {
        //Parameter
        public IEnumerable<int> IDs;

        //Ausgabefelder
        [Flags]
        public enum Fields
        {
            /// <summary>
            /// A number identifying the course that the student is participating in
            /// </summary>
             DKZ                            = 0x001
            ,/// <summary>
            /// A number representing the status of the course
            /// </summary>
             Status                         = 0x002
            ,/// <summary>
            /// A string representing the final result of the course.
            /// </summary>
             Abschluss                      = 0x004
            ,/// <summary>
            /// A string of remarks of the person.
            /// </summary>
             Bemerkungen                    = 0x008
            ,/// <summary>
            /// A number indicating the registration number of the person.
            /// </summary>
             EintragungNr                   = 0x010
            ,/// <summary>
            /// A boolean value indicating whether the person is currently enrolled in the course or not.
            /// </summary>
             IstAktuell                     = 0x020
            ,/// <summary>
            /// A string representing the occupation that the person is training for.
            /// </summary>
             Ausbildungsberuf               = 0x040
            ,/// <summary>
            /// A number indicating the format of the course (e.g., full-time, part-time, online).
            /// </summary>
             Ausbildungsform                = 0x080
            ,/// <summary>
            /// A string representing the name of the training academy or institution where the course is being held.
            /// </summary>
             EintragungInstitut             = 0x100
            /// <summary>
            /// An object representing the duration of the course.
            /// </summary>
            ,Zeitraum                       = 0x200
            ,/// <summary>
            /// An object representing cooperation between the company and educational institution.
            /// </summary>
             KooperationBetriebEreignis     = 0x400
            ,/// <summary>
            /// An event representing a change of the format of the course.
            /// </summary>
             WechselAusbildungsformEreignis = 0x800
            //--- special field groups
            ,Standart                       = 0xFFF
            ,All                            = 0xFFF
        }
 
        /// <summary>
        /// Adding a bit above 0x800 requires widening both groups.
        /// </summary>
        public Fields RequestedFields { get; set; } = Fields.Standart;
    }
}
