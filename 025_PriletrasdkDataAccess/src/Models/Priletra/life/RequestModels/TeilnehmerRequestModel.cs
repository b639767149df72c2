/*
 * Filter for participant queries: ID lists for Mandanten, orders, groups and the participants
 * themselves, plus name and reference-number criteria and a nullable Fields mask. Every list
 * starts as null.
 */
using Priletra.sdk.DataAccess.Models.Priletra.life.Types;
using Priletra.sdk.DataAccess.Models.RequestModels;
using System;
using System.Collections.Generic;

namespace Priletra.sdk.DataAccess.Models.Priletra.life.RequestModels
{
    public class TeilnehmerRequestModel : RequestModel
    {
        public IEnumerable<int> MandantenIDs { get; set; }
        public IEnumerable<int> AuftragsIDs { get; set; }
        public IEnumerable<int> TnGruppenIDs { get; set; }
        public IEnumerable<int> IDs { get; set; }
        public string Name { get; set; }
        public string Referenznummer { get; set; }
        public RefernznummernType? ReferenznummerTyp { get; set; }

        /// <summary>
        /// Unlike the other request models, this mask is nullable, so null is a separate state from
        /// NurIDs (0), and reading .Value while it is null throws InvalidOperationException.
        /// </summary>
        public Fields? RequestedFields { get; set; } = Fields.Standard;

        [Flags]
        public enum Fields
        {
            /// <summary>
            /// Because the value is 0, HasFlag(NurIDs) is true for every mask, so test for it with
            /// equality instead.
            /// </summary>
            NurIDs = 0,

            Name = 1 << 0,
            Abteilung = 1 << 1,
            Ausweisnummer = 1 << 2,
            Foto = 1 << 3,
            Geburtsdatum = 1 << 4,
            Geburtsname = 1 << 5,
            Geburtsort = 1 << 6,
            Geschlecht = 1 << 7,
            IstStaatenlos = 1 << 8,
            
            Referenznummern = 1 << 9,
            Zusatzinformation = 1 << 10,
            Zuständigkeiten = 1 << 11,
            Unterbringung = 1 << 12,
            MedizinischeDaten = 1 << 13,
            SozialversicherungsDaten = 1 << 14,
            WeiterePersöhnlicheMerkmale = 1 << 15,
           


            // Kombinationen
            Standard = Name | Ausweisnummer | Referenznummern,
            /// <summary>
            /// All sets bits 0 through 15, value 65535; Standard is Name | Ausweisnummer |
            /// Referenznummern = 1 + 4 + 512 = 517.
            /// </summary>
            All =  Name | Abteilung | Ausweisnummer | Foto | Geburtsdatum | Geburtsname | Geburtsort | Geschlecht | IstStaatenlos |  
                Referenznummern | Zusatzinformation | Zuständigkeiten | Unterbringung | MedizinischeDaten | SozialversicherungsDaten | WeiterePersöhnlicheMerkmale,
        }
    }
}
