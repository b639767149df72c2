/*
 * Person data that PersonWithAdresseWrapper forwards member by member; Geschlecht and Geburtsdatum
 * are nullable, so an unset value stays null.
 */
using System;

namespace Priletra.renvaren.AdapterModels
{
    public interface IPerson
    {
        int ID { get; set; }
        string Titel { get; set; }           // Titel
        string Anrede { get; set; }          // Anrede
        string Vorname { get; set; }         // Vorname
        string Nachname { get; set; }        // Nachname
        int? Geschlecht { get; set; }

        string Geburtsort { get; set; }      // Geburtsort
        DateTime? Geburtsdatum { get; set; } // Geburtsdatum
    }
}
