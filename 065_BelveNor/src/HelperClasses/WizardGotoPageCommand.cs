/*
 * A binding that finds the nearest WizardWindow above its target and converts it into a command
 * for page navigation.
 */
using BelveNor.Controls;
using BelveNor.Mvvm;
using BelveNor.Windows;
using System;
using System.Windows;
using System.Windows.Data;

namespace BelveNor.HelperClasses
{
    ///<summary>Liefert einen Command, der im umgebenden WizardWindow zu einer Seite wechselt</summary>
    public class WizardGotoPageCommand : Binding, IValueConverter
    {
        ///<summary>Erzeugt den Command zum Seitenwechsel für das gefundene WizardWindow</summary>
        public object? Convert(object? value, Type targetType, object? parameter, System.Globalization.CultureInfo culture)
        {
            // The command parameter selects the GotoPage overload: a string key, a WizardPage or
            // an Enum; any other type throws.
            if (value is WizardWindow win) return new SimpleCommand(page =>
            {
                if (page is string key) win.Wizard.GotoPage(key);
                else if (page is WizardPage wiz) win.Wizard.GotoPage(wiz);
                else if (page is Enum enm) win.Wizard.GotoPage(enm);
                else throw new Exception("Falscher Type: " + page.GetType().Name);
            });
            // Without a WizardWindow ancestor, the bound command is null.
            return null;
        }
        ///<summary>Exception</summary>
        public object? ConvertBack(object? value, Type targetType, object? parameter, System.Globalization.CultureInfo culture) => throw new Exception("OneWay-Converter");
        public WizardGotoPageCommand()
        {
            // OneWay mode and Converter = this route the window that is found straight into
            // Convert.
            RelativeSource = new(RelativeSourceMode.FindAncestor, typeof(WizardWindow), 1);
            Mode = BindingMode.OneWay;
            FallbackValue = null;
            Converter = this;
        }
    }
}
