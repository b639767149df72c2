/*
 * Registers a license name and key with the Z.EntityFramework.Classic EntityFrameworkManager
 * through one static call.
 */
using Z.EntityFramework.Classic;

namespace Priletra.life.data
{
    public class Licensing
    {
        public static void SetLicense()
        {
            EntityFrameworkManager.AddLicense("LICENSE_NAME_PLACEHOLDER", "LICENSE_KEY_PLACEHOLDER");
        }
    }
}
