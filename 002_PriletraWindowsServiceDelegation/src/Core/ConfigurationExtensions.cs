/*
 * Reads integer and boolean settings from configuration, and returns the caller's default whenever
 * the key is missing or its text does not parse.
 */
using Microsoft.Extensions.Configuration;

namespace Priletra.WindowsService.Delegation.Core
{
    public static class ConfigurationExtensions
    {
        public static int GetValueOrDefault(this IConfiguration Manager, string Key, int DefaultValue)
        {
            return int.TryParse(Manager[Key], out int result) ? result : DefaultValue;
        }

        public static bool GetValueOrDefault(this IConfiguration Manager, string Key, bool DefaultValue)
        {
            return bool.TryParse(Manager[Key], out bool result) ? result : DefaultValue;
        }
    }
}
