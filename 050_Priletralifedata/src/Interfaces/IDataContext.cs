namespace Priletra.life.data.Interfaces;

/// <summary>
/// Marker interfaces of the data contexts: QlDataContext serves the CRM data, the general data
/// and the customer data behind them.
/// </summary>
public interface IDataContext
{
}

public interface ICrmDataContext
{
}

public interface ICustomerDataContext
{
}
