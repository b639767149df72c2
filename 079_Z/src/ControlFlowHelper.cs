using System;
using System.Data.Common;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Z.BulkOperations.Internal;

#pragma warning disable 1591, 0219, 0168

/// <summary>
/// Unwraps transactions wrapped by profiling tools so the underlying provider transaction is the
/// one used.
/// </summary>
internal class ControlFlowHelper
{
    /// <summary>
    /// Converts the type to <see cref="GlimpseDbTransaction"/>, compiles it, caches it, and executes against the item
    /// </summary>
    /// <param name="val"><see cref="DbTransaction"/></param>
    /// <returns>The wrapped <see cref="DbTransaction"/></returns>
    private static Func<DbTransaction, DbTransaction> _getInnerTransaction;
    /// <summary>
    /// The InnerTransaction getter is compiled once and cached, and its type is looked up by name
    /// in the Glimpse ADO assembly.
    /// </summary>
    public static DbTransaction UnwrapGlimpseTransaction(DbTransaction val)
    {
        // The delegate is built before the null check, so even a null argument needs the Glimpse
        // assembly to load.
        if (_getInnerTransaction == null)
        {
            var type = ProviderAssemblies.GetGlimpseAdoAssembly().GetType("Glimpse.Ado.AlternateType.GlimpseDbTransaction");
            var param = Expression.Parameter(typeof(DbTransaction));

            // The cast throws InvalidCastException when val is not a GlimpseDbTransaction.
            var convertParam = Expression.Convert(param, type);
            var property = type.GetPropertyCore("InnerTransaction");

            _getInnerTransaction = Expression.Lambda<Func<DbTransaction, DbTransaction>>(Expression.Property(convertParam, property), param).Compile();
        }

        // Null in, null out.
        if (val == null) return null;

        return _getInnerTransaction(val);
    }

    /// <summary>
    /// Using dynamic, this returns the WrappedTransaction of a <see cref="DbTransaction"/>
    /// </summary>
    /// <param name="val"><see cref="DbTransaction"/></param>
    /// <returns>The wrapped <see cref="DbTransaction"/></returns>
    public static DbTransaction UnwrapWrappedTransaction(DbTransaction val)
    {
        // Bound at runtime, so a type without a WrappedTransaction member throws when called.
        DbTransaction trans = null;
        if (val != null)
            trans = ((dynamic)val).WrappedTransaction;
        return trans;
    }

    /// <summary>
    /// Converts the type to <see cref="ProfiledTransaction"/>, compiles it, caches it, and executes against the item
    /// </summary>
    /// <param name="val"><see cref="DbTransaction"/></param>
    /// <returns>The wrapped <see cref="DbTransaction"/></returns>
    private static Func<DbTransaction, DbTransaction> _unwrapTransaction;
    /// <summary>
    /// Same pattern as UnwrapGlimpseTransaction, reading Inner from the profiler's
    /// ProfiledTransaction type.
    /// </summary>
    public static DbTransaction UnwrapProfiledTransaction(DbTransaction val)
    {
        if (_unwrapTransaction == null)
        {
            var type = ProviderAssemblies.GetHibernatingRhinosAssembly().GetType("HibernatingRhinos.Profiler.Appender.ProfiledDataAccess.ProfiledTransaction");
            var param = Expression.Parameter(typeof(DbTransaction));

            var convertParam = Expression.Convert(param, type);
            var property = type.GetPropertyCore("Inner");

            _unwrapTransaction = Expression.Lambda<Func<DbTransaction, DbTransaction>>(Expression.Property(convertParam, property), param).Compile();
        }

        // Null in, null out.
        if (val == null) return null;

        return _unwrapTransaction(val);
    }
}
