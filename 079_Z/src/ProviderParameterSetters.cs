/*
 * Sets provider-specific properties on DbParameter instances whose concrete type lives in a
 * provider assembly reached only at run time: precision and scale, UDT type name, native type
 * enums and data type name. On its first use, each public method finds the provider parameter type
 * and the target property by name through reflection. It then builds an expression tree that casts
 * the DbParameter to that type and assigns the property, compiles it, and stores the delegate in a
 * static field. Later calls skip reflection and invoke the cached delegate. The SQL Server methods
 * keep two caches and choose one per call from the bulk operation's context.
 */
using System;
using System.Linq.Expressions;
using System.Data.Common;
using Z.BulkOperations;
using Z.BulkOperations.Internal;
using System.Data;

/// <summary>
/// Holds one static delegate cache per provider and property. The fields are shared by every bulk
/// operation for the life of the process, so the assembly and PropertyInfo resolved on the first
/// successful call are reused by every later call.
/// </summary>
internal class ProviderParameterSetters
{
    /// <summary>
    /// Compiled setter for Precision and Scale on Microsoft.Data.SqlClient.SqlParameter; it stays
    /// null until a call takes the Microsoft branch.
    /// </summary>
    private static Action<DbParameter, byte, byte> setParameterPrecAndScaleMicrosoft;
    /// <summary>
    /// The matching setter for System.Data.SqlClient.SqlParameter, filled on the first call that
    /// takes the other branch.
    /// </summary>
    private static Action<DbParameter, byte, byte> setParameterPrecAndScale;

    /// <summary>
    /// Assigns both Precision and Scale through one delegate call. Example: precision 18 and scale
    /// 4 on a Microsoft SqlClient parameter take the first branch, compile the setter on first use,
    /// then set Precision to 18 and Scale to 4.
    /// </summary>
    public static void SetMicrosoftPrecisionAndScale(BulkOperation bulkOperation, DbParameter parameter, byte precision, byte scale)
    {
        // The provider check runs on every call, so one process can use both SqlClient flavors,
        // each with its own cached delegate.
        var isMicrosoft = bulkOperation.Context.IsSqlServerMicrosoft(bulkOperation);
        if (isMicrosoft)
        {
            // The field is assigned only after Compile returns, so an exception anywhere in this
            // build leaves it null and the next call rebuilds from scratch.
            if (setParameterPrecAndScaleMicrosoft == null)
            {
                Type sqlType;
                sqlType = ProviderAssemblies.GetSqlAssembly(bulkOperation).GetType("Microsoft.Data.SqlClient.SqlParameter");

                // Here the PropertyInfo comes from the provider type looked up by name, whereas
                // the other setters read it from the runtime type of the parameter passed in.
                var propPrecision = sqlType.GetPropertyCore("Precision");
                var propScale = sqlType.GetPropertyCore("Scale");

                // The (DbParameter, byte, byte) signature keeps callers free of provider types;
                // the two byte parameters are assigned straight to Precision and Scale.
                var instanceParameter = Expression.Parameter(typeof(DbParameter));
                var itemPrecision = Expression.Parameter(typeof(byte));
                var itemScale = Expression.Parameter(typeof(byte));

                // The cast runs on every invocation, so passing a parameter that is not this
                // SqlParameter type throws InvalidCastException at that point, not during the
                // build.
                var instanceExpr = Expression.Convert(instanceParameter, sqlType);
                var propertyPrecision = Expression.Property(instanceExpr, propPrecision);
                var propertyScale = Expression.Property(instanceExpr, propScale);

                // The block assigns Precision first, then Scale, inside a single compiled call.
                var block = Expression.Block(
                    Expression.Assign(propertyPrecision, itemPrecision),
                    Expression.Assign(propertyScale, itemScale));

                // Compiling is the costly step; caching the result is what keeps repeated
                // per-parameter calls cheap.
                setParameterPrecAndScaleMicrosoft = (Action<DbParameter, byte, byte>)Expression.Lambda(block, instanceParameter, itemPrecision, itemScale).Compile();
            }

            setParameterPrecAndScaleMicrosoft(parameter, precision, scale);
        }
        else
        {
            // Same build as the Microsoft branch but aimed at System.Data.SqlClient, with a
            // separate cache so neither flavor's delegate is applied to the other's parameters.
            if (setParameterPrecAndScale == null)
            {
                Type sqlType;
                // The type name differs only in namespace from the Microsoft branch; the assembly
                // still comes from the bulk operation.
                sqlType = ProviderAssemblies.GetSqlAssembly(bulkOperation).GetType("System.Data.SqlClient.SqlParameter");

                var propPrecision = sqlType.GetPropertyCore("Precision");
                var propScale = sqlType.GetPropertyCore("Scale");

                var instanceParameter = Expression.Parameter(typeof(DbParameter));
                var itemPrecision = Expression.Parameter(typeof(byte));
                var itemScale = Expression.Parameter(typeof(byte));

                var instanceExpr = Expression.Convert(instanceParameter, sqlType);
                var propertyPrecision = Expression.Property(instanceExpr, propPrecision);
                var propertyScale = Expression.Property(instanceExpr, propScale);

                var block = Expression.Block(
                    Expression.Assign(propertyPrecision, itemPrecision),
                    Expression.Assign(propertyScale, itemScale));

                setParameterPrecAndScale = (Action<DbParameter, byte, byte>)Expression.Lambda(block, instanceParameter, itemPrecision, itemScale).Compile();
            }

            setParameterPrecAndScale(parameter, precision, scale);
        }
    }

    /// <summary>
    /// Setters for UdtTypeName, one per SqlClient flavor, each taking the name as a string.
    /// </summary>
    private static Action<DbParameter, string> setParameterUdtNameMicrosoft;
    private static Action<DbParameter, string> setParameterUdtName;

    /// <summary>
    /// Sets UdtTypeName on a SqlClient parameter, choosing the Microsoft or System cache from the
    /// bulk operation's context each time.
    /// </summary>
    public static void SetUdtTypeName(BulkOperation bulkOperation, DbParameter parameter, string value)
    {
        var isMicrosoft = bulkOperation.Context.IsSqlServerMicrosoft(bulkOperation);
        if (isMicrosoft)
        {
            if (setParameterUdtNameMicrosoft == null)
            {
                var typeParameter = ProviderAssemblies.GetSqlAssembly(bulkOperation).GetType("Microsoft.Data.SqlClient.SqlParameter");
                // The PropertyInfo is read from the first parameter's runtime type; the compiled
                // delegate keeps using it for every later parameter.
                var propertyUdtName = parameter.GetType().GetPropertyCore("UdtTypeName");

                var instanceParameter = Expression.Parameter(typeof(DbParameter));
                var instanceExpr = Expression.Convert(instanceParameter, typeParameter);

                var itemValue = Expression.Parameter(typeof(string));

                var expression = Expression.Assign(Expression.Property(instanceExpr, propertyUdtName), itemValue);

                setParameterUdtNameMicrosoft = (Action<DbParameter, string>)Expression.Lambda(expression, instanceParameter, itemValue).Compile();
            }

            setParameterUdtNameMicrosoft(parameter, value);
        }
        else
        {
            if (setParameterUdtName == null)
            {
                var typeParameter = ProviderAssemblies.GetSqlAssembly(bulkOperation).GetType("System.Data.SqlClient.SqlParameter");
                var propertyUdtName = parameter.GetType().GetPropertyCore("UdtTypeName");

                // This missing-property check appears only in the System.Data.SqlClient branch.
                // Because it throws before the field is assigned, every later call on that
                // platform reaches the same check and throws again.
                if (propertyUdtName == null)
                {
                    throw new Exception("Oops! Udt is not supported on this platform. System.Data.SqlClient v4.5 or greater must be used.");
                }

                var instanceParameter = Expression.Parameter(typeof(DbParameter));
                var instanceExpr = Expression.Convert(instanceParameter, typeParameter);

                var itemValue = Expression.Parameter(typeof(string));

                // The string is assigned as given; no conversion is built, so a null value is
                // passed straight to the property.
                var expression = Expression.Assign(Expression.Property(instanceExpr, propertyUdtName), itemValue);

                setParameterUdtName = (Action<DbParameter, string>)Expression.Lambda(expression, instanceParameter, itemValue).Compile();
            }

            setParameterUdtName(parameter, value);
        }
    }

    /// <summary>
    /// Setters taking the SqlDbType as a boxed object, one per SqlClient flavor.
    /// </summary>
    private static Action<DbParameter, object> setParameterSqlDbTypeMicrosoft;
    private static Action<DbParameter, object> setParameterSqlDbType;

    /// <summary>
    /// value is typed object so callers pass a boxed System.Data.SqlDbType. Both SqlClient flavors
    /// use that same enum, so enumType is typeof(SqlDbType) in both branches.
    /// </summary>
    public static void SetSqlDbType(BulkOperation bulkOperation, DbParameter parameter, object value)
    {
        var isMicrosoft = bulkOperation.Context.IsSqlServerMicrosoft(bulkOperation);
        if (isMicrosoft)
        {
            if (setParameterSqlDbTypeMicrosoft == null)
            {
                var typeAssembly = ProviderAssemblies.GetSqlAssembly(bulkOperation);
                var enumType = typeof(SqlDbType);
                Type typeParameter;
                typeParameter = typeAssembly.GetType("Microsoft.Data.SqlClient.SqlParameter");

                // As with UdtTypeName, the property is resolved on the incoming parameter's
                // runtime type rather than on typeParameter.
                var propertyDbType = parameter.GetType().GetPropertyCore("SqlDbType");

                var instanceParameter = Expression.Parameter(typeof(DbParameter));
                var instanceExpr = Expression.Convert(instanceParameter, typeParameter);

                var itemValue = Expression.Parameter(typeof(object));
                // Converting object to the enum unboxes when the delegate runs, so a null or a box
                // of an unsuitable type fails then, not while building.
                var itemValueExpr = Expression.Convert(itemValue, enumType);

                var expression = Expression.Assign(Expression.Property(instanceExpr, propertyDbType), itemValueExpr);

                setParameterSqlDbTypeMicrosoft = (Action<DbParameter, object>)Expression.Lambda(expression, instanceParameter, itemValue).Compile();
            }
            // Every call after the first goes straight here, with no reflection.
            setParameterSqlDbTypeMicrosoft(parameter, value);
        }
        else
        {
            // The System branch repeats the Microsoft build against
            // System.Data.SqlClient.SqlParameter.
            if (setParameterSqlDbType == null)
            {
                var typeAssembly = ProviderAssemblies.GetSqlAssembly(bulkOperation);
                var enumType = typeof(SqlDbType);
                var typeParameter = typeAssembly.GetType("System.Data.SqlClient.SqlParameter");

                var propertyDbType = parameter.GetType().GetPropertyCore("SqlDbType");

                var instanceParameter = Expression.Parameter(typeof(DbParameter));
                var instanceExpr = Expression.Convert(instanceParameter, typeParameter);

                var itemValue = Expression.Parameter(typeof(object));
                var itemValueExpr = Expression.Convert(itemValue, enumType);

                var expression = Expression.Assign(Expression.Property(instanceExpr, propertyDbType), itemValueExpr);

                setParameterSqlDbType = (Action<DbParameter, object>)Expression.Lambda(expression, instanceParameter, itemValue).Compile();
            }

            setParameterSqlDbType(parameter, value);
        }
    }

    /// <summary>
    /// Firebird needs a single cache because only one parameter type is targeted.
    /// </summary>
    private static Action<DbParameter, object> setParameterFbDbType;

    /// <summary>
    /// This setter and those below take no bulk operation: the assembly comes from a parameterless
    /// ProviderAssemblies call. The enum type, here FbDbType, is itself loaded by name, so callers
    /// must pass a boxed value of that provider enum.
    /// </summary>
    public static void SetFirebirdDbType(DbParameter parameter, object value)
    {
        if (setParameterFbDbType == null)
        {
            var typeAssembly = ProviderAssemblies.GetFirebirdAssembly();

            var enumType = typeAssembly.GetType("FirebirdSql.Data.FirebirdClient.FbDbType");
            var typeParameter = typeAssembly.GetType("FirebirdSql.Data.FirebirdClient.FbParameter");

            // The property is taken from the runtime type of the parameter given on the first
            // call; Expression.Property then requires it to apply to the FbParameter cast
            // expression.
            var propertyDbType = parameter.GetType().GetPropertyCore("FbDbType");

            var instanceParameter = Expression.Parameter(typeof(DbParameter));
            var instanceExpr = Expression.Convert(instanceParameter, typeParameter);

            var itemValue = Expression.Parameter(typeof(object));
            // Unboxing to the provider enum happens on each invocation, so a value of the wrong
            // enum fails only when the delegate runs.
            var itemValueExpr = Expression.Convert(itemValue, enumType);

            var expression = Expression.Assign(Expression.Property(instanceExpr, propertyDbType), itemValueExpr);

            setParameterFbDbType = (Action<DbParameter, object>)Expression.Lambda(expression, instanceParameter, itemValue).Compile();
        }

        setParameterFbDbType(parameter, value);
    }

    /// <summary>
    /// Cache for MySql.Data's MySqlDbType setter. It is kept apart from the MySqlConnector cache
    /// because the two packages define distinct parameter and enum types with the same simple
    /// names.
    /// </summary>
    private static Action<DbParameter, object> setParameterMySqlDbType;

    /// <summary>
    /// Same lazy build as the Firebird setter, using the MySql.Data assembly, its MySqlDbType enum
    /// and its MySqlParameter type.
    /// </summary>
    public static void SetMySqlDataDbType(DbParameter parameter, object value)
    {
        if (setParameterMySqlDbType == null)
        {
            var typeAssembly = ProviderAssemblies.GetMySqlDataAssembly();

            var enumType = typeAssembly.GetType("MySql.Data.MySqlClient.MySqlDbType");
            var typeParameter = typeAssembly.GetType("MySql.Data.MySqlClient.MySqlParameter");

            var propertyDbType = parameter.GetType().GetPropertyCore("MySqlDbType");

            var instanceParameter = Expression.Parameter(typeof(DbParameter));
            var instanceExpr = Expression.Convert(instanceParameter, typeParameter);

            var itemValue = Expression.Parameter(typeof(object));
            var itemValueExpr = Expression.Convert(itemValue, enumType);

            var expression = Expression.Assign(Expression.Property(instanceExpr, propertyDbType), itemValueExpr);

            setParameterMySqlDbType = (Action<DbParameter, object>)Expression.Lambda(expression, instanceParameter, itemValue).Compile();
        }

        setParameterMySqlDbType(parameter, value);
    }

    /// <summary>
    /// Cache for the Devart MySQL provider, whose property and enum are named MySqlType rather than
    /// MySqlDbType.
    /// </summary>
    private static Action<DbParameter, object> setParameterMySqlType;

    /// <summary>
    /// The delegate casts to Devart.Data.MySql.MySqlParameter, so parameters from other MySQL
    /// providers cannot be passed here.
    /// </summary>
    public static void SetDevartMySqlType(DbParameter parameter, object value)
    {
        if (setParameterMySqlType == null)
        {
            var typeAssembly = ProviderAssemblies.GetDevartMySqlAssembly();

            var enumType = typeAssembly.GetType("Devart.Data.MySql.MySqlType");
            var typeParameter = typeAssembly.GetType("Devart.Data.MySql.MySqlParameter");

            var propertyDbType = parameter.GetType().GetPropertyCore("MySqlType");

            var instanceParameter = Expression.Parameter(typeof(DbParameter));
            var instanceExpr = Expression.Convert(instanceParameter, typeParameter);

            var itemValue = Expression.Parameter(typeof(object));
            var itemValueExpr = Expression.Convert(itemValue, enumType);

            var expression = Expression.Assign(Expression.Property(instanceExpr, propertyDbType), itemValueExpr);

            setParameterMySqlType = (Action<DbParameter, object>)Expression.Lambda(expression, instanceParameter, itemValue).Compile();
        }

        setParameterMySqlType(parameter, value);
    }

    /// <summary>
    /// Cache for MySqlConnector, separate from the MySql.Data cache even though the property name
    /// MySqlDbType is the same.
    /// </summary>
    private static Action<DbParameter, object> setParameterMySqlDbTypeConnector;

    /// <summary>
    /// The types come from the MySqlConnector namespace, which has no Client sub-namespace, unlike
    /// MySql.Data.
    /// </summary>
    public static void SetMySqlConnectorDbType(DbParameter parameter, object value)
    {
        if (setParameterMySqlDbTypeConnector == null)
        {
            var typeAssembly = ProviderAssemblies.GetMySqlConnectorAssembly();

            var enumType = typeAssembly.GetType("MySqlConnector.MySqlDbType");
            var typeParameter = typeAssembly.GetType("MySqlConnector.MySqlParameter");

            var propertyDbType = parameter.GetType().GetPropertyCore("MySqlDbType");

            var instanceParameter = Expression.Parameter(typeof(DbParameter));
            var instanceExpr = Expression.Convert(instanceParameter, typeParameter);

            var itemValue = Expression.Parameter(typeof(object));
            var itemValueExpr = Expression.Convert(itemValue, enumType);

            var expression = Expression.Assign(Expression.Property(instanceExpr, propertyDbType), itemValueExpr);

            setParameterMySqlDbTypeConnector = (Action<DbParameter, object>)Expression.Lambda(expression, instanceParameter, itemValue).Compile();
        }

        setParameterMySqlDbTypeConnector(parameter, value);
    }

    /// <summary>
    /// Cache for Npgsql's NpgsqlDbType setter; DataTypeName on the same parameter type has its own
    /// cache below.
    /// </summary>
    private static Action<DbParameter, object> setParameterNpgsqlDbType;

    /// <summary>
    /// The enum lives in the NpgsqlTypes namespace while the parameter type is in Npgsql, both
    /// loaded from the same assembly.
    /// </summary>
    public static void SetNpgsqlDbType(DbParameter parameter, object value)
    {
        if (setParameterNpgsqlDbType == null)
        {
            var typeAssembly = ProviderAssemblies.GetNpgsqlAssembly();

            var enumType = typeAssembly.GetType("NpgsqlTypes.NpgsqlDbType");
            var typeParameter = typeAssembly.GetType("Npgsql.NpgsqlParameter");

            var propertyDbType = parameter.GetType().GetPropertyCore("NpgsqlDbType");

            var instanceParameter = Expression.Parameter(typeof(DbParameter));
            var instanceExpr = Expression.Convert(instanceParameter, typeParameter);

            var itemValue = Expression.Parameter(typeof(object));
            var itemValueExpr = Expression.Convert(itemValue, enumType);

            var expression = Expression.Assign(Expression.Property(instanceExpr, propertyDbType), itemValueExpr);

            setParameterNpgsqlDbType = (Action<DbParameter, object>)Expression.Lambda(expression, instanceParameter, itemValue).Compile();
        }

        setParameterNpgsqlDbType(parameter, value);
    }

    /// <summary>
    /// DataTypeName is set as a plain string, so no enum conversion is built and the value, null
    /// included, is assigned as given.
    /// </summary>
    private static Action<DbParameter, string> setParameterDataTypeName;

    /// <summary>
    /// Shares the Npgsql assembly and parameter type with SetNpgsqlDbType but compiles its own
    /// delegate, so the two setters can be used independently.
    /// </summary>
    public static void SetNpgsqlDataTypeName(DbParameter parameter, string value)
    {
        if (setParameterDataTypeName == null)
        {
            var typeAssembly = ProviderAssemblies.GetNpgsqlAssembly();
            var typeParameter = typeAssembly.GetType("Npgsql.NpgsqlParameter");

            var propertyDataTypeName = parameter.GetType().GetPropertyCore("DataTypeName");

            var instanceParameter = Expression.Parameter(typeof(DbParameter));
            var instanceExpr = Expression.Convert(instanceParameter, typeParameter);

            var itemValue = Expression.Parameter(typeof(string));

            var expression = Expression.Assign(Expression.Property(instanceExpr, propertyDataTypeName), itemValue);

            setParameterDataTypeName = (Action<DbParameter, string>)Expression.Lambda(expression, instanceParameter, itemValue).Compile();
        }

        setParameterDataTypeName(parameter, value);
    }

    /// <summary>
    /// Cache for the Devart PostgreSQL provider's PgSqlType setter.
    /// </summary>
    private static Action<DbParameter, object> setParameterPgSqlType;

    /// <summary>
    /// Same build pattern as the Npgsql setter, but for Devart.Data.PostgreSql types; callers pass
    /// a boxed PgSqlType value.
    /// </summary>
    public static void SetDevartPgSqlType(DbParameter parameter, object value)
    {
        if (setParameterPgSqlType == null)
        {
            var typeAssembly = ProviderAssemblies.GetDevartPostgreSqlAssembly();

            var enumType = typeAssembly.GetType("Devart.Data.PostgreSql.PgSqlType");
            var typeParameter = typeAssembly.GetType("Devart.Data.PostgreSql.PgSqlParameter");

            var propertyDbType = parameter.GetType().GetPropertyCore("PgSqlType");

            var instanceParameter = Expression.Parameter(typeof(DbParameter));
            var instanceExpr = Expression.Convert(instanceParameter, typeParameter);

            var itemValue = Expression.Parameter(typeof(object));
            var itemValueExpr = Expression.Convert(itemValue, enumType);

            var expression = Expression.Assign(Expression.Property(instanceExpr, propertyDbType), itemValueExpr);

            setParameterPgSqlType = (Action<DbParameter, object>)Expression.Lambda(expression, instanceParameter, itemValue).Compile();
        }

        setParameterPgSqlType(parameter, value);
    }

    /// <summary>
    /// Cache for Oracle.DataAccess. The managed Oracle and Devart Oracle providers get their own
    /// fields below because their OracleParameter and OracleDbType types are distinct even where
    /// the simple names match.
    /// </summary>
    private static Action<DbParameter, object> setParameterOracleDbType;

    /// <summary>
    /// Casts to Oracle.DataAccess.Client.OracleParameter, so a parameter from the managed Oracle
    /// provider would fail the cast here; use the managed setter instead.
    /// </summary>
    public static void SetOracleDataAccessDbType(DbParameter parameter, object value)
    {
        if (setParameterOracleDbType == null)
        {
            var typeAssembly = ProviderAssemblies.GetOracleDataAccessAssembly();

            var enumType = typeAssembly.GetType("Oracle.DataAccess.Client.OracleDbType");
            var typeParameter = typeAssembly.GetType("Oracle.DataAccess.Client.OracleParameter");

            var propertyDbType = parameter.GetType().GetPropertyCore("OracleDbType");

            var instanceParameter = Expression.Parameter(typeof(DbParameter));
            var instanceExpr = Expression.Convert(instanceParameter, typeParameter);

            var itemValue = Expression.Parameter(typeof(object));
            var itemValueExpr = Expression.Convert(itemValue, enumType);

            var expression = Expression.Assign(Expression.Property(instanceExpr, propertyDbType), itemValueExpr);

            setParameterOracleDbType = (Action<DbParameter, object>)Expression.Lambda(expression, instanceParameter, itemValue).Compile();
        }

        setParameterOracleDbType(parameter, value);
    }

    /// <summary>
    /// Cache for Oracle.ManagedDataAccess, kept apart from Oracle.DataAccess because the same
    /// simple type names come from different assemblies.
    /// </summary>
    private static Action<DbParameter, object> setParameterOracleDbType2;

    /// <summary>
    /// Identical build to the Oracle.DataAccess setter except for the namespace, so each provider
    /// keeps a delegate bound to its own types.
    /// </summary>
    public static void SetOracleManagedDataAccessDbType(DbParameter parameter, object value)
    {
        if (setParameterOracleDbType2 == null)
        {
            var typeAssembly = ProviderAssemblies.GetOracleManagedDataAccessAssembly();

            var enumType = typeAssembly.GetType("Oracle.ManagedDataAccess.Client.OracleDbType");
            var typeParameter = typeAssembly.GetType("Oracle.ManagedDataAccess.Client.OracleParameter");

            var propertyDbType = parameter.GetType().GetPropertyCore("OracleDbType");

            var instanceParameter = Expression.Parameter(typeof(DbParameter));
            var instanceExpr = Expression.Convert(instanceParameter, typeParameter);

            var itemValue = Expression.Parameter(typeof(object));
            var itemValueExpr = Expression.Convert(itemValue, enumType);

            var expression = Expression.Assign(Expression.Property(instanceExpr, propertyDbType), itemValueExpr);

            setParameterOracleDbType2 = (Action<DbParameter, object>)Expression.Lambda(expression, instanceParameter, itemValue).Compile();
        }

        setParameterOracleDbType2(parameter, value);
    }

    /// <summary>
    /// Cache for the Devart Oracle provider, the third separate OracleDbType setter.
    /// </summary>
    private static Action<DbParameter, object> setParameterOracleDevartDbType;

    /// <summary>
    /// Same lazy build, with the types loaded from the Devart.Data.Oracle namespace; callers pass a
    /// boxed Devart OracleDbType value.
    /// </summary>
    public static void SetDevartOracleDbType(DbParameter parameter, object value)
    {
        if (setParameterOracleDevartDbType == null)
        {
            var typeAssembly = ProviderAssemblies.GetDevartOracleAssembly();

            var enumType = typeAssembly.GetType("Devart.Data.Oracle.OracleDbType");
            var typeParameter = typeAssembly.GetType("Devart.Data.Oracle.OracleParameter");

            var propertyDbType = parameter.GetType().GetPropertyCore("OracleDbType");

            var instanceParameter = Expression.Parameter(typeof(DbParameter));
            var instanceExpr = Expression.Convert(instanceParameter, typeParameter);

            var itemValue = Expression.Parameter(typeof(object));
            var itemValueExpr = Expression.Convert(itemValue, enumType);

            var expression = Expression.Assign(Expression.Property(instanceExpr, propertyDbType), itemValueExpr);

            setParameterOracleDevartDbType = (Action<DbParameter, object>)Expression.Lambda(expression, instanceParameter, itemValue).Compile();
        }

        setParameterOracleDevartDbType(parameter, value);
    }

}
