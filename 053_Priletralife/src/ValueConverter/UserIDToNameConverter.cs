/*
 * Shows the name of the person behind a user ID, queried from a new data context on each
 * conversion. Null or zero gives an empty string, and an unknown ID gives a fixed German notice.
 */
using Priletra.life.data.EntityClasses;

using Microsoft.EntityFrameworkCore;

using System;
using System.Linq;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
    [ValueConversion(typeof(int), typeof(string))]
    public class UserIDToNameConverter : IValueConverter
    {
        #region singleton

        /// <summary>
        /// Backing field for Instance, created on the first read.
        /// </summary>
        private static UserIDToNameConverter _Instance;

        public static UserIDToNameConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new UserIDToNameConverter();
                }
                return _Instance;
            }
        }

        #endregion singleton

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The cast requires a boxed int; a value of any other type throws
            // InvalidCastException.
            if ((value != null) && ((int)value != 0))
            {
                Priletra.life.data.ValueTypeClasses.NameType result;

                using (var dataEntities = ConnectionManager.NewDataContext("Convert"))
                {
                    int UserID = (int)value;
                    // The projection loads only the person's Name, without tracking. The context
                    // is disposed before the result is used, and SingleOrDefault throws if more
                    // than one user matches the ID.
                    result = dataEntities.User.AsNoTracking()
                                              .Where(s => s.ID == UserID)
                                              .Select(s => s.Person.Name)
                                              .SingleOrDefault();
                }

                if (result != null)
                {
                    // The text format comes from NameType's own ToString.
                    return (result.ToString());
                }
                else
                {
                    return ("User nicht vorhanden");
                }
            }

            return (string.Empty);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // DoNothing leaves the bound source unchanged.
            return Binding.DoNothing;
        }
    }
}
