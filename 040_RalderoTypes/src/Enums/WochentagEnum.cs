using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Enum für die Wochentage (Sortiert nach dayOfWeek).
    /// </summary>
    public enum WochentagEnum
    {
        /// <summary>
        /// Montag
        /// </summary>
        [Display(Name = "Montag", ShortName = "Mo")]
        [Description("Montag")]
        Montag = 0,

        /// <summary>
        /// Dienstag
        /// </summary>
        [Display(Name = "Dienstag", ShortName = "Di")]
        [Description("Dienstag")]
        Dienstag = 1,

        /// <summary>
        /// Mittwoch
        /// </summary>
        [Display(Name = "Mittwoch", ShortName = "Mi")]
        [Description("Mittwoch")]
        Mittwoch = 2,

        /// <summary>
        /// Donnerstag
        /// </summary>
        [Display(Name = "Donnerstag", ShortName = "Do")]
        [Description("Donnerstag")]
        Donnerstag = 3,

        /// <summary>
        /// Freitag
        /// </summary>
        [Display(Name = "Freitag", ShortName = "Fr")]
        [Description("Freitag")]
        Freitag = 4,

        /// <summary>
        /// Samstag
        /// </summary>
        [Display(Name = "Samstag", ShortName = "Sa")]
        [Description("Samstag")]
        Samstag = 5,

        /// <summary>
        /// Sonntag
        /// </summary>
        [Display(Name = "Sonntag", ShortName = "So")]
        [Description("Sonntag")]
        Sonntag = 6

    }
}
