using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Z.BulkOperations
{
    /// <summary>
    /// The static LicenseManager.
    /// </summary>
    public class LicenseManager
    {
        /// <summary>
        /// Shared by all callers and replaced wholesale on clear, so a caller that read the old bag
        /// keeps seeing the entries it had.
        /// </summary>
        internal static ConcurrentBag<Tuple<string, string>> Licenses;

        static LicenseManager()
        {
            Licenses = new ConcurrentBag<Tuple<string, string>>();
            // The empty bag is overwritten at once by the collection from EntityFrameworkManager,
            // so both libraries read and add to the same license store.
            Licenses = Z.EntityFramework.Classic.EntityFrameworkManager.Internal.GetLicenses();
        }

        /// <summary>
        /// Validate the current license.
        /// </summary>
        public static bool ValidateLicense(ProviderType provider = ProviderType.SqlServer)
        {
            string errorMessage;
            return LicenseValidator.ValidateLicense(out errorMessage, provider, null, null, null, false);
        }

        /// <summary>
        /// Validate the current license with an error message if the license is invalid.
        /// </summary>
        public static bool ValidateLicense(out string errorMessage, ProviderType provider = ProviderType.SqlServer)
        {
            return LicenseValidator.ValidateLicense(out errorMessage, provider, null, null, null, false);
        }

        /// <summary>
        /// Validate the current license with other parameters to obtain an error message if the license is invalid.
        /// </summary>
        public static bool ValidateLicense(out string errorMessage, ProviderType provider, bool isEntityFramework, bool isDapper, bool isLinqToSql)
        {
            return LicenseValidator.ValidateLicense(out errorMessage, provider, isEntityFramework, isDapper, isLinqToSql, false);
        }

        /// <summary>
        /// Indicates if the trial mode is active.
        /// </summary>
        /// <returns>Returns True if the trial mode is active.</returns>
        public static bool IsTrialMode()
        {
            // Trial mode holds only while no license is added and the expiration date is still
            // ahead; adding any license ends it at once.
            return !IsLicenseAdded() && IsTrialExpired() == false;
        }

        /// <summary>
        /// Indicates if the trial mode is expired.
        /// </summary>
        /// <returns>Returns True if the trial mode is expired.</returns>
        public static bool IsTrialExpired()
        {
            // Uses local time, so the boundary moves with the machine's time zone; the trial
            // counts as expired from the expiration instant on.
            return DateTime.Now >= LicenseValidator.GetExpirationDate();
        }

        /// <summary>
        /// Indicate if a license was added
        /// </summary>
        /// <returns>Returns True if at least one license was added.</returns>
        public static bool IsLicenseAdded()
        {
            return Licenses.Count > 0;
        }

        /// <summary>
        /// Add a new license that can be used in the next query or to update.
        /// </summary>
        /// <param name="licenseName"> The name of the license including the license type.</param>
        /// <param name="licenseKey">The license key. A valid license with the right name will be required.</param>
        public static void AddLicense(string licenseName, string licenseKey)
        {
            // The reserved name "ClearLicense" empties the store instead of adding one. It is
            // checked before any other rule, so it still works while the trial is enabled and its
            // key is never examined.
            if (licenseName.Equals("ClearLicense"))
            {
                LicenseValidator.RemoveLicenses();
                // Assigns a fresh bag rather than emptying the old one, because ConcurrentBag has
                // no Clear on .NET Standard 2.0.
                Licenses = new ConcurrentBag<Tuple<string, string>>();
                return;
            }

            // Once the trial is enabled no license can be added, only cleared.
            if (LicenseValidator.IsTrialEnabled)
            {
                string exceptionMessage = "The trial is enabled, a license cannot be added once the trial is enabled." + Z.BulkOperations.ExceptionMessage.PleaseReportTheIssue16();
                {
                    throw new System.Exception(exceptionMessage);
                }
            }

            // Matched case-insensitively, so "LicenseName" and "[LICENSENAME]" are both rejected.
            if (licenseName.Equals("licensename", StringComparison.OrdinalIgnoreCase) == true ||
                licenseName.Equals("[licensename]", StringComparison.OrdinalIgnoreCase) == true)
            {
                throw new System.Exception("The License name cannot be the placeholder '[licenseName]. Make sure to use the license name provided.");
            }

            if (licenseKey.Equals("licensekey", StringComparison.OrdinalIgnoreCase) == true ||
                licenseKey.Equals("[licensekey]", StringComparison.OrdinalIgnoreCase) == true)
            {
                throw new System.Exception("The License key cannot be the placeholder '[licenseKey]. Make sure to use the license key provided.");
            }

            // These checks come after the placeholder checks, which already call Equals on the
            // name and the key, so a null argument throws NullReferenceException before reaching
            // them.
            if (string.IsNullOrEmpty(licenseName))
            {
                throw new System.Exception("The License Name cannot be null or empty.");
            }

            if (string.IsNullOrEmpty(licenseKey))
            {
                throw new System.Exception("The License Key cannot be null or empty.");
            }

            {
                // Compares the trimmed input with the stored pairs, which are trimmed when added,
                // so surrounding whitespace does not produce a duplicate. Comparison is ordinal
                // and case-sensitive.
                foreach (var item in Licenses)
                {
                    if (item.Item1 == licenseName.Trim())
                    {
                        if (item.Item2 == licenseKey.Trim())
                        {
                            // Already added
                            return;
                        }
                    }
                }
            }

            // The scan and the add are not atomic; two threads adding the same pair at once can
            // both store it.
            Licenses.Add(new Tuple<string, string>(licenseName.Trim(), licenseKey.Trim()));
        }
    }

    /// <summary>
    /// Log entry.
    /// </summary>
    public class LogEntry
    {
    }

    /// <summary>
    /// Result infomation.
    /// </summary>
    public class ResultInfo
    {
        /// <summary>
        /// Rows affected by the query.
        /// </summary>
        public int RowsAffected { get; set; }

        /// <summary>
        /// Rows affected by the query that are inserted.
        /// </summary>
        public int RowsAffectedInserted { get; set; }

        /// <summary>
        /// Rows affected by the query that are updated.
        /// </summary>
        public int RowsAffectedUpdated { get; set; }

        /// <summary>
        /// Rows affected by the query that are deleted.
        /// </summary>
        public int RowsAffectedDeleted { get; set; }

        /// <summary>
        /// Rows affected by the query that are soft deleted.
        /// </summary>
        public int RowsAffectedSoftDeleted { get; set; }

        /// <summary>
        /// Type of the object.
        /// </summary>
        public Type Type { get; set; }

        /// <summary>
        /// Table name with its results.
        /// </summary>
        public Dictionary<string, ResultInfo> ResultByTableName { get => resultByTableName; set => resultByTableName = value; }

        /// <summary>
        /// Initialized here so that ResultByTableName is never null unless a caller sets it to
        /// null.
        /// </summary>
        private Dictionary<string, ResultInfo> resultByTableName = new Dictionary<string, ResultInfo>();
    }
}
