/*
 * Lists the states of a ribbon profile, valued 0 to 4 in declaration order, each with a German
 * label held in an attribute.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.Ribbon.Customization;

public enum RibbonProfileState
{
    [Description("Erstellt")] Created,
    [Description("In Bearbeitung")] Edit,
    [Description("Veröffentlicht")] Published,
    [Display(Name = "Unveröffentlicht")] Unpublished,
    [Description("Gesperrt")] Locked
}
