/*
 * Holds the app-wide theme flag; IsLightTheme mirrors it and stays null when it is unset.
 */
namespace Raldero.Images;
public static class StaticProperties
{
	public static bool? IsDarkTheme { get; set; }

	public static bool? IsLightTheme => IsDarkTheme is not null ? !IsDarkTheme: null;
}
