using System.Security;

namespace Raldero.Infrastructure.Extensions
{
    /// <summary>
    /// The counterpart of ToUnsecure (Raldero.Infrastructure) that Priletra.life's callers use on
    /// connection strings and passwords.
    /// </summary>
    public static class SecureStringExtensions
    {
        /// <summary>The text as a SecureString; null stays null.</summary>
        public static SecureString ToSecure(this string Value)
        {
            if (Value == null)
            {
                return null;
            }
            var secure = new SecureString();
            foreach (char c in Value)
            {
                secure.AppendChar(c);
            }
            return secure;
        }
    }
}
