namespace Z.EntityFramework.Extensions
{
    /// <summary>
    /// Provides methods and properties to manage the license key.
    /// </summary>
    public class LicenseManager
    {
        /// <summary>
        ///     Adds a license for the current assembly
        /// </summary>
        /// <param name="licenseName">Name on the license (e-mail used during the purchase or company name for site license)</param>
        /// <param name="licenseKey">Key of the license</param>
        public static void AddLicense(string licenseName, string licenseKey)
        {
            // Every call is passed straight on to the bulk operations license manager, so both
            // libraries share one license state.
            Z.BulkOperations.LicenseManager.AddLicense(licenseName, licenseKey);
        }

        /// <summary>
        ///     Validates the license key.
        /// </summary>
        /// <returns>True if the license is valid.</returns>
        public static bool ValidateLicense(Z.BulkOperations.ProviderType provider = Z.BulkOperations.ProviderType.SqlServer)
        {
            // The error message is thrown away; use the out overload to see why validation failed.
            // The three fixed flags are passed unchanged.
            return Z.BulkOperations.LicenseManager.ValidateLicense(out string _, provider, true, false, false);
        }

        /// <summary>
        ///     Validates the license key.
        /// </summary>
        /// <param name="errorMessage">Optional string parameter to receive the error message, if there is one.</param>
        /// <param name="provider">The provider type.</param>
        /// <returns>True if the license is valid.</returns>
        public static bool ValidateLicense(out string errorMessage, Z.BulkOperations.ProviderType provider = Z.BulkOperations.ProviderType.SqlServer)
        {
            // Takes the same fixed flags as the overload above; the default provider is SQL
            // Server.
            return Z.BulkOperations.LicenseManager.ValidateLicense(out errorMessage, provider, true, false, false);
        }

        /// <summary>
        ///     Gets if it's running in trial mode
        /// </summary>
        /// <returns>True if current library is in trial mode</returns>
        public static bool IsTrialMode()
        {
            return Z.BulkOperations.LicenseManager.IsTrialMode();
        }

        /// <summary>
        ///     Gets if trial has expired.
        /// </summary>
        /// <returns>True if Bulk Operations trial has expired</returns>
        public static bool IsTrialExpired()
        {
            return Z.BulkOperations.LicenseManager.IsTrialExpired();
        }

        /// <summary>
        ///     Gets if a license key has been added.
        /// </summary>
        /// <returns>True if an added license found</returns>
        public static bool IsLicenseAdded()
        {
            return Z.BulkOperations.LicenseManager.IsLicenseAdded();
        }
    }
}
