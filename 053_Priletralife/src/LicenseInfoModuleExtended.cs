using Raldero.connect.core.DataModels;

namespace Priletra.life
{
    /// <summary>
    /// Adds a display name and a module value to LicenseInfoModule.
    /// </summary>
    public class LicenseInfoModuleExtended : LicenseInfoModule
    {
        public string DisplayName { get; set; }
        public Licensing.Modules Value { get; set; }

    }
}
