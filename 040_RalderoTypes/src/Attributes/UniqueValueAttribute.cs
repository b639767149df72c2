/*
 * Field attribute carrying one IsUnique flag, set by its constructor and settable afterwards.
 */
using System;

namespace Raldero.Types.Attributes
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class UniqueValueAttribute : Attribute
    {
        public bool IsUnique { get; set; }

        public UniqueValueAttribute( bool IsUnique ) => this.IsUnique = IsUnique ;
    }
}
