// Texts of the eM@w mailbox pages' menus (no .resx of these resource classes is in the part): the
// German texts themselves.
namespace Priletra.life {
    internal static class SharedResources {
        public static string Close => "Schließen";
    }
    internal static class EmawPostfachPageResources {
        public static string SendNewEmpfaenger => "Neue Nachricht an Empfänger";
    }
    internal static class ExportPostfachResources {
        public static string DisplayOriginalTelegram => "Originaltelegramm anzeigen";
        public static string EditTelegram => "Telegramm bearbeiten";
    }
    internal static class EmawResources {
        public static string SignEntry => "Eintrag signieren";
        public static string SendNewEntry => "Neue Mitteilung senden";
        public static string CollectInfo => "Informationen ergänzen";
        public static string ShowCoSachId => "CoSach-ID anzeigen";
    }
}
