/*
 * A binding that is also its own converter, reporting whether the nearest ancestor HamburgerMenu
 * currently shows a given enum value. It binds to that menu's SelectedArt and turns the match into
 * a Visibility or a bool, optionally inverted. The constructor overloads take one to ten enum
 * values, so XAML can pass them as positional markup-extension arguments.
 */
using Prism.Modularity;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;

using BelveNor.Controls;

namespace BelveNor.HelperClasses
{
    ///<summary>Konvertiert zwischen verschiedenen Datentypen und wandelt gefundene in Visibilities um</summary>
    public class HamburgerItemSelected : Binding, IValueConverter
    {
        ///<summary>Der Enum-Wert, der Sichtbar angezeigt Aufgezeigen werden darf</summary>
        public Enum Art { get ; set; }

        ///<summary>Die Enum-Werte, die Sichtbar angezeigt Aufgezeigen werden dürfen</summary>
        public Enum[]? Arten { get ; set; }

        ///<summary>Ob die Rückgabe Invertiert werden soll</summary>
        public bool Inverse { get ; set ; }

        public HamburgerItemSelected()
        : base(nameof(HamburgerMenu.SelectedArt))
        {
            // AncestorLevel 1 picks the nearest HamburgerMenu above the target; when there is
            // none, the FallbackValue Collapsed applies.
            RelativeSource = new(RelativeSourceMode.FindAncestor, typeof(HamburgerMenu), 1);
            Mode = BindingMode.OneWay;
            FallbackValue = Visibility.Collapsed;
            Converter = this;
        }
        ///<summary>Filtert die Visibility anhand des Konstruktors</summary>
        public object? Convert(object? value, Type targetType, object? parameter, System.Globalization.CultureInfo culture)
        {
            // A single Art takes precedence, and Arten is consulted only when Art is null; a value
            // that is not an enum never matches. Inverse flips the result: with Art A and Inverse
            // set, selecting A gives false, while selecting B or nothing gives true.
            bool v = ((value as Enum is Enum e) && (Art is Enum a ? a.Equals(e) : (Arten?.Contains(e) ?? false))) ^ Inverse;

            // Any target type other than Visibility receives the bool itself.
            if (targetType == typeof(Visibility)) return v ? Visibility.Visible : Visibility.Collapsed;
            else return v;
        }
        ///<summary>Exception</summary>
        public object? ConvertBack(object value, Type targetType, object? parameter, System.Globalization.CultureInfo culture) => throw new Exception("OneWay-Converter");
        /// <summary>
        /// A single value goes to Art; two or more go to Arten.
        /// </summary>
        public HamburgerItemSelected(Enum Art) : this() { this.Art = Art; }
        public HamburgerItemSelected(Enum Art1, Enum Art2) : this() { Arten = [Art1, Art2]; }
        public HamburgerItemSelected(Enum Art1, Enum Art2, Enum Art3) : this() { Arten = [Art1, Art2, Art3]; }
        public HamburgerItemSelected(Enum Art1, Enum Art2, Enum Art3, Enum Art4) : this() { Arten = [Art1, Art2, Art3, Art4]; }
        public HamburgerItemSelected(Enum Art1, Enum Art2, Enum Art3, Enum Art4, Enum Art5) : this() { Arten = [Art1, Art2, Art3, Art4, Art5]; }
        public HamburgerItemSelected(Enum Art1, Enum Art2, Enum Art3, Enum Art4, Enum Art5, Enum Art6) : this() { Arten = [Art1, Art2, Art3, Art4, Art5, Art6]; }
        public HamburgerItemSelected(Enum Art1, Enum Art2, Enum Art3, Enum Art4, Enum Art5, Enum Art6, Enum Art7) : this() { Arten = [Art1, Art2, Art3, Art4, Art5, Art6, Art7]; }
        public HamburgerItemSelected(Enum Art1, Enum Art2, Enum Art3, Enum Art4, Enum Art5, Enum Art6, Enum Art7, Enum Art8) : this() { Arten = [Art1, Art2, Art3, Art4, Art5, Art6, Art7, Art8]; }
        public HamburgerItemSelected(Enum Art1, Enum Art2, Enum Art3, Enum Art4, Enum Art5, Enum Art6, Enum Art7, Enum Art8, Enum Art9) : this() { Arten = [Art1, Art2, Art3, Art4, Art5, Art6, Art7, Art8, Art9]; }
        public HamburgerItemSelected(Enum Art1, Enum Art2, Enum Art3, Enum Art4, Enum Art5, Enum Art6, Enum Art7, Enum Art8, Enum Art9, Enum Art10) : this() { Arten = [Art1, Art2, Art3, Art4, Art5, Art6, Art7, Art8, Art9, Art10]; }
    }
}
