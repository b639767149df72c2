/*
 * Enumerations for choosing a view (the current user's entries or all entries) and for the status
 * of a checked section. Display attributes on the status values supply a name, a short name and a
 * description text.
 */
using System.ComponentModel.DataAnnotations;

namespace Priletra.life {
    /// <summary>
    /// No explicit values, so EinträgeAktuellerUser is 0 and AlleEinträge is 1.
    /// </summary>
    public enum Ansichtstypen { EinträgeAktuellerUser, AlleEinträge };

    /// <summary>
    /// Enumeration for Überprüfungsstatus
    /// </summary>
    public enum AbschnittStatus {
        /// <summary>
        /// Kein Ergebnis
        /// </summary>
        [Display(Name = "Ausstehend", ShortName = "?", Description = "Es wurde bisher kein Ergebnis erfasst.")]
        None = 0,
        /// <summary>
        /// Noch in Bearbeitung
        /// </summary>
        [Display(Name = "In Bearbeitung", ShortName = "?", Description = "Das Ergebnis wird momentan erfasst.")]
        InProcess = 1,
        /// <summary>
        /// Erfolgreich
        /// </summary>
        [Display(Name = "Erfolgreich", ShortName = "?", Description = "Das Ergebnis ist erfolgreich.")]
        Success = 2,
        /// <summary>
        /// Fehlgeschlagen
        /// </summary>
        [Display(Name = "Nicht erfolgreich", ShortName = "?", Description = "Das Ergebnis ist nicht erfolgreich.")]
        Failed = 3,
        /// <summary>
        /// Übersprungen
        /// </summary>
        [Display(Name = "Übersprungen", ShortName = "?", Description = "Das Ergebnis ist (mehr) nicht erforderlich.")]
        Skipped = 4
    }
}
