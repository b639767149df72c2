/*
 * Makes the bulk SQL builder set each parameter value through one fixed setter delegate.
 */
using System;

internal class DbParameterBinder : BulkSqlBuilder
{
    public DbParameterBinder() 
    {
        SetParameterValue = new Action<System.Data.Common.DbParameter, object>(ProviderParameterSetters.SetDevartPgSqlType);
    }
}
