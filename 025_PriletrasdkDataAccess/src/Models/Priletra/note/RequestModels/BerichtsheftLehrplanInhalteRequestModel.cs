using System;
using System.ComponentModel.DataAnnotations;
using System.Security.Cryptography;
using Priletra.sdk.DataAccess.Models.ValueTypes;

namespace Priletra.sdk.DataAccess.Models.Priletra.note.RequestModels
{//Priletra.sdk.DataAccess.Models.Priletra.note.RequestModels.BerichtsheftLehrplanInhalteRequestModel
    /// <summary>
    /// This model has no filter parameters, only output field selection.
    /// </summary>
    public class BerichtsheftLehrplanInhalteRequestModel
    {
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
            Kategorie    = 0x01
            ,Bezeichnung = 0x02
            ,Details     = 0x04
            ,Reihenfolge = 0x08
            //--- special field groups
            ,Standart    = Kategorie | Bezeichnung | Details
            ,All         = 0x0F
        }
 
        public Fields RequestedFields { get; set; } = Fields.Standart;
    }
}
