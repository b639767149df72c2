/*
 * Multi-binding converter that looks up the active registration for the int id in the second
 * value. It then returns the entry of the Teilnahmeverlauf sequence in the first value whose ID
 * matches it. The result is null when the values have other types, when there is no active
 * registration, or when the sequence holds no matching entry.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.ValueConverter
{
    public class ActiveRegistrationConverter2 : IMultiValueConverter
    {
        private static ActiveRegistrationConverter2 _Instance;

        private ActiveRegistrationConverter2()
        {
        }

        public static ActiveRegistrationConverter2 Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new ActiveRegistrationConverter2();
                }
                return _Instance;
            }
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values != null && values.Length > 1 && values[0] is IEnumerable<Teilnahmeverlauf> && values[1] is int)
            {
                var active = MainModule.TeilnehmerOperations.GetActiveRegistration((int)values[1]);
                if (active == null)
                {
                    return null;
                }
                // Only IDs are compared. For example, an active registration with ID 17 selects
                // the sequence entry with ID 17.
                int ID = active.ID;
                // SingleOrDefault returns null if no entry matches and throws if several entries have that ID.
                return ((IEnumerable<Teilnahmeverlauf>)values[0]).Where(r => r.ID == ID).SingleOrDefault();
            }
            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
