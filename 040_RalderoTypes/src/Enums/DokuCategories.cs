/*
 * Categories for schedulable documentation output. The six categories from Personenstammdaten to
 * Kontakte carry a Display attribute with a name and a description of whose data they cover.
 * Benutzer is named "Benutzerdaten" and Kontakte "Kontaktdaten".
 */
using System.ComponentModel.DataAnnotations;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Kategorienaufzählung für planbare Dokumentationsausgabe
    /// </summary>
    public enum DokuCategories
    {
        /// <summary>
        /// Personenstammdaten
        /// </summary>
        [Display(Name = "Personenstammdaten", Description = "Daten, die der Person zugeordnet sind.")]
        Personenstammdaten = 0,

        /// <summary>
        /// Teilnahmedaten
        /// </summary>
        [Display(Name = "Teilnahmedaten", Description = "Daten, die der Teilnahme zugeordnet sind.")]
        Teilnahmedaten = 1,

        /// <summary>
        /// Dokumentation
        /// </summary>
        [Display(Name = "Dokumentation", Description = "Strukturierte Dokumentationsdaten, die der Teilnahme zugeordnet sind.")]
        Dokumentation = 2,

        /// <summary>
        /// Einträge
        /// </summary>
        [Display(Name = "Einträge", Description = "Unstrukturierte Dokumentationsdaten, die der Teilnahme zugeordnet sind.")]
        Einträge = 3,

        /// <summary>
        /// Benutzerdaten
        /// </summary>
        [Display(Name = "Benutzerdaten", Description = "Daten, die dem Benutzer zugeordnet sind.")]
        Benutzer = 4,

        /// <summary>
        /// Kontakte
        /// </summary>
        [Display(Name = "Kontaktdaten", Description = "Daten, die Kontakten zugeordnet sind.")]
        Kontakte = 5,
        /// <summary>
        /// The categories from AnwesenheitRemote (6) to Unterrichte (11) continue the numbering
        /// without gaps. They carry no Display attribute, so they have no Display name or
        /// description.
        /// </summary>
        AnwesenheitRemote = 6,
        Aufgaben = 7,
        Journal = 8,
        MedDat = 9,
        Planung = 10,
        Unterrichte = 11
    }
}
