/*
 * Turns a profile ID into "Bezeichnung (vom day.month.year)" by searching the profiles behind the
 * combo box passed as converter parameter. An unknown ID falls back to the first profile and
 * selects it in that combo box.
 */
using Raldero.Components.Editors;
using Priletra.life.data.EntityClasses;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
    [ValueConversion(typeof(Sozialanalyseprofile), typeof(string))]
    public class SozialanalyseProfilToTextConverter : IValueConverter
    {
        private static SozialanalyseProfilToTextConverter _Instance;

        private SozialanalyseProfilToTextConverter() { }

        public static SozialanalyseProfilToTextConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new SozialanalyseProfilToTextConverter();
                }

                return _Instance;
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || !(value is int))
                return null;

            // The parameter must be a ComboBoxEdit whose ItemsSource is a ListCollectionView over
            // Sozialanalyseprofile. Otherwise a cast throws, and a null parameter throws too.
            Sozialanalyseprofile Profile = ((IEnumerable<Sozialanalyseprofile>)((ListCollectionView)((ComboBoxEdit)parameter).ItemsSource).SourceCollection).Where(P => P.ID == (int)value).FirstOrDefault();
            if (Profile == null)
            {
                // The fallback writes the first profile's ID into the combo box's EditValue as a
                // side effect of converting. With no profiles at all, the result is null.
                Profile = ((IEnumerable<Sozialanalyseprofile>)((ListCollectionView)((ComboBoxEdit)parameter).ItemsSource).SourceCollection).FirstOrDefault();
                if (Profile == null)
                    return null;
                else
                    ((ComboBoxEdit)parameter).EditValue = Profile.ID;
            }

            // Day and month always have two digits and the dots are literal, so the date text
            // ignores the culture argument.
            return Profile.Bezeichnung + " (vom " + Profile.TechDaten.ErstelltDatum.ToString("dd.MM.yyyy") + ")";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Windows.Data.Binding.DoNothing;
        }
    }
}
