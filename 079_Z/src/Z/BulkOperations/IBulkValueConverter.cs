using System;

namespace Z.BulkOperations
{
    /// <summary>
    /// Represents a interface that provider property <see cref="IBulkValueConverter.ConvertFromProvider" /> and <see cref="IBulkValueConverter.ConvertToProvider"/> allowing to convert a value.
    /// </summary>
    public interface IBulkValueConverter
    {
        /// <summary>Gets or sets the function allowing to convert a value from database.</summary>
        /// <value>The function allowing to convert a value from database.</value>
        object ConvertFromProvider(Type destinationType, object value );

        /// <summary>Gets or sets the function allowing to convert a value to database.</summary>
        /// <value>The function allowing to convert a value to database.</value>
        object ConvertToProvider(object value );
    }
}
