/*
 * Filters for the Aufträge list: all, the user's active ones, or all active ones, each with a
 * one-letter ShortName.
 */
using System.ComponentModel.DataAnnotations;
namespace Priletra.life
{
    public enum ServiceFilters
    {
        [Display(ShortName = "N",
                 Name = "Alle Aufträge")]
        None,
        [Display(ShortName = "U",
                 Name = "Aktive Aufträge des Benutzers")]
        User,
        [Display(ShortName = "A",
                 Name = "Alle aktiven Aufträge")]
        ActiveOnly
    }
}
