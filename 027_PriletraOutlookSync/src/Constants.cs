/*
 * Holds a string constant shared across the program.
 */
namespace Priletra.OutlookSync{
    public class Constants{
        public const string SyncProcessInitializedId = "Sync.Initialized";
    }
}
