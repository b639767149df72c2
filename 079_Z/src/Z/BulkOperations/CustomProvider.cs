using System;
using System.Data.Common;

namespace Z.BulkOperations
{
    /// <summary>
    /// A class representing a custom provider.
    /// </summary>
    public class CustomProvider
    {
        /// <summary>
        /// Engine kind this hook set applies to; it is fixed at construction and has no public
        /// setter.
        /// </summary>
        internal ProviderType Provider;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:Z.BulkOperations.CustomProvider" /> class.
        /// </summary>
        /// <param name="provider">The provider.</param>
		public CustomProvider(ProviderType provider)
        {
            this.Provider = provider;
        }

        /// <summary>
        /// Optional hook, null unless a caller assigns one. The bool is passed through to the
        /// command unchanged.
        /// </summary>
        private Action<DbCommand, bool> _SetBindByName;
        /// <summary>
        /// Gets or sets the set bind by name.
        /// </summary>
        /// <value>
        /// The set bind by name.
        /// </value>
        public Action<DbCommand, bool> SetBindByName
        {
            get { return _SetBindByName; }
            set { _SetBindByName = value; }
        }

        /// <summary>
        /// Optional hook that runs the command over an array of bound rows. It receives the row
        /// count and returns an int result.
        /// </summary>
        private Func<DbCommand, int, int> _ExecuteArray;
        /// <summary>
        /// Gets or sets the execute array.
        /// </summary>
        /// <value>
        /// The execute array.
        /// </value>
        public Func<DbCommand, int, int> ExecuteArray
        {
            get { return _ExecuteArray; }
            set { _ExecuteArray = value; }
        }

        /// <summary>
        /// Optional hook that sets how many array rows the command binds before it runs.
        /// </summary>
        private Action<DbCommand, int> _SetArrayBindCount;
        /// <summary>
        /// Gets or sets the set array bind count.
        /// </summary>
        /// <value>
        /// The set array bind count.
        /// </value>
        public Action<DbCommand, int> SetArrayBindCount
        {
            get { return _SetArrayBindCount; }
            set { _SetArrayBindCount = value; }
        }
    }
}
