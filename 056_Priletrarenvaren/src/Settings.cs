/*
 * Holds a single static, writable flag that starts as true.
 */
using Priletra.renvaren;

namespace Priletra.renvaren
{
    public static class Settings
    {
        public static bool EnableHtmlCompression = true;
    }
}
