using System;

namespace Raldero.Infrastructure.Extensions {
    /// <summary>
    /// Date checks that BankingTypeAdapater calls under this name; Raldero.Infrastructure (061) holds none.
    /// </summary>
    internal static class DateTimeExtensions {
        /// <summary>
        /// True when Date lies within Von..Bis; an open end (null) does not limit.
        /// </summary>
        internal static bool Valid(DateTime Date, DateTime? Von, DateTime? Bis) {
            return (Von == null || Von <= Date) && (Bis == null || Date <= Bis);
        }
    }
}
