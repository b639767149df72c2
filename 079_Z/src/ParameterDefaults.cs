/*
 * Sets the merge SQL builder's parameter type setter, parameter type code and name prefix.
 */
using System;
using System.Data.Common;

internal class ParameterDefaults : BulkMergeSqlBuilder
{
    public ParameterDefaults()
    {
        ParameterBinder = new Action<DbParameter, object>(ProviderParameterSetters.SetDevartOracleDbType);
        ParameterDbTypeCode = 19;
        ParameterPrefix = "";
    }
}
