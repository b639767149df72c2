/*
 * Sends every parameter value through ProviderParameterSetters.SetMySqlConnectorDbType when
 * binding command parameters.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;

internal class DefaultParameterBinder : BulkOperationSqlBuilder
{
    public DefaultParameterBinder() => this.ParameterValueSetter = new Action<DbParameter, object>(ProviderParameterSetters.SetMySqlConnectorDbType);
}
