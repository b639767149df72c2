/*
 * Builds SQL with a provider-specific MySQL setter installed as the ParameterValueSetter delegate.
 */
using System;
using System.Data.Common;

internal class ParameterBinding : BulkOperationSqlBuilder
{
    public ParameterBinding()
    {
        ParameterValueSetter = new Action<DbParameter, object>(ProviderParameterSetters.SetDevartMySqlType);
    }
}
