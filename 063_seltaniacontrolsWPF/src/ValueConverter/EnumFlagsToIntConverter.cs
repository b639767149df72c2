/*
 * Splits a flags enum, or an int together with a Type parameter, into its single-bit members, and
 * folds a list of members or ints back into an int. Both directions fetch or create a
 * GenericEnumFlagConverter<T> for the resolved enum type in TypeConverterDict, and that converter
 * does the bit work. ConvertBack first turns every element into the enum type with Enum.ToObject,
 * so plain ints in the list are summed as well.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace seltania.controlsWPF.ValueConverter
{
    [ValueConversion(typeof(Enum), typeof(IEnumerable<Enum>))]
    public class EnumFlagsToIntConverter : IValueConverter
    {
        #region Singleton
        private EnumFlagsToIntConverter() { }

        /// <summary>
        /// Achtung: Nur für XAML clients da XAML ohne <x:prog/>
        /// </summary>
        public static readonly EnumFlagsToIntConverter Instance = new EnumFlagsToIntConverter();
        #endregion

        /// <summary>
        /// Gives converters for any enum type one shared dictionary value type. The generic
        /// subclass does the typed work.
        /// </summary>
        private abstract class GenericEnumFlagConverterBase
        {
            public abstract IEnumerable SplitFlags(Int32 value);

            public abstract object CombileFlags(IEnumerable values);
        }

        private class GenericEnumFlagConverter<T> : GenericEnumFlagConverterBase
            where T : struct, IConvertible
        {
            /// <summary>
            /// Reads the bits from low to high and adds the member for each set bit, so 6 (binary
            /// 110) gives the members for 2 and 4. Zero gives a one-element list holding the member
            /// for 0, and a negative value gives an empty list.
            /// </summary>
            public override IEnumerable SplitFlags(Int32 value)
            {
                var offset = 1;

                var result = new List<T>();

                // actually this behaviour can be handled by the while loop below, 
                // but there's no type-conform combination for 0 in it 
                // since it doesn't make sense to have "0" marked with a flag. 
                // so we simply treat it as an special case here.
                if (value == 0) result.Add((T)(object)0);

                while (value > 0)
                {
                    if (value % 2 == 1) result.Add((T)(object)offset);
                    offset <<= 1;
                    value >>= 1;
                }

                return result;
            }

            public override object CombileFlags(IEnumerable values)
            {
                // Adds the values instead of OR-ing them, so repeating a member raises the sum.
                // OfType drops elements that are not of type T.
                return (T)(object)values.OfType<T>().Sum(x => System.Convert.ToInt32(x));
            }
        }

        /// <summary>
        /// Per-enum-type cache on the singleton. New entries are added under a lock on the
        /// dictionary.
        /// </summary>
        private readonly Dictionary<Type, GenericEnumFlagConverterBase> TypeConverterDict = new Dictionary<Type, GenericEnumFlagConverterBase>();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || (!value.GetType().IsEnum && !(parameter is Type)))
                return null;

            // A Type parameter takes precedence, which lets an int value such as 6 be split into
            // members of that type.
            var enumType = (parameter as Type ?? value.GetType());

            lock (TypeConverterDict)
            {
                if (!TypeConverterDict.ContainsKey(enumType))
                {
                    TypeConverterDict.Add(enumType, (GenericEnumFlagConverterBase)Activator.CreateInstance(typeof(GenericEnumFlagConverter<>).MakeGenericType(enumType)));
                }
            }
            return TypeConverterDict[enumType].SplitFlags((int)value);
        }

        public IEnumerable<T> Convert<T>(T value)
        {
            return (IEnumerable<T>)Convert(value, typeof(T), typeof(T), null);
        }


        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is IEnumerable))
                return null;

            Type enumType;

            // if there is no parameter passed as enumtype look if the targettype is an enum
            if (parameter is Type)
                enumType = (Type)parameter;
            else
            {
                // With no Type parameter, the first element decides the enum type. An empty list,
                // or a first element that is not an enum, returns 0.
                var enumerator = ((IEnumerable)value).GetEnumerator();
                if (enumerator.MoveNext() && enumerator.Current.GetType().IsEnum)
                {
                    enumType = enumerator.Current.GetType();
                }
                else return 0;
            }

            lock (TypeConverterDict)
            {
                if (!TypeConverterDict.ContainsKey(enumType))
                {
                    TypeConverterDict.Add(enumType, (GenericEnumFlagConverterBase)Activator.CreateInstance(typeof(GenericEnumFlagConverter<>).MakeGenericType(enumType)));
                }
            }

            var neueListe = new List<object>();

            // Converting each item to the enum type first keeps ints that OfType<T> in
            // CombileFlags would otherwise skip, so [1, 4] with a Type parameter gives 5.
            foreach (object item in (IEnumerable)value)
            {
                neueListe.Add(Enum.ToObject(enumType, item));
            }

            // The combined enum is unboxed to int, which needs an enum whose underlying type is
            // int.
            return (int)TypeConverterDict[enumType].CombileFlags(neueListe);
        }
        public T ConvertBack<T>(IEnumerable<T> value)
        {
            // The boxed int result is unboxed to T, which works when T is int or an enum whose
            // underlying type is int.
            return (T)ConvertBack(value, typeof(T), typeof(T), null);
        }
    }
}
