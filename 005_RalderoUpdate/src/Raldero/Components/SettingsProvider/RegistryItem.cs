using Microsoft.Win32;

namespace Raldero.Components.SettingsProvider
{
	/// <summary>
	/// One pending registry write: target key, value name, kind and value (as in 016's copy of the provider).
	/// </summary>
	internal class RegistryItem
	{
		internal RegistryKey Key;
		internal string Name;
		internal RegistryValueKind Kind;
		internal object Value;
	}
}
