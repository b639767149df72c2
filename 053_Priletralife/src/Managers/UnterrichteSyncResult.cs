/*
 * Bundles a sync outcome: two error references whose non-null state drives the Has flags, plus a
 * nullable flag, all settable after construction.
 */
using Priletra.life.Components;

namespace Priletra.life.Managers
{
    public class UnterrichteSyncResult
    {
        public UnterrichteSyncResult(
            AnwesenheitenError awError,
            bool? ignoreAllFrozenDates
            )
        {
            AwError = awError;
            IgnoreAllFrozenDates = ignoreAllFrozenDates;
        }
        
        public AnwesenheitenError AwError { get; set; }
        public bool HasAwError
        {
            get { return AwError != null; }
        }

        public bool? IgnoreAllFrozenDates { get; set; }

        public bool HasCommonSyncError
        {
            get { return CommonSyncError != null; }
        }

        /// <summary>
        /// The constructor never sets this, so it starts null and HasCommonSyncError stays false
        /// until assigned.
        /// </summary>
        public UnterrichtSyncError CommonSyncError { get; set; }
    }
}
