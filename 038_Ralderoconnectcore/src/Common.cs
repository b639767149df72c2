/*
 * Reduces a database name to its short number: the first case-insensitive match of NameRegEx is
 * upper-cased, then a trailing "-LIFE" or a leading "DB-" is cut off. A name with no match comes
 * back unchanged, and DEMO, SEMINAR and TEST matches come back upper-cased as matched. Example:
 * "cust_1234-life" matches "1234-life", which becomes "1234-LIFE" and then "1234"; "db-42" gives
 * "42".
 */
using NLog;

namespace Raldero.connect.core
{

    using System;
    using System.Text.RegularExpressions;

    public static class Common
    {
        public static string GetDatabaseNo(string DatabaseName)
        {
            if (string.IsNullOrEmpty(DatabaseName))
            {
                Log.Warn("Called GetDatabaseNo without DatabaseName.");
                throw new ArgumentNullException(nameof(DatabaseName));
            }

            var m = NameRegEx.Match(DatabaseName);
            var dbNo = m.Value?.Trim()?.ToUpper();

            if (string.IsNullOrWhiteSpace(dbNo))
            {
                return DatabaseName;
            }

            // A bare "-LIFE" or "DB-" match with no digits yields an empty string here, not the
            // input.
            if (dbNo.EndsWith("-LIFE"))
            {
                return dbNo.Substring(0, dbNo.Length - 5);
            }
            if (dbNo.StartsWith("DB-"))
            {
                return dbNo.Substring(3);
            }

            return dbNo;
        }

        static Logger _Logger;
        internal static NLog.Logger Log => _Logger ?? (_Logger = NLog.LogManager.GetLogger("core.Common"));

        /// <summary>
        /// Alternatives are tried left to right, so "SEMINARADMIN[0-9]*" comes before
        /// "SEMINAR[0-9]*" to let "SEMINARADMIN5" match as a whole.
        /// </summary>
        static Regex NameRegEx = new Regex(@"([0-9]*-LIFE|DB-[0-9]*|DEMO[0-9]*|SEMINARADMIN[0-9]*|SEMINAR[0-9]*|TEST)", RegexOptions.IgnoreCase);
    }

}
