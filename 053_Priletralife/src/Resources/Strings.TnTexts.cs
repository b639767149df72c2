// Texts of the participant pages (test results, group assignment, lessons) that they read from Strings
// and that the generated part lacks (no .resx of these strings is in the part): the German texts themselves.
namespace Priletra.life.Resources {
    public partial class Strings {
        public static string CloseWithoutSaveActionMenu => "Schließen ohne Speichern";
        public static string MenuActionClose => "Speichern und schließen";
        // Test results: taking over an entry and copying entries to other participants.
        public static string NotesTransfertitle => "Testergebnisse";
        public static string NotesTransferSuccessTitle => "Übernahme erfolgreich";
        public static string NotesTransferSuccessMessage => "Der Eintrag wurde übernommen.";
        public static string TitleSelectDoke => "Teilnehmer auswählen, zu denen kopiert wird";
        public static string NotesCopyTitle => "Testergebnisse";
        public static string NotesCopyMessageTitle => "Kopieren erfolgreich";
        public static string NotesCopyMessagePre1 => "Die Einträge wurden";
        public static string NotesCopyMessagePre2 => "Der Eintrag wurde";
        public static string NotesCopyMessagePost1 => "zu den gewählten Teilnehmern kopiert.";
        public static string NotesCopyMessagePost2 => "zum gewählten Teilnehmer kopiert.";
        public static string NotesLoadeIndicator => "Testergebnisse werden geladen...";
    }
}
