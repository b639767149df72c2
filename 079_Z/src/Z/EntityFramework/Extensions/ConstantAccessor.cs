using System;
using System.Linq.Expressions;
using Z.EntityFramework.Extensions.Core.Mapping;


// ReSharper disable once CheckNamespace
namespace Z.EntityFramework.Extensions
{
    /// <summary>
    /// Returns the same value for every object, so a fixed value can stand where a member accessor
    /// is expected.
    /// </summary>
    internal class ConstantAccessor : MemberAccessor
    {
        internal readonly object ConstantValue;
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ConstantAccessor"/> class.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        public ConstantAccessor(object value)
        {
            this.ConstantValue = value;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Get the value.
        /// </summary>
        /// <param name="sender">
        /// The sender
        /// </param>
        /// <returns>
        /// The <see cref="T:Object"/>.
        /// </returns>
        public override object GetValue(object sender)
        {
            // The argument is ignored and may be null.
            return ConstantValue;
        }

        /// <summary>
        /// The set value.
        /// </summary>
        /// <param name="obj">
        /// The obj.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <exception cref="System.Exception">
        /// </exception>
        public override void SetValue(object obj, object value)
        {
            // A constant has no target member, so every write is rejected.
            throw new Exception("Cannot set value to a constant variable.");
        }

        #endregion
    }
}
