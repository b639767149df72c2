/*
 * Turns a group number into a two-line caption naming the active participant for that number,
 * found through MainModule.TeilnehmerOperations. The caption reflects three states: no entry,
 * entry still loading, or loaded person. The shared instance is created lazily.
 */
using System;
using System.Globalization;
using System.Windows.Data;



using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.ValueConverter
{
    [ValueConversion(typeof(int), typeof(string))]
    public class TnGroupStringConverter : IValueConverter
    {
        #region singleton
        private TnGroupStringConverter() { }

        private static TnGroupStringConverter _Instance;
        public static TnGroupStringConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new TnGroupStringConverter();
                }
                return (_Instance);
            }
        }
        #endregion

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null or blank text gives null, so no caption is shown.
            if (value == null || string.IsNullOrWhiteSpace(value.ToString())) { return null; }

            // The (int?) cast needs a boxed int; a value of any other type throws
            // InvalidCastException.
            var p = MainModule.TeilnehmerOperations.GetActive((int?)value);
            if (p == null)
            {
                // Example: group 7 with no active entry gives "Gruppe: 7", a line break, then "
                // (ohne geladene Person)".
                return ($"Gruppe: {value}{Environment.NewLine} (ohne geladene Person)");
            }
            else if (p.Data == null)
            {
                // An entry without Data is treated as still loading and shows its ID instead of a
                // name.
                return ($"Gruppe: {value}{Environment.NewLine} (lädt noch: " + p.ID + ")");
            }
            else
            {
                // The loaded person is shown with the first name before the surname, as chosen by
                // NameFormat.VornameNachname.
                return ($"Gruppe: {value}{Environment.NewLine} (" + p.Data.Name.ToString(NameType.NameFormat.VornameNachname) + ")");
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
