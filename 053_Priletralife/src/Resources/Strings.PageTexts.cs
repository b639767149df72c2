// Texts that the product, statistics and positions pages read from Strings and that the generated
// part lacks (no .resx of these strings is in the part): the German texts themselves.
namespace Priletra.life.Resources {
    public partial class Strings {
        public static string ButtonSchließen => "Schließen";
        public static string MenuItemActActionMenuClose => "Schließen";
        public static string ProductGroup_DeleteProductGroupDialogTitle => "Produktgruppe löschen";
        public static string ProductGroup_DeleteProductGroupDialogSubTile => "Löschen nicht möglich";
        public static string ProductGroup_DeleteProductGroupDialogMessage => "Die Produktgruppe enthält noch Produkte und kann daher nicht gelöscht werden. Löschen oder verschieben Sie zuerst die Produkte dieser Gruppe.";
        public static string Product_DeleteDialogTitle => "Produkt löschen";
        public static string Product_DeleteDialogSubTitle => "Wirklich löschen?";
        public static string Product_DeleteDialogMessage => "Wollen Sie das ausgewählte Produkt wirklich löschen?";
        // the test results page's action menu
        public static string SaveAndCloseActionMenu => "Speichern und schließen";
        public static string AddItemActionMenuTE => "Testergebnis hinzufügen";
        public static string EditItemActionMenuTE => "Testergebnis bearbeiten";
        public static string DeleteItemActionMenuTE => "Testergebnis löschen";
        public static string CopyItemActionMenuTE => "Testergebnis kopieren";
        public static string ImportActionMenuTE => "In die Dokumentation übernehmen";
    }
}
