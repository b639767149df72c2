/*
 * Returns the Wert of the first Referenznummern entry in the bound collection whose Art.EnumID
 * equals the converter parameter. The way back leaves the source unchanged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.ValueConverter
{
    [ValueConversion(typeof(Int32), typeof(string))]
    public class RefBezByArtConverter : IValueConverter
    {
        private static RefBezByArtConverter _Instance;
        private RefBezByArtConverter()
        {
        }

        public static RefBezByArtConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new RefBezByArtConverter();
                }

                return _Instance;
            }
        }
        
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be an IEnumerable<Referenznummern> and the parameter a boxed int,
            // otherwise the casts below throw InvalidCastException. A parameter written as plain
            // text in XAML arrives as a string.
            if (value != null && parameter != null)
            {
                // Gives null when no entry matches, while a missing value or parameter gives an
                // empty string.
                return ((IEnumerable<Referenznummern>)value).Where(r => r.Art.EnumID == (int)parameter).Select(r => r.Wert).FirstOrDefault();
            }
            else
            {
                return string.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
