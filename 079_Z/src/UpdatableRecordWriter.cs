/*
 * Writes a value into a SQL Server CE updatable record by index through a delegate compiled once
 * on first use and cached in a static field for every later call.
 */
using System;
using System.Data;
using System.Linq.Expressions;

using Z.BulkOperations.Internal;

internal class UpdatableRecordWriter
{
    private static Action<IDataRecord, int, object> SetValue;
    public static void SetRecordValue(IDataRecord dataRecord, int index, object value)
    {
        if (SetValue == null)
        {
            Type dataType = ProviderAssemblies.GetSqlServerCeAssembly().GetType("System.Data.SqlServerCe.SqlCeUpdatableRecord");
            // SetValue is looked up on the runtime type of the first record passed, and that
            // lookup is reused for all later records.
            var setValueMethodInfo = dataRecord.GetType().GetMethodCore("SetValue", new Type[] { typeof(int), typeof(object) });

            ParameterExpression dataRecordParameter = Expression.Parameter(typeof(IDataRecord));
            // The parameter is typed as IDataRecord, so it must be cast to the SqlCe record type
            // before SetValue can be called on it.
            var castMethod = Expression.Convert(dataRecordParameter, dataType);

            var parameter1 = Expression.Parameter(typeof(int));
            var parameter2 = Expression.Parameter(typeof(object));
            SetValue = Expression.Lambda<Action<IDataRecord, int, object>>(Expression.Call(castMethod, setValueMethodInfo, parameter1, parameter2), dataRecordParameter, parameter1, parameter2).Compile();
        }

        SetValue(dataRecord, index, value);
    }
}
