/*
 * Maps enum values to display labels and back by reflection, taking the enum type from the
 * parameter argument and ignoring targetType and culture. Convert finds the member whose integer
 * value equals the input and returns its Description, or its name when the Description is missing
 * or empty. ConvertBack builds each member's label the same way and returns the first member whose
 * label equals the input's string form. One shared instance is created on the first read of
 * Instance.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Priletra.DATEV
{
    public class EnumToEnumDescriptionConverter
    {
        #region Instance

        public static EnumToEnumDescriptionConverter _Instance;

        public static EnumToEnumDescriptionConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new EnumToEnumDescriptionConverter();
                }
                return _Instance;
            }
        }

        #endregion

        #region Constructors

        private EnumToEnumDescriptionConverter() { }

        #endregion

        #region Methods

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null, DBNull or a parameter that is not a Type yields null; a Type that is not an
            // enum makes GetEnumValues throw.
            if (value == null || value == DBNull.Value || !(parameter is Type)) return null;

            // Both sides go through Convert.ToInt32, so an int 3 and
            // Formatnamen.Kontenbeschriftungen both match value 3, and the first match wins.
            foreach (object item in ((Type)parameter).GetEnumValues())
                if (System.Convert.ToInt32(item) == System.Convert.ToInt32(value))
                {
                    System.Reflection.FieldInfo Field = ((Type)parameter).GetField(item.ToString());
                    DescriptionAttribute DescriptionAttribute = (DescriptionAttribute)Attribute.GetCustomAttribute(Field, typeof(DescriptionAttribute));

                    return (DescriptionAttribute == null || string.IsNullOrEmpty(DescriptionAttribute.Description)) ? Enum.GetName((Type)parameter, item) : DescriptionAttribute.Description;
                }

            return null;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
        {
            if (value == null || value == DBNull.Value || !(parameter is Type)) return null;

            foreach (object item in ((Type)parameter).GetEnumValues())
            {
                System.Reflection.FieldInfo Field = ((Type)parameter).GetField(item.ToString());
                DescriptionAttribute DescriptionAttribute = (DescriptionAttribute)Attribute.GetCustomAttribute(Field, typeof(DescriptionAttribute));
                string _DescriptionAttribute = (DescriptionAttribute == null || string.IsNullOrEmpty(DescriptionAttribute.Description)) ? Enum.GetName((Type)parameter, item) : DescriptionAttribute.Description;

                // The match is exact and case-sensitive, and no match gives null.
                if (_DescriptionAttribute == value.ToString()) return item;
            }

            return null;
        }

        #endregion
    }
}
