/*
 * Lets bulk-operation code inspect database providers without referencing them at compile time.
 * Provider exceptions are recognized by walking their type hierarchy by simple name, and their
 * error codes are read through dynamic binding. Npgsql capabilities are probed by looking up an
 * enum in the connection's assembly. The remaining methods are thin pass-throughs over string,
 * DataTable and reflection calls. No state is kept, so the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Z.BulkOperations.Internal
{
    public static class CoreExtensions
    {
        /// <summary>
        /// Looks up NpgsqlTypes.NpgsqlDbType in the assembly that defines the connection's runtime
        /// type and reports whether that enum names the given numeric value. It returns false when
        /// the type is absent, so connections from other providers yield false.
        /// </summary>
        internal static bool HasNpgsqlDbTypeA(this DbConnection @this)
        {
            Type npgsqlDbType = @this.GetType().Assembly.GetType("NpgsqlTypes.NpgsqlDbType");
            return npgsqlDbType != null && npgsqlDbType.GetEnumName(1073741850) != null;
        }

        /// <summary>
        /// Same probe as HasNpgsqlDbTypeA with a different enum value, so callers can tell which
        /// members the loaded Npgsql assembly defines.
        /// </summary>
        internal static bool HasNpgsqlDbTypeB(this DbConnection @this)
        {
            Type npgsqlDbType = @this.GetType().Assembly.GetType("NpgsqlTypes.NpgsqlDbType");
            return npgsqlDbType != null && npgsqlDbType.GetEnumName(55) != null;
        }

        /// <summary>
        /// Returns a PostgresException's Code parsed as an integer, or 0 when the exception is not
        /// one, the property cannot be bound, or the text is not purely digits. For example,
        /// "23505" yields 23505, while a code containing letters leaves 0 because TryParse resets
        /// its out value on failure.
        /// </summary>
        internal static int GetPostgresErrorCode(this DbException @this)
        {
            int code = 0;

            if (@this.IsPostgresException())
            {
                try
                {
                    // Dynamic binding avoids a compile-time reference to the provider; any binder
                    // or cast error is swallowed by the empty catch.
                    int.TryParse((string)((dynamic)@this).Code, out code);
                }
                catch
                {
                }
            }

            return code;
        }

        internal static bool IsPostgresException(this DbException @this)
        {
            return @this.GetType().IsOfTypeName("PostgresException");
        }

        /// <summary>
        /// Reads a MySqlException's Number dynamically. A non-MySql exception, or any failure while
        /// binding or unboxing, yields 0 instead of throwing.
        /// </summary>
        internal static int GetMySqlErrorNumber(this DbException @this)
        {
            try
            {
                if (!@this.IsMySqlException())
                {
                    return 0;
                }

                return (int)((dynamic)@this).Number;
            }
            catch
            {
                return 0;
            }
        }

        internal static bool IsMySqlException(this DbException @this)
        {
            return @this.GetType().IsOfTypeName("MySqlException");
        }

        internal static bool IsSqlServerException(this DbException @this)
        {
            return @this.GetType().IsOfTypeName("SqlException");
        }

        public static DataTable GetSchemaTable_Core(this IDataReader reader)
        {
            return reader.GetSchemaTable();
        }

        public static DataTable GetSchemaTable_Core(this DbDataReader reader)
        {
            return reader.GetSchemaTable();
        }

        /// <summary>
        /// Despite the name, the comparison is ordinal (exact char codes), so "ABC" does not start
        /// with "abc" and no culture rules apply.
        /// </summary>
        public static bool StartsWith_InvariantCulture_Core(this string s, string text)
        {
            return s.StartsWith(text, StringComparison.Ordinal);
        }

        public static string ToLower_InvariantCulture_Core(this string s)
        {
            return s.ToLower(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Ordinal search as well: it returns -1 when text is absent and 0 when text is empty.
        /// </summary>
        public static int IndexOf_InvariantCulture_Core(this string s, string text)
        {
            return s.IndexOf(text, StringComparison.Ordinal);
        }

        /// <summary>
        /// Exposes Rows as a lazily cast sequence so that LINQ can be used over a DataTable.
        /// </summary>
        public static IEnumerable<DataRow> AsEnumerableCore(this DataTable @this)
        {
            return @this.Rows.Cast<DataRow>();
        }

        /// <summary>
        /// Unlike the MySql variant there is no catch, so any binding or cast error on Number
        /// reaches the caller.
        /// </summary>
        internal static int GetSqlServerErrorNumber(this DbException @this)
        {
            if (!@this.IsSqlServerException())
            {
                return 0;
            }

            return (int)((dynamic)@this).Number;
        }

        /// <summary>
        /// Matches on the simple Name only, ignoring namespace, checking the type itself and then
        /// each ancestor below object. For a class derived from a type named SqlException, the
        /// first base step sets isOfType and the loop stops.
        /// </summary>
        public static bool IsOfTypeName(this Type @this, string name)
        {
            bool isOfType = @this.Name == name;

            if (!isOfType)
            {
                Type baseType = @this.BaseType;

                // Stopping before object means the name "Object" matches only when @this is object
                // itself.
                while (!isOfType && baseType != null && baseType != typeof(object))
                {
                    isOfType = baseType.Name == name;
                    baseType = baseType.BaseType;
                }
            }

            return isOfType;
        }

        /// <summary>
        /// This and the following *Core methods forward directly to the matching System.Type member
        /// with the same arguments, giving callers one uniform entry point for reflection lookups.
        /// </summary>
        public static ConstructorInfo GetConstructorCore(this Type @this, params Type[] types)
        {
            return @this.GetConstructor(types);
        }

        public static PropertyInfo[] GetPropertiesCore(this Type @this)
        {
            return @this.GetProperties();
        }

        public static bool IsClassCore(this Type @this)
        {
            return @this.IsClass;
        }

        public static Assembly GetAssemblyCore(this Type @this)
        {
            return @this.Assembly;
        }

        public static object[] GetCustomAttributesCore(this Type @this, bool inherit)
        {
            return @this.GetCustomAttributes(inherit);
        }

        public static FieldInfo GetFieldCore(this Type @this, string propertyName)
        {
            return @this.GetField(propertyName);
        }

        public static FieldInfo GetFieldCore(this Type @this, string propertyName, BindingFlags bindingAttr)
        {
            return @this.GetField(propertyName, bindingAttr);
        }

        public static Type[] GetGenericArgumentsCore(this Type @this)
        {
            return @this.GetGenericArguments();
        }

        public static MethodInfo GetMethodCore(this Type @this, string propertyName)
        {
            return @this.GetMethod(propertyName);
        }

        public static MethodInfo GetMethodCore(this Type @this, string propertyName, Type[] types)
        {
            return @this.GetMethod(propertyName, types);
        }

        public static MethodInfo GetMethodCore(this Type @this, string name, BindingFlags bindingAttr, Binder binder, Type[] types, ParameterModifier[] modifiers)
        {
            return @this.GetMethod(name, bindingAttr, binder, types, modifiers);
        }

        public static MethodInfo[] GetMethodsCore(this Type @this)
        {
            return @this.GetMethods();
        }

        public static PropertyInfo GetPropertyCore(this Type @this, string propertyName)
        {
            return @this.GetProperty(propertyName);
        }

        public static PropertyInfo GetPropertyCore(this Type @this, string propertyName, BindingFlags bindingAttr)
        {
            return @this.GetProperty(propertyName, bindingAttr);
        }

        public static bool IsEnumCore(this Type @this)
        {
            return @this.IsEnum;
        }

        public static bool IsGenericTypeCore(this Type @this)
        {
            return @this.IsGenericType;
        }
    }
}
