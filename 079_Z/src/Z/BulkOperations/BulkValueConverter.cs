using System;

namespace Z.BulkOperations
{
    /// <summary>
    /// Represents a base class for BulkValueConverter classes.
    /// </summary>
    public class BulkValueConverter<T>
    {
        #region Bulk Methods

        /// <summary>
        /// Convert to value. 
        /// </summary> 
        public virtual T ConvertFromProvider(object value)
        {
            // Default is a plain cast, so a null or a value of another boxed type throws unless a
            // subclass overrides this.
            return (T)value;
        }

        /// <summary>
        /// Convert to provider value. 
        /// </summary> 
        public virtual object ConvertToProvider(T value)
        {
            // Default passes the value through unchanged for the provider.
            return value;
        }		

        #endregion
    }
}
