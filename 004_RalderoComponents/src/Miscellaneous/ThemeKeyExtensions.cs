using DevExpress.Xpf.Utils.Themes;
using System.Reflection;
using System.Windows;


namespace Raldero.Components.Miscellaneous
{
    /// <summary>
    /// Defines a theme key extension for the Seltania theme.
    /// </summary>
    public class SeltaniaThemeKeyExtension : ThemeKeyExtensionBase<SeltaniaThemeKey>
    {
        /// <summary>
        /// Retrieves the Assembly in which the LW theme key type is defined.
        /// </summary>
        /// <returns>
        /// An <see cref="Assembly"/> object representing the assembly where the LW theme key type is defined.
        /// </returns>
        protected override Assembly LWGetAssembly()
        {
            // Resolves against the assembly that defines LWKeyExtension, so keys from both
            // extensions look up the same assembly.
            return typeof(LWKeyExtension).Assembly;
        }
    }

    /// <summary>
    /// Extension class for LWKey that derive from LWKeyBaseExtension.
    /// </summary>
    /// <remarks>
    /// Provides custom functionality for LW keys.
    /// </remarks>
    public sealed class LWKeyExtension : LWKeyBaseExtension
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LWKeyExtension"/> class with the specified key.
        /// </summary>
        /// <param name="key">The key on which the LWKeyBaseExtension will operate.</param>
        public LWKeyExtension(string key) : base(key)
        {

        }

        /// <summary>
        /// Retrieves the assembly containing the LW theme key type.
        /// </summary>
        /// <returns>
        /// An <see cref="Assembly"/> object representing the assembly where the LW theme key type is defined.
        /// </returns>
        [System.Diagnostics.DebuggerStepThrough]
        protected override Assembly LWGetAssembly()
        {
            // Must stay in step with SeltaniaThemeKeyExtension, which returns the same assembly.
            return typeof(LWKeyExtension).Assembly;
        }
    }
}
