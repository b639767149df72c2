using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Runtime.Caching;

namespace Z.BulkOperations
{
    /// <summary>
    /// Manager for all bulk operation helper methods.
    /// </summary>
    public class BulkOperationManager
    {
        /// <summary>
        /// Stays null until the first converter is added, so readers of ValueConverters must handle
        /// null.
        /// </summary>
        private static Dictionary<Type, IBulkValueConverter> _valueConverter;

        /// <summary>
        /// Gets or sets an event when a BulkOperation is construct and allow you to alter the original behaviour.
        /// </summary>
        public static Action<BulkOperation> BulkOperationBuilder;

        /// <summary>
        /// Gets or sets an event when a ColumnMapping is construct and allow you to alter the original behaviour.
        /// </summary>
        public static Action<ColumnMapping> ColumnMappingBuilder;

        /// <summary>
        /// Gets or sets whether community level is enabled.
        /// </summary>
        public static bool IsCommunity {get;set; }

        /// <summary>
        /// Shared by every caller because it is static; the list is not locked here.
        /// </summary>
        internal static List<string> registeredNames = new List<string>();

        internal static Dictionary<Type, IBulkValueConverter> ValueConverters
        {
            get => _valueConverter;
            set => _valueConverter = value;
        }

        /// <summary>
        /// Add a new value converter for a specific data type.
        /// </summary>
        /// <param name="type">The data type to be converted.</param>
        /// <param name="valueConverter">The value converted used to convert the data type for bulk operation.</param>
        public static void AddValueConverter(Type type, IBulkValueConverter valueConverter)
        {
            // Created on first use instead of in the static constructor.
            if (ValueConverters == null)
            {
                ValueConverters = new Dictionary<Type, IBulkValueConverter>();
            }

            // A second converter for the same type is an error, not a replacement, so the first
            // one registered stays in effect.
            if (ValueConverters.ContainsKey(type))
            {
                throw new Exception("Oops! A `BulkValueConverter` has already been added for the following type: '" + type.FullName + "'.");
            }

            ValueConverters.Add(type, valueConverter);
        }

        /// <summary>
        /// Add a new value converter for a specific data type.
        /// </summary>
        /// <typeparam name="T">The data type to be converted.</typeparam>
        /// <param name="valueConverter">The value converted used to convert the data type for bulk operation.</param>
        public static void AddValueConverter<T>(BulkValueConverter<T> valueConverter)
        {
            // Wraps the typed converter so it can be stored under the non-generic interface, keyed
            // by typeof(T).
            BulkValueConverterAdapter<T> converter = new BulkValueConverterAdapter<T>()
            {
                Converter = valueConverter
            };
            
            AddValueConverter(typeof(T), converter);
        }

        /// <summary>
        /// Gets or sets the Cache used for Bulk Methods. 
        /// </summary>
        public static ObjectCache Cache { get; set; }

        /// <summary>
        /// Gets or sets whether Expando Entity Names should be used for Columns instead of Dictionary Entry Names
        /// </summary>
        public static bool ForceExpandoAsDictionaryEntryName { get; set; }

        /// <summary>
        /// Gets or sets whether a SELECT output is used instead of an Output parameter.
        /// </summary>
        public static bool ForceSelectOutput { get; set; }

        /// <summary>
        /// Gets or sets a custom provider to be used by all bulk operations.
        /// </summary>
        public static CustomProvider CustomProvider { get; set; }

        /// <summary>
        /// Gets or sets whether bulk operations are forcing a Trigger Resolution.
        /// </summary>
        public static bool ForceTriggerResolution { get; set; }

        /// <summary>
        /// Clear the information schema table cache
        /// </summary>
        public static void ClearInformationTableCache()
        {
            // Both caches are cleared together so schema data and cached delegates are dropped in
            // the same call.
            InformationSchemaManager.ClearInformationSchemaTable();
            DelegateCaches.ClearCaches();
        }

        /// <summary>
        /// Gets or sets whether Oracle arrays are used.
        /// </summary>
        public static bool UseOracleArray;

        /// <summary>
        /// Gets or sets a function used to determine whether a database exception is transient.
        /// </summary>
        public static Func<DbException, int, bool> TmpIsTransientError { get; set; }

        static BulkOperationManager()
        {
            // The process-wide default memory cache is used unless a caller assigns another
            // ObjectCache.
            Cache = MemoryCache.Default;
            // Oracle arrays are on by default and stay on until a caller sets the field to false.
            UseOracleArray = true;
        }
    }
}
