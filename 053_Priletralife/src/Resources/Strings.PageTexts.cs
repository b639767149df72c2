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
    }
}
