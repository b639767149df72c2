using System.ComponentModel;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Prioritäten eines Vorgangs
    /// </summary>
    public enum VorgangsPrioritäten
    {
        /// <summary>
        /// Normal
        /// </summary>
        [Description("Normal")]
        Normal = 1,

        /// <summary>
        /// Hoch
        /// </summary>
        [Description("Hoch")]
        Hoch = 2,

        /// <summary>
        /// Dringend
        /// </summary>
        [Description("Dringend")]
        Dringend = 3
    }
}
