using Raldero.connect.core.DataModels;

namespace Priletra.life
{
    /// <summary>
    /// Written from its caller (Licensing.GetLicense): a module of the licence answer as one of
    /// its derived types, with the module's values copied over.
    /// </summary>
    public static class LicenseInfoModuleAs
    {
        public static T As<T>(this LicenseInfoModule module) where T : LicenseInfoModule, new()
        {
            var result = new T();
            foreach (var property in typeof(LicenseInfoModule).GetProperties())
                if (property.CanRead && property.CanWrite)
                    property.SetValue(result, property.GetValue(module));
            return result;
        }
    }
}
