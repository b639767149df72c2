/*
 * Lists the formatting styles of a static text field, with display names and descriptions for the
 * UI.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.Configurator.Tools;

public enum StaticToolTextType
{
    /// <summary>
    /// StandardIndent is the only style described as having a label. Topic1 to Topic3 are headings
    /// of levels one to three, from most to least prominent.
    /// </summary>
    [Display(Name = "Standardtext mit Bezeichnung", Description = "Ein einfacher Text mit Standardformatierung und einem Bezeichnungsfeld.")]
    StandardIndent = 0,
    [Display(Name = "Standardtext ohne Bezeichnung", Description = "Ein einfacher Text mit Standardformatierung.")]
    Standard = 1,
    [Display(Name = "Überschrift 1", Description = "Eine Hauptüberschrift mit auffälliger Formatierung.")]
    Topic1 = 2,
    [Display(Name = "Überschrift 2", Description = "Eine Überschrift der zweiten Ebene mit abgesetzter Formatierung.")]
    Topic2 = 3,
    [Display(Name = "Überschrift 3", Description = "Eine Überschrift der dritten Ebene mit abgesetzter Formatierung.")]
    Topic3 = 4,
}
