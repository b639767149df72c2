/*
 * Declares the separator control's line styles, text placements and text styles. Each member is
 * labelled with a German display name through the DataAnnotations Display attribute.
 */
using System.Windows;
using System.ComponentModel.DataAnnotations;

namespace Raldero.Components.Layout
{
    public enum SeparatorLineStyle
    {
        /// <summary>
        /// None is 0, so an unset line style is None.
        /// </summary>
        [Display(Name = "Keine")]
        None,
    
        [Display(Name = "Durchgezogen")]
        Solid,
    
        [Display(Name = "Gestrichelt")]
        Dashed,
    
        [Display(Name = "Gepunktet")]
        Dotted,
    
        [Display(Name = "Strich-Punkt")]
        DashDot,
    
        [Display(Name = "Wellenlinie")]
        Wavy,
    
        [Display(Name = "Doppellinie")]
        Double,
    
        [Display(Name = "Zickzack")]
        ZigZag,
    
        [Display(Name = "Punkte")]
        Dots,
    
        [Display(Name = "Quadrate")]
        Squares,
    
        [Display(Name = "Rauten")]
        Diamonds,
    
        [Display(Name = "Sägezahn")]
        SawTooth,
    
        /// <summary>
        /// CenterFaded is last, at 12. The values follow declaration order, so inserting a style
        /// shifts every later number.
        /// </summary>
        [Display(Name = "Zur Mitte eingeblendet")]
        CenterFaded
    }
    
    public enum SeparatorTextPlacement
    {
        /// <summary>
        /// None (0) is the default placement.
        /// </summary>
        [Display(Name = "Kein Text")]
        None,
        
        [Display(Name = "Links")]
        Left,
    
        [Display(Name = "Mittig")]
        Center,
    
        [Display(Name = "Rechts")]
        Right,
    
        [Display(Name = "Über der Linie")]
        Above,
    
        [Display(Name = "Unter der Linie")]
        Below
    }
    
    public enum SeparatorTextStyle
    {
        /// <summary>
        /// Normal (0) is the default text style.
        /// </summary>
        [Display(Name = "Normal")]
        Normal,
    
        [Display(Name = "Unterstrichen")]
        Underline,
    
        [Display(Name = "Box")]
        Boxed,
    
        [Display(Name = "Kapsel")]
        Pill
    }
}
