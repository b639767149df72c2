/*
 * Gets and removes services of a given type by name.
 */
namespace BelveNor.Services;

public interface INamedServices
{
	T GetService<T>(string Name);
	void RemoveService<T>(string Name);
}
