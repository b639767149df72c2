/*
 * Splits an enum flags value into a list of its single-bit members, and sums such a list back into
 * one flags value. The enum type comes from a Type parameter or from the value itself. For each
 * type, one GenericEnumFlagConverter<T> is made by reflection and kept in TypeConverterDict, with
 * adds guarded by a lock. The generic Convert<T> and ConvertBack<T> helpers call the binding
 * methods with typeof(T) as the parameter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace seltania.controlsWPF.ValueConverter
{
    [ValueConversion(typeof(Enum), typeof(IEnumerable<Enum>))]
    [Obsolete("Verwende Ql.Components.Converters.EnumFlagToListConverter.")]
    public class EnumFlagsToEnumListConverter : IValueConverter
    {
        /// <summary>
        /// Non-generic base of GenericEnumFlagConverter&lt;T&gt;, so the dictionary can hold one
        /// converter per enum type.
        /// </summary>
        private abstract class GenericEnumFlagConverterBase
        {
            public abstract IEnumerable SplitFlags(int value);
            public abstract object CombileFlags(IEnumerable values);
        }

        private class GenericEnumFlagConverter<T> : GenericEnumFlagConverterBase where T : struct, IConvertible
        {
            /// <summary>
            /// Reads bits from lowest to highest: 5 (binary 101) yields the members with values 1
            /// and 4, and 0 yields the single member with value 0. A negative value skips the loop
            /// and yields an empty list.
            /// </summary>
            public override IEnumerable SplitFlags(int value)
            {
                int bitMask = 1;
                List<T> Result = new List<T>();
                if (value == 0)
                {
                    Result.Add((T)(object)0);
                }
                while (value > 0)
                {
                    if (value % 2 == 1)
                    {

                        Result.Add((T)(object)bitMask);
                    }
                    bitMask <<= 1;
                    value /= 2;
                }
                return Result;
            }
            public override object CombileFlags(IEnumerable values)
            {
                // Adds the int values of the items of type T and casts the sum back to T, so [1,
                // 4] gives 5 and [1, 1] gives 2. Items of other types are ignored, and an empty
                // list gives 0.
                return (T)(object)values
                    .OfType<T>()
                    .Sum(x => System.Convert.ToInt32(x));
            }
        }


        public static readonly EnumFlagsToEnumListConverter Instance = new EnumFlagsToEnumListConverter();
        private EnumFlagsToEnumListConverter()
        {

        }
        private readonly Dictionary<Type, GenericEnumFlagConverterBase> TypeConverterDict = new Dictionary<Type, GenericEnumFlagConverterBase>();
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returns null for null, or for a non-enum value when no Type parameter is given.
            if (value == null || !value.GetType().IsEnum && !(parameter is Type))
            {
                return null;
            }
            // A Type parameter takes precedence over the value's own type.
            Type type = (Type)parameter ?? value.GetType();

            lock (TypeConverterDict)
            {
                if (!TypeConverterDict.ContainsKey(type))
                {
                    TypeConverterDict.Add(type, (GenericEnumFlagConverterBase)Activator.CreateInstance(typeof(GenericEnumFlagConverter<>).MakeGenericType(type)));
                }
            }
            return TypeConverterDict[type].SplitFlags((int)value);
        }

        public IEnumerable<T> Convert<T>(T value)
        {
            return (IEnumerable<T>)this.Convert(value, typeof(T), typeof(T), null);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (!(value is IEnumerable))
                return null;

            Type type;
            if (parameter is Type)
            {
                type = (Type)parameter;
            }
            else
            {

                IEnumerator enumerator = (value as IEnumerable).GetEnumerator();
                if (enumerator.MoveNext() && enumerator.Current.GetType().IsEnum)
                {
                    type = enumerator.Current.GetType();
                }
                else
                {
                    // An empty list, or one whose first item is not an enum, returns the int 0
                    // rather than an enum value.
                    return 0;
                }
            }

            lock (TypeConverterDict)
            {
                if (!TypeConverterDict.ContainsKey(type))
                {
                    TypeConverterDict.Add(type, (GenericEnumFlagConverterBase)Activator.CreateInstance(typeof(GenericEnumFlagConverter<>).MakeGenericType(type)));
                }
            }
            return TypeConverterDict[type].CombileFlags((IEnumerable)value);
        }
        public T ConvertBack<T>(IEnumerable<T> value)
        {
            return (T)this.ConvertBack(value, typeof(T), typeof(T), null);
        }
    }

}
