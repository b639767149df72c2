using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.drive
{
    /// <summary>The lock states of a user row (User.LockReason).</summary>
    internal static class LockReasonType
    {
        internal const int Unlocked = 0;
        internal const int ManuallyLocked = 1;
        internal const int MultipleFailed = 2;
        internal const int TemporaryLockedQLife = 3;
    }

    /// <summary>Limits of the SQL Server datetime column.</summary>
    internal static class QQuery
    {
        internal static DateTime DatabaseMaxDate() => new DateTime(9999, 12, 31, 23, 59, 59);
    }

    public partial class QLDbInterface
    {
        /// <summary>A client a user may work in, with the period the access is valid.</summary>
        public record DbUserMandantID(int MandantID, ZeitraumType Gültigkeit);

        public partial class DbUserMandant
        {
            public DbUserMandant(DbUserMandantID id) : this()
            {
                MandantID = id.MandantID;
                Von = id.Gültigkeit?.Von;
                Bis = id.Gültigkeit?.Bis;
            }
        }
    }
}
