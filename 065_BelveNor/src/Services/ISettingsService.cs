/*
 * Reads and writes typed settings addressed by category and name.
 */
namespace BelveNor.Services;

public interface ISettingsService
{
	T GetSetting<T>(string Category, string Name);
	void SetSetting<T>(string Category, string Name, T Wert);
}
