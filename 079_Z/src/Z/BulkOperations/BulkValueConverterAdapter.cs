/*
 * Wraps a typed BulkValueConverter so that calls through the untyped IBulkValueConverter interface
 * forward to it; Converter must be set before either method runs.
 */
using System;

namespace Z.BulkOperations
{
    internal class BulkValueConverterAdapter<T> : Z.BulkOperations.IBulkValueConverter
    {
        public BulkValueConverter<T> Converter { get; set; }

        public Object ConvertFromProvider(Type destinationType, object value)
        {
            return Converter.ConvertFromProvider(value);
        }

        public object ConvertToProvider(object value)
        {
            return Converter.ConvertToProvider((T)value);
        }
    }

}
