namespace Priletra.emaw.data
{
	/// <summary>
	/// Marks the data context of the eMAW exchange database.
	/// </summary>
	public interface IEmawDbContext
	{
	}
}
