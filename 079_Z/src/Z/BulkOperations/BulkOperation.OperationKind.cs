/*
 * Declares the nested enum of bulk operation kinds and a plain holder of three settable option
 * values; nothing here links them.
 */
namespace Z.BulkOperations
{
    using System;
    using System.Collections.Concurrent;
    using System.Data.SqlClient;
    using System.Linq.Expressions;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Text;
    using CallSiteBinder = Microsoft.CSharp.RuntimeBinder.Binder;
    using static System.StringComparer;
    using static System.String;
    using System.Reflection.Emit;

    public partial class BulkOperation : IDisposable
    {
        /// <summary>
        /// Members get implicit values 0 to 4 in declaration order, so reordering or inserting one
        /// renumbers those after it.
        /// </summary>
        internal enum OperationKind
        {
            Delete,

            Insert,

            Merge,

            Synchronize,

            Update,
        }
    }

    public class InternalOptions
    {
        public bool SkipInsertForInternalFeatures { get; set; }

        /// <summary>
        /// As a StringBuilder, the name can be changed in place through any shared reference.
        /// </summary>
        public StringBuilder ToCopyTableName { get; set; }

        public bool AutoMapOutputIdentity { get; set; }
    }
}
