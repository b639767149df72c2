namespace Priletra.life.Managers.Cases;

/// <summary>
/// Case data of a company (contact), the counterpart of <see cref="IPersonData"/>.
/// </summary>
public interface ICompanyData : IAddressableData
{
}
