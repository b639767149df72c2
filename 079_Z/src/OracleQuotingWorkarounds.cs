/*
 * Detects at run time whether an Oracle provider for Entity Framework has quoting disabled, and
 * sets optional command members through reflection, so none of those provider assemblies is
 * referenced directly. Each public method builds a delegate on first use, stores it in a static
 * field and reuses it on later calls. Failures while building fall back to delegates that return
 * false or do nothing. IsQuotingDisabled tries the EF6 provider assembly first and hands off to
 * InitializeQuotingCheck, which tries the EF Core one.
 */
using Z.EntityFramework.Extensions.Core;
using System;
using System.Configuration;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

internal class OracleQuotingWorkarounds
{
    /// <summary>
    /// Null until the first check; afterwards holds either a compiled getter or a constant false.
    /// IsQuotingDisabled never resets it, so an assembly loaded after the first call is not seen.
    /// </summary>
    private static Func<bool> disableOracleQuoting;

    public static bool IsQuotingDisabled()
    {
        if (disableOracleQuoting == null)
        {
            try
            {
                // SingleOrDefault throws if two loaded assemblies share this name; the catch below
                // then routes to the EF Core check.
                var assembly = AppDomain.CurrentDomain.GetAssemblies()
                    .SingleOrDefault(a => a.GetName().Name == "Devart.Data.Oracle.Entity.EF6");
                if (assembly != null)
                {
                    // GetType returns null when the type is absent, so the chained GetProperty
                    // throws NullReferenceException, which also lands in the catch.
                    var property = assembly.GetType("Devart.Data.Oracle.Entity.Configuration.OracleEntityProviderConfig")
                        .GetProperty("Instance", BindingFlags.Public | BindingFlags.Static);

                    // Builds Instance.Workarounds.DisableQuoting as an expression tree. The
                    // compiled lambda reads the live flag on every call, so later changes to the
                    // setting are reflected while the reflection cost is paid once.
                    var instanceProperty = Expression.Property(null, property);
                    var workaroundsProperty = instanceProperty.Type.GetProperty("Workarounds");
                    var workaroundsPropertyExpression = Expression.Property(instanceProperty, workaroundsProperty);
                    var disableQuoting = workaroundsPropertyExpression.Type.GetProperty("DisableQuoting");
                    var disableQuotingExpression = Expression.Property(workaroundsPropertyExpression, disableQuoting);

                    var lambda = Expression.Lambda<Func<bool>>(disableQuotingExpression);
                    disableOracleQuoting = lambda.Compile();
                }
                else
                {
                    InitializeQuotingCheck();
                }
            }
            catch (Exception)
            {
                InitializeQuotingCheck();
            }
        }

        // By here the field is set on every path, either by this method or by
        // InitializeQuotingCheck.
        return disableOracleQuoting();
    }

    /// <summary>
    /// Public and unconditional: calling it directly replaces whatever delegate is cached,
    /// including one built from the EF6 assembly.
    /// </summary>
    public static void InitializeQuotingCheck()
    {
        try
        {
            var assemblyCore = AppDomain.CurrentDomain.GetAssemblies()
                .SingleOrDefault(a => a.GetName().Name == "Devart.Data.Oracle.Entity.EFCore");

            if (assemblyCore != null)
            {
                var property = assemblyCore.GetType("Devart.Data.Oracle.Entity.Configuration.OracleEntityProviderConfig")
                .GetProperty("Instance", BindingFlags.Public | BindingFlags.Static);

                var instanceProperty = Expression.Property(null, property);
                var workaroundsProperty = instanceProperty.Type.GetProperty("Workarounds");
                var workaroundsPropertyExpression = Expression.Property(instanceProperty, workaroundsProperty);
                var disableQuoting = workaroundsPropertyExpression.Type.GetProperty("DisableQuoting");
                var disableQuotingExpression = Expression.Property(workaroundsPropertyExpression, disableQuoting);

                var lambda = Expression.Lambda<Func<bool>>(disableQuotingExpression);
                disableOracleQuoting = lambda.Compile();
            }
            else
            {
                disableOracleQuoting = () => false;
            }
        }
        catch (Exception)
        {
            disableOracleQuoting = () => false;
        }
    }

    /// <summary>
    /// Built from the type of the first command passed in, then applied to every later command
    /// whatever its type.
    /// </summary>
    private static Action<DbCommand> disableOracleOptimizedBinding;

    public static void EnableUnpreparedExecute(DbCommand command)
    {
        if (disableOracleOptimizedBinding == null)
        {
            try
            {
                var property = command.GetType().GetProperty("UnpreparedExecute", BindingFlags.Instance | BindingFlags.Public);
                // If the command type has no public UnpreparedExecute property, GetProperty
                // returns null without throwing, so the no-op delegate is cached instead.
                disableOracleOptimizedBinding = property == null ? (Action<DbCommand>)(c => IgnoreCommand(c)) : c => property.SetValue(c, true, null);
            }
            catch (Exception)
            {
                // Reached if reflection throws, for example AmbiguousMatchException when more than
                // one matching public property exists.
                disableOracleOptimizedBinding = (c) => IgnoreCommand(c);
            }
        }

        disableOracleOptimizedBinding(command);
    }

    /// <summary>
    /// Same caching rule as the binding delegate: the first command's type decides whether
    /// Unprepare is invoked or ignored for all later calls.
    /// </summary>
    private static Action<DbCommand> disableUnrepairedExecute;

    public static void CallUnprepare(DbCommand command)
    {
        if (disableUnrepairedExecute == null)
        {
            try
            {
                // A missing Unprepare method yields null here rather than an exception; the no-op
                // delegate is then cached.
                var method = command.GetType().GetMethod("Unprepare", BindingFlags.Instance | BindingFlags.Public);
                disableUnrepairedExecute = method == null ? (Action<DbCommand>)(c => IgnoreCommand(c)) : c => method.Invoke(c, null);
            }
            catch (Exception)
            {
                disableUnrepairedExecute = (c) => IgnoreCommand(c);
            }
        }

        disableUnrepairedExecute(command);
    }

    /// <summary>
    /// No-op target for the fallback delegates, used when the provider member is unavailable.
    /// </summary>
    public static void IgnoreCommand(DbCommand command)
    {
    }
}
