/*
 * Turns one DirectoryObject, or a sequence of them, into display text made of their Upn values.
 * Any other non-null value throws. Converting back is not supported, so bindings using this
 * converter must only read from the source.
 */
using System.Windows;
using System.Windows.Data;

namespace Raldero.Components.Editors;

using Raldero.Components.ActiveDirectoryObjectPicker;

public class AdObjectDisplayTextConverter : System.Windows.Data.IValueConverter
{

    public object Convert(
        object value,
        Type targetType,
        object parameter,
        System.Globalization.CultureInfo culture)
    {
        if (value == null)
            return null;

       

        if (value is DirectoryObject)
            return (value as DirectoryObject).Upn;

        // A sequence is joined with a comma and a space, so two objects with Upn a and b give "a,
        // b", and an empty sequence gives an empty string.
        if (value is IEnumerable<DirectoryObject>)
            return string.Join(", ", (value as IEnumerable<DirectoryObject>).Select(x => x.Upn));

        throw new ArgumentException("Value is not from type DirectoryObject or IEnumerable<DirectoryObject>");
    }

    public object ConvertBack(
        object value,
        Type targetType,
        object parameter,
        System.Globalization.CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
