using System;
using Raldero.Components.UI;
using Priletra.life.data.EntityClasses;

namespace Priletra.life
{
    /// <summary>
    /// Datenhaltungsobjekt, welches die Daten eines Umsatzes bzgl. der GUI-Darstellung (u. a. Formatierung) modelliert.
    /// </summary>
    internal class OnlineBankingUmsatzViewModel : ViewModelBase
    {
        #region Member

        /// <summary>
        /// Der SQL-Eintrag
        /// </summary>
        private readonly BankverbindungenUmsätze _DbEntry;

        #endregion

        #region Konstruktoren

        /// <summary>
        /// Konstruktor für den ViewmodelEintrag.
        /// </summary>
        /// <param name="ReferencedDbEntry">Der SQL-Datenbank Eintrag</param>
        public OnlineBankingUmsatzViewModel(BankverbindungenUmsätze ReferencedDbEntry) => this._DbEntry = ReferencedDbEntry;

        #endregion

        #region Properties

        /// <summary>
        /// Read-only access to the wrapped row; the formatted properties below read from it on
        /// every call and keep no copy.
        /// </summary>
        public BankverbindungenUmsätze DbEntry => this._DbEntry;

        /// <summary>
        /// Der Umsatz - wird das Entry als Storno angesehen, so ist dieser Betrag negativ.
        /// <para>Für Soll-Umsätze ist ebenfalls negativ.</para>
        /// </summary>
        public decimal Umsatz => this._DbEntry.Umsatz.Betrag.Value * (decimal)(this._DbEntry.Umsatz.SH == "S" || this._DbEntry.UmsatzIstStorno ? -1 : 1);

        /// <summary>
        /// Der Saldo
        /// </summary>
        public decimal Saldo => this._DbEntry.Schlusssaldo.Betrag.Value * (decimal)(this._DbEntry.Schlusssaldo.SH == "S" ? -1 : 1);

        /// <summary>
        /// Das Buchungsdatum
        /// </summary>
        public DateTime Buchungsdatum => this._DbEntry.Umsatz.Buchungsdatum.Value;

        /// <summary>
        /// Die Valuta
        /// </summary>
        public DateTime Valuta => this._DbEntry.Valuta;

        /// <summary>
        /// Der Buchungstext
        /// </summary>
        public string Buchungstext => this._DbEntry.Buchungstext;

        /// <summary>
        /// Die Auszugsnummer
        /// </summary>
        public string Auszug => this._DbEntry.AuszugsnummerORG;

        /// <summary>
        /// Der Auftraggeber Name
        /// <para>kann null sein</para>
        /// </summary>
        public string AuftraggeberName => this._DbEntry.AuftraggeberName;

        /// <summary>
        /// Der Auftraggeber Kontonummer
        /// </summary>
        public string AuftraggeberKontonummer => this._DbEntry.AuftraggeberKontonummer;

        /// <summary>
        /// Der Auftraggeber Bankkennung
        /// </summary>
        public string AuftraggeberBankkennung => this._DbEntry.AuftraggeberBankkennung;

        /// <summary>
        /// Der Verwendungszweck
        /// </summary>
        public string Verwendungszweck => this._DbEntry.Verwendungszweck;

        /// <summary>
        /// Das Änderungstracking soll <b>nicht</b> aktiv sein.
        /// </summary>
        protected override bool ChangeTrackingEnabled => false;
        #endregion

    }
}
