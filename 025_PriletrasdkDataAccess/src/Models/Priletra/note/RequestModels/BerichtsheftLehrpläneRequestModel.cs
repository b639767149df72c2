using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Security.Cryptography;
using Priletra.sdk.DataAccess.Models.ValueTypes;
using Priletra.sdk.DataAccess.Models.Priletra.note.Models;

namespace Priletra.sdk.DataAccess.Models.Priletra.note.RequestModels
{//Priletra.sdk.DataAccess.Models.Priletra.note.RequestModels.BerichtsheftLehrpläneRequestModel
    /// <summary>
    /// IDs, BerichtsheftIDs and MandantIDs are public fields, null when not set.
    /// </summary>
    public class BerichtsheftLehrpläneRequestModel
    {
		//Parameter
		public IEnumerable<int> IDs;
        public IEnumerable<int> BerichtsheftIDs;
        public IEnumerable<int> MandantIDs;

        //Ausgabefelder
        [Flags]
        public enum Fields
        {
            //Kategorie der Lernziele / Inhalte
            //Diese sind nach der Ausbildungsordnung und deren Prüfungsaufgabe definiert
						 // Nomenklatur/Struktur: 
                         // "Nummer: Titel; Schwerpunkte/Unterpunkte;"
						 // "Nummer: Titel; Schwerpunkte/Unterpunkte;, Schwerpunkte/Unterpunkte;, Schwerpunkte/Unterpunkte[; Nummer, Titel, Schwerpunkte/Unterpunkte….]"
                         // "=> Max 200 Zeichen inkl Nummerierung!"
                         // "Falls mehr notwendig Kategorie auf mehrere Zeilen verteilen!"
             Kategorie      = 0x01
             //Lernziel (Titel)
            ,Lernziel       = 0x02
            //nach AO und Prüfungsanforderung
            ,Referenznummern= 0x04
            //Vorgesehene Zeitraum für den Lehrplan des Berichtsheftes
            ,Zeitraum       = 0x08
            //--- special field groups
            ,Standart       = Kategorie | Lernziel | Referenznummern | Zeitraum
            ,All            = 0x0F
        }
 
        public Fields RequestedFields { get; set; } = Fields.Standart;
    }
}
