/*
 * Declares the mailbox page's routed commands as static fields, plus fixed lookup lists of type
 * names and status numbers. Several fields are built from fields declared above them: the answer
 * command's text and the grouped command collection. Those fields depend on C# running static
 * initializers in textual order. The callback at the end closes an info-collection run. It reports
 * either an error or success, saving the page first in the success case, and then resets the
 * collecting flag and the view model's busy state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Raldero.Components.Dialogs;

namespace Priletra.life
{
    public abstract partial class PostfachPageBase : BasePage
    {
        #region Command-Definitions

        /// <summary>
        /// Each command name here is one string of three '|'-separated parts: an identifier, a
        /// short German title and a German description. The owner type is always PostfachPageBase.
        /// </summary>
        public static RoutedCommand LinkUserCommand = new RoutedCommand("User_WIZ|Tn-Assistent öffnen|Ermöglicht das Öffnen eines Assistenten um die EMAW-Nachrichten einem vorhanden Tn zuzuweisen bzw. einen neuen Tn zu erstellen.", typeof(PostfachPageBase));
        public static RoutedCommand AddAuftragCommand = new RoutedCommand("Auftrag_ADD|Neuen Auftrag anlegen|Ermöglicht das Anlegen eines neuen Auftrags aus EMAW-Nachrichten.", typeof(PostfachPageBase));
        public static RoutedCommand LinkAuftragCommand = new RoutedCommand("Auftrag_LINK|Auftrag zuordnen|Ordnet die EMAW-Nachrichten einem Auftrag zu", typeof(PostfachPageBase));
        public static RoutedCommand SendEntryCommand = new RoutedCommand("Emaw_SEND|Ereignis senden|Erlaubt es ein EMAW-Ereignis ZustItem.B. nach einem Fehler erneut zu versenden", typeof(PostfachPageBase));
        public static RoutedCommand DelAllEntryCommand = new RoutedCommand("Emaw_DELLALL|Löschfunktion ein-/ausblenden|Ermöglicht es, die Löschen-Funktion für alle Nachrichten ein- bzw. auszublenden", typeof(PostfachPageBase));
        /// <summary>
        /// Unlike the '|' form, this name is a single '#'-prefixed token with no title or
        /// description part, as are ShowEntryCommand and GotoPostfachCommand.
        /// </summary>
        public static RoutedCommand ShowCoSachCommand = new RoutedCommand("#Emaw_coSach", typeof(PostfachPageBase));
        public static RoutedCommand OpenXMLCommand = new RoutedCommand("Emaw_OpenXML|EMAW-Nachricht öffnen|Ermöglicht es, die EMAW-Nachricht außerhalb von Priletra.life zu öffnen.", typeof(PostfachPageBase));
        public static RoutedCommand OpenAnhangCommand = new RoutedCommand("Emaw_OpenPDF|EMAW-Anhang öffnen|Ermöglicht es, die EMAW-Anhänge zu öffnen.", typeof(PostfachPageBase));
        public static RoutedCommand CollectInfoCommand = new RoutedCommand("Emaw_INFO|Informationen ergänzen|Erlaubt es, weitere Informationen für die angezeigten Ereignisse zu sammeln und anzuzeigen", typeof(PostfachPageBase));
        public static RoutedCommand DoEntryCommand = new RoutedCommand("Emaw_PROCESS|Ereignis verarbeiten|Gestattet es dem Benutzer, EMAW-Ereignisse zu verarbeiten", typeof(PostfachPageBase));
        public static RoutedCommand KorrekturCommand = new RoutedCommand("Emaw_CORRECT|Nachricht korrigieren|Ermöglicht es, eine Korrektur für bestimmte Ereignisse zu senden.", typeof(PostfachPageBase));
        
        /// <summary>
        /// Must stay above AnswerCommand. Static fields initialize in textual order, so if this
        /// moved below, string.Join would receive null and throw while the type initializes.
        /// </summary>
        private static readonly string[] AnswerTypes = new[] { "Mitteilung" };
        
        /// <summary>
        /// The description embeds AnswerTypes joined by ", ". With the single entry this gives
        /// "...vom Typ Mitteilung ) zu antworten."; adding "X" would give "Mitteilung, X".
        /// </summary>
        public static RoutedCommand AnswerCommand = new RoutedCommand("Emaw_ANSWER|Antwort erstellen|Ermöglicht es auf Ereignisse vom Typ " + string.Join(", ", AnswerTypes) + " ) zu antworten.", typeof(PostfachPageBase));
        
        public static RoutedCommand DelEntryCommand = new RoutedCommand("Emaw_DEL|EMAW-Nachricht löschen|Gestattet das Löschen von EMAW-Nachrichten, sofern möglich.", typeof(PostfachPageBase));
        public static RoutedCommand ArchiveEntryCommand = new RoutedCommand("Emaw_Archive|EMAW-Nachricht archivieren|Ermöglicht das Archivieren von EMAW-Nachrichten", typeof(PostfachPageBase));
        public static RoutedCommand ShowEntryCommand = new RoutedCommand("#Emaw_SHOW", typeof(PostfachPageBase));
        public static RoutedCommand SignEntryCommand = new RoutedCommand("Emaw_SIGN|Anlagen signieren|Ermöglicht es, die noch nicht signierten Anlagen zu signieren.", typeof(PostfachPageBase));
        public static RoutedCommand GotoPostfachCommand = new RoutedCommand("#Emaw_GOTO", typeof(PostfachPageBase));
        
        /// <summary>
        /// Plain identifier with neither the '|' parts nor the '#' prefix.
        /// </summary>
        public static RoutedCommand NewEntryCommand = new RoutedCommand("Emaw_NEW", typeof(PostfachPageBase));
        /// <summary>
        /// Every command listed is declared above, so none is null here. A command declared below
        /// this line would still be null when the array is built.
        /// </summary>
        private static readonly IEnumerable<RoutedCommand> eMawCommands = new[] { DoEntryCommand, SendEntryCommand, DelEntryCommand, SignEntryCommand, AnswerCommand, ShowEntryCommand, ArchiveEntryCommand };
        #endregion
        
        private static readonly IEnumerable<string> KorrekturTypes =
        [
            "KooperationBetrieb",
            "MitteilungPraktikumsverguetung",
            "WechselAusbildungsform",
            "WechselAusbildungsformV2",
            "Korrektur",
            "WochenFehlzeit",
            "AnwesenheitMonat",
            "Unterbrechungszeitraum"
        ];

        private static readonly IEnumerable<int> Fixstatus = new[] { 12, 13 };

        private static readonly IEnumerable<int> KorrekturAllowedStatus = new[]
        {
            3,
            5
        };

        /// <summary>
        /// Callback Informationen beschaffen
        /// </summary>
        /// <param name="o">Null bei Erfolg.</param>
        private void OnInfoCollected(object? o)
        {
            if (o != null) Msg.Show("EMAW-Verlauf", "Fehler beim Ergänzen der Informationen", "Es ist ein Fehler beim Ergänzen der Informationen aufgetreten. Der folgende Fehlertext gibt evtl. Aufschluss über die Fehlerursache:", MsgButtons.OK, MsgIcons.Error, MsgResult.OK, (Exception?)o);
            else if (SavePage()) Msg.Show("EMAW-Verlauf", "Informationen ergänzen", "Der Vorgang wurde erfolgreich abgeschlossen.", MsgButtons.OK, MsgIcons.Ok, MsgResult.None);
            // Runs on both the error and success paths, after any message box call has returned.
            Collecting = false;
            ViewModel.ClearBusy();
        }
    }
}
