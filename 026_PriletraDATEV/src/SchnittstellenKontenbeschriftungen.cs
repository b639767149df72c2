/*
 * Holds one account-label record (account number, label text and a language id kept as a string),
 * with attributes giving validation rules and German captions.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Priletra.DATEV
{
    public class SchnittstellenKontenbeschriftungen : SchnittstellenDaten
    {
        #region Konto

        /// <summary>
        /// Range allows 1 to 99999999, so 0 and any number longer than eight digits fail
        /// validation.
        /// </summary>
        [Required, Range(1, 99999999), Display(Name = "Konto", Description = "Kontonummer"), DisplayName("Konto")]
        public Int32 Konto { get; set; }

        #endregion

        #region Kontenbeschriftung

        [Display(Name = "Kontenbeschriftung", Description = "Beschriftung des Kontos"), DisplayName("Kontobeschriftung")]
        public string Kontenbeschriftung { get; set; }

        #endregion

        #region SprachID

        [Display(Name = "Sprach-ID", Description = "Sprach-ID der Kontenbeschriftung"), DisplayName("SprachId")]
        public string SprachID { get; set; }

        #endregion
    }
}
