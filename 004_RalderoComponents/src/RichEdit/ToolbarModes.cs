/*
 * Lists the rich edit toolbar modes, each with a German display name and description through the
 * DataAnnotations Display attribute.
 */
using System.ComponentModel.DataAnnotations;

namespace Raldero.Components.RichEdit
{
    public enum ToolbarModes
    {
        /// <summary>
        /// None is 0, so an unset mode is the one whose description hides the toolbar.
        /// </summary>
        [Display(Name = "Keine Werkzeugleiste", Description = "Die Werkzeugleiste wird ausgeblendet. Formatierungen sind dann nur mit Hilfe von Tastenkürzeln oder dem Kontextmenü möglich.")]
        None,
    
        [Display(Name = "Standard-Symbolleiste", Description = "Die Werkzeugleiste wird am oberen Rand des Textfeldes angezeigt.")]
        Standard,
        
        [Display(Name = "Kategorie im Menüband", Description = "Die Werkzeugleiste wird als gesonderte Kategorie im Menüband angezeigt, wenn der Textcursor im Textfeld ist.")]
        Ribbon,
    
        [Display(Name = "Mini-Symbolleiste", Description = "Die Werkzeugleiste wird als kleine Symbolleiste oberhalb des textcursors angezeigt, wenn der Textcursor im Textfeld ist.")]
        ContextSensitive,
    
        /// <summary>
        /// The combined modes come last, with StandardAndContext at 4 and RibbonAndContext at 5.
        /// Stored numbers keep their meaning only if new modes are added at the end.
        /// </summary>
        [Display(Name = "Standard- und Mini-Symbolleiste", Description = "Die Werkzeugleiste am oberen Rand des Textfeldes und als kleine Symbolleiste oberhalb des textcursors angezeigt, wenn der Textcursor im Textfeld ist.")]
        StandardAndContext,
    
        [Display(Name = "Standard-Symbolleiste und Kategorie im Menüband", Description = "Die Werkzeugleiste wird am oberen Rand des Textfeldes und als gesonderte Kategorie im Menüband angezeigt, wenn der Textcursor im Textfeld ist.")]
        RibbonAndContext,
    }
}
