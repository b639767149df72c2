using System.ComponentModel.DataAnnotations;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Aufträge zum Kontoabruf
    /// </summary>
    public enum ElectronicBankingOrders
    {
        /// <summary>
        /// Kontoumsätze abrufen
        /// </summary>
        [Display(Name = "Kontoumsätze abrufen", ShortName = "Kontoumsätze")]
        FinAcctMvmtsSpecifiedPeriod = 0x01,

        /// <summary>
        /// Salden abrufen
        /// </summary>
        [Display(Name = "Salden abrufen", ShortName = "Salden")]
        FinAcctBal = 0x02,

        /// <summary>
        /// Kontoumsätze und Salden abrufen
        /// </summary>
        [Display(Name = "Kontoumsätze und Salden abrufen", ShortName = "Umsätze & Salden")]
        MovementsBalances = 0x03,

        /// <summary>
        /// Kontoauszüge abrufen
        /// </summary>
        [Display(Name = "Kontoauszüge abrufen", ShortName = "Kontoauszüge")]
        AccountStatements = 0x04,

        /// <summary>
        /// Dauerauftrag einrichten
        /// </summary>
        [Display(Name = "Dauerauftrag einrichten", ShortName = "Dauerauftrag")]
        FinSepaSetupSto = 0x05,

        /// <summary>
        /// Daueraufträge abrufen
        /// </summary>
        [Display(Name = "Daueraufträge abrufen", ShortName = "Dauerauftragsbestand")]
        FinSepaAllSto = 0x06,

        /// <summary>
        /// Dauerauftrag löschen
        /// </summary>
        [Display(Name = "Dauerauftrag löschen", ShortName = "Dauerauftrag löschen")]
        FinSepaCancelSto = 0x07,

        /// <summary>
        /// Dauerauftrag ändern
        /// </summary>
        [Display(Name = "Dauerauftrag ändern", ShortName = "Dauerauftrag ändern")]
        FinSepaModifySto = 0x08,

        /// <summary>
        /// Einzelüberweisung
        /// </summary>
        [Display(Name = "Einzelüberweisung", ShortName = "Überweisung")]
        FinSepaRemitt = 0x09,

        /// <summary>
        /// Terminüberweisung
        /// </summary>
        [Display(Name = "Terminüberweisung", ShortName = "Terminüberweisung")]
        FinSepaSubmitPostdatedOrder = 0x0A,

        /// <summary>
        /// ausstehende Terminüberweisungen abrufen
        /// </summary>
        [Display(Name = "Ausstehende Terminüberweisungen abrufen", ShortName = "Terminüberweisungen abrufen")]
        FinSepaOutstandingPostdatedOrder = 0x0B,

        /// <summary>
        /// Informationen zum Bausparkonto abrufen
        /// </summary>
        [Display(Name = "Informationen zum Bausparkonto abrufen", ShortName = "Bausparkonto-Infos")]
        FinBuildingSavingsInfos = 0x0C,

        /// <summary>
        /// Umsätze zum Bausparkonto abrufen
        /// </summary>
        [Display(Name = "Umsätze zum Bausparkonto abrufen", ShortName = "Bausparkonto-Umsätze")]
        FinBuildingSavingsMvmts = 0x0D,

        /// <summary>
        /// Kontoumsätze im Format CAMT anfordern
        /// </summary>
        [Display(Name = "Kontoumsätze im Format CAMT anfordern", ShortName = "Umsätze (CAMT)")]
        FinCamtStatement = 0x0E,

        /// <summary>
        /// Kreditkartensalden abrufen
        /// </summary>
        [Display(Name = "Kreditkartensalden abrufen", ShortName = "Kreditkartensalden")]
        FinCreditCardBal = 0x0F,

        /// <summary>
        /// Kreditkartenumsätze abrufen
        /// </summary>
        [Display(Name = "Kreditkartenumsätze abrufen", ShortName = "Kreditkartenumsätze")]
        FinCreditCardMvmts = 0x10,

        /// <summary>
        /// Kreditkarten-Kontoauszüge abrufen
        /// </summary>
        [Display(Name = "Kreditkarten-Kontoauszüge abrufen", ShortName = "Kreditkarten-Kontoauszüge")]
        FinCreditCardStmtListOrder = 0x11,

        /// <summary>
        /// DEKA-Fonds abrufen
        /// </summary>
        [Display(Name = "DEKA-Fonds abrufen", ShortName = "DEKA-Fonds")]
        FinDekaFondsList = 0x12,

        /// <summary>
        /// Festgeldbestand anfordern
        /// </summary>
        [Display(Name = "Festgeldbestand anfordern", ShortName = "Festgeldbestand")]
        FinFixedtermDepositInventory = 0x13,

        /// <summary>
        /// Sammelauftrag
        /// </summary>
        [Display(Name = "Sammelauftrag", ShortName = "Sammelauftrag")]
        FinMultOrder = 0x14,

        /// <summary>
        /// Wertpapierdepotaufstellung abrufen
        /// </summary>
        [Display(Name = "Wertpapierdepotaufstellung abrufen", ShortName = "Wertpapierdepotaufstellung")]
        FinPortfList = 0x15,

        /// <summary>
        /// Kontoverbindungen anfordern
        /// </summary>
        [Display(Name = "Kontoverbindungen anfordern", ShortName = "Kontoverbindungen")]
        FinSepaAcctInfo = 0x16,

        /// <summary>
        /// Umbuchung auf Referenzkonto
        /// </summary>
        [Display(Name = "Umbuchung auf Referenzkonto", ShortName = "Umbuchung")]
        FinSepaReclass = 0x17,

        /// <summary>
        /// Einzellastschrift
        /// </summary>
        [Display(Name = "Einzellastschrift", ShortName = "Lastschrift")]
        FinSepaDirectDebit = 0x18,

        /// <summary>
        /// Sammellastschrift
        /// </summary>
        [Display(Name = "Sammellastschrift", ShortName = "Sammellastschrift")]
        FinSepaMultiDirectDebit = 0x19,

        /// <summary>
        /// Ausstehende Aufträge
        /// </summary>
        [Display(Name = "Ausstehende Aufträge", ShortName = "Ausstehende Aufträge")]
        FinDistOrderList = 0x1A,

        /// <summary>
        /// Auftrag signieren
        /// </summary>
        [Display(Name = "Auftrag signieren", ShortName = "Auftrag signieren")]
        FinDistSignatur = 0x1B,
        AccountReclassing = 28,
        Auslandsgutschrift = 29,
        CustomerCreditTransfer = 30,
        CustomerDirectDebit = 31,
        Dauergutschrift = 32,
        DirectDebit = 33,
        EinmaligerLastschrift = 34,
        eLastschrift = 35,
        Electra = 36,
        Gutschrift = 37,
        Lastschrift = 38,
        MultibankDebit = 39,
        MultibankTransfer = 40,
        SEPAGutschrift = 41,
        SEPALastschrift = 42,
        StatusInformation = 43,
        Terminfunktion = 44,
        ListeAbrufen = 45,
        Kontoumsatzliste = 46,
        KontostandAbrufen = 47,
        UmsatzAbrufen = 48,
        BenachrichtigungenAbrufen = 49,
        AuftragFreigeben = 50
    }
}
