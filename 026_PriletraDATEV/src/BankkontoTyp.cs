/*
 * Holds one bank connection as plain settable properties with no logic of its own. MaxLength
 * attributes set a character cap per field, for example 8 for the bank code, 10 for the account
 * number, 34 for the IBAN and 11 for the SWIFT code. DisplayName attributes give each field a
 * label. Both kinds of attribute matter only to code that reads them, such as validators or
 * data-binding UI. The main-account flag and the two validity dates are nullable, so null means
 * not given rather than false or some default date. IbanKorrekt carries Obsolete, so code that
 * uses it compiles with a warning, yet it stays a settable string of at most one character.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Priletra;

namespace Priletra.DATEV
{
    /// <summary>
    /// Bankkontotyp
    /// </summary>
    public class BankkontoTyp
    {
        /// <summary>
        /// Bankleitzahl
        /// </summary>
        [MaxLength(8)]
        [System.ComponentModel.DisplayName("Bankleitzahl")]
        public string Bankleitzahl { get; set; }

        /// <summary>
        /// Bankbezeichnung
        /// </summary>
        [MaxLength(30)]
        [System.ComponentModel.DisplayName("Bankbezeichnung")]
        public string Bankbezeichnung { get; set; }

        /// <summary>
        /// Bankkontonummer
        /// </summary>
        [MaxLength(10)]
        [System.ComponentModel.DisplayName("Bankkontonummer")]
        public string Kontonummer { get; set; }

        /// <summary>
        /// Länderkennzeichen
        /// </summary>
        [MaxLength(2)]
        [System.ComponentModel.DisplayName("Länderkennzeichen")]
        public string Länderkennzeichen { get; set; }

        /// <summary>
        /// IBAN
        /// </summary>
        [MaxLength(34)]
        [System.ComponentModel.DisplayName("IBAN")]
        public string IBAN { get; set; }

        /// <summary>
        /// IBAN ist korrekt.
        /// Dieses Feld ist jetzt Leerfeld
        /// </summary>
        [Obsolete("Dieses Feld ist jetzt Leerfeld")]
        [MaxLength(1)]
        [System.ComponentModel.DisplayName("IBAN korrekt")]
        public string IbanKorrekt { get; set; }

        /// <summary>
        /// SWIFTCode
        /// </summary>
        [MaxLength(11)]
        [System.ComponentModel.DisplayName("SWIFT Code")]
        public string SWIFTCode { get; set; }

        /// <summary>
        /// Kontoinhaber
        /// </summary>
        [MaxLength(70)]
        [System.ComponentModel.DisplayName("Abweichender Kontoinhaber")]
        public string AbwKontoinhaber { get; set; }

        /// <summary>
        /// Hauptkonto?
        /// </summary>
        [System.ComponentModel.DisplayName("Kennzeichen als Hauptbankverbindung")]
        public bool? IstHauptKonto { get; set; }

        /// <summary>
        /// Kontoverbindung gültig von
        /// </summary>
        [System.ComponentModel.DisplayName("Bankverbindung gültig von")]
        public DateTime? KontoGültigVon { get; set; }

        /// <summary>
        /// Kontoverbindung gültig bis
        /// </summary>
        [System.ComponentModel.DisplayName("Bankverbindung gültig bis")]
        public DateTime? KontoGültigBis { get; set; }

        /// <summary>
        /// SEPA Mandatsreferenz
        /// </summary>
        [MaxLength(35)]
        [System.ComponentModel.DisplayName("SEPA-Mandatsreferenz")]
        public string SEPAMandatsreferenz { get; set; }

        /// <summary>
        /// Does nothing beyond default initialisation, so every string and nullable property starts
        /// as null. Callers set values afterwards, for example through an object initializer or any
        /// code that needs a public parameterless constructor.
        /// </summary>
        public BankkontoTyp() { }
    }
}
