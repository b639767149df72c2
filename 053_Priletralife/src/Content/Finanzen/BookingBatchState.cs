/*
 * Gives the two states of a booking batch, each with a display name, description and icon.
 */
using Raldero.Types.Attributes;
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.Content.Finanzen;

public enum BookingBatchState
{
    [Display(Name = "In Bearbeitung",
      Description = "Der Buchungsstapel ist bearbeitbar. Buchungen können hinzugefügt und geändert werden.")]
    [EnumIconAttribute("website-secure-warning-small")]
    Edit = 0,

    /// <summary>
    /// Formalized (1) is the state whose bookings can no longer be changed; a batch left at default
    /// 0 counts as Edit.
    /// </summary>
    [Display(Name = "Festgeschrieben",
      Description = "Der Buchungsstapel ist festgeschrieben. Buchungen können kann daher nicht geändert werden.")]
    [EnumIconAttribute("website-secure-small")]
    Formalized = 1
}
