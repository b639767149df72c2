// Menu and button texts that 053's pages and view models read from Strings and that the generated part lacks
// (no .resx of these strings is in the part): the German texts themselves.
namespace Priletra.life.Resources {
    public partial class Strings {
        public static string Close => "Schließen";
        public static string ActionButtonClose => "Schließen";
        public static string ActionMenuClosePageLink => "Seite schließen";
        public static string Add => "Hinzufügen";
        public static string Cancel => "Abbrechen";
        public static string CancelActionMenu => "Abbrechen";
        public static string CloseAndSaveActionMenu => "Speichern und schließen";
        public static string ConfirmationToInvoice => "Auftragsbestätigung in Rechnung umwandeln";
        public static string ContractSyncText => "Verträge abgleichen";
        public static string DelCommand => "Löschen";
        public static string Edit => "Bearbeiten";
        public static string EditCommand => "Bearbeiten";
        public static string ExportXRechnung => "XRechnung exportieren";
        public static string MenuCloseVertragTitle => "Schließen";
        public static string MenuHolidayDelete => "Feiertag löschen";
        public static string MenuHolidayEdit => "Feiertag bearbeiten";
        public static string MenuHolidayNew => "Neuer Feiertag";
        public static string OfferToConfirmation => "Angebot in Auftragsbestätigung umwandeln";
        public static string OfferToInvoice => "Angebot in Rechnung umwandeln";
        public static string OfferToRefund => "Angebot in Gutschrift umwandeln";
        public static string PdfRenew => "PDF neu erstellen";
        public static string PdfShow => "PDF anzeigen";
        public static string Priletra_life_Logviewer_OpenPage => "Protokoll anzeigen";
        public static string Priletra_life_MultiSqlMng => "SQL-Verwaltung";
        public static string Priletra_life_Startpfadekonfigurieren => "Startpfade konfigurieren";
        public static string ReceiptAdd => "Neuer Beleg";
        public static string ReceiptDelete => "Beleg löschen";
        public static string ReceiptDuplicate => "Beleg duplizieren";
        public static string ReceiptEdit => "Beleg bearbeiten";
        public static string ReceiptProcess => "Beleg verarbeiten";
        public static string ReceiptReversePayments => "Zahlungen stornieren";
        public static string ReceiptSendMail => "Beleg per E-Mail senden";
        public static string SaveAndClose => "Speichern und schließen";
        public static string Schliessen => "Schließen";
        public static string ShowSendJobs => "Versandaufträge anzeigen";
        public static string SqlActionUpdateSqlSecTitle => "SQL-Sicherheit aktualisieren";
        public static string SqlActionUpdateUserTitle => "SQL-Benutzer aktualisieren";
        public static string StdTexts => "Standardtexte";
        public static string SystemAction_deleteselection => "Auswahl löschen";
        public static string TopFeiertageBerechnenDeutschland => "Feiertage berechnen (Deutschland)";
        public static string TopFeiertageBerechnenSchweiz => "Feiertage berechnen (Schweiz)";
        public static string TopFeiertageBerechnenÖsterreich => "Feiertage berechnen (Österreich)";
        public static string WizardResources => "Ressourcen-Assistent";
        public static string WizardSepa => "SEPA-Assistent";
        public static string AddBaustein => "Baustein hinzufügen";
        public static string AddBausteinAbschnitt => "Abschnitt hinzufügen";
        public static string ButtonSchliessen => "Schließen";
        public static string CloseAndSave => "Speichern und schließen";
        public static string CloseButton => "Schließen";
        public static string CopyBaustein => "Baustein kopieren";
        public static string DeleteBaustein => "Baustein löschen";
        public static string DeleteBausteinAbschnitt => "Abschnitt löschen";
        public static string EditBausteinAbschnitt => "Abschnitt bearbeiten";
        public static string MenuSchließenDialog => "Schließen";
        public static string MenuLabel_DbConfig => "Datenbankeinstellungen";
        public static string MenuLabel_ServerConfig => "Serverkonfiguration";
    }
}
