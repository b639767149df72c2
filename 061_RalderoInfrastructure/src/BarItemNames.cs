/*
 * Holds the shared string keys that name bar items.
 */
namespace Raldero.Infrastructure {
    public static class BarItemNames {
        public static string AddressBookItem = "AddressBookItem";
        public static string StartPageItem = "StartPageItem";
    }
}
