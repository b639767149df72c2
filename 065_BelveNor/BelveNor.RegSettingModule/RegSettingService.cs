using System.Reflection;
using BelveNor.Services;
using Microsoft.Win32;

namespace BelveNor.RegSettingModule;

/// <summary>
/// Settings in the user's registry: a category is a key below
/// HKEY_CURRENT_USER\SOFTWARE\Seltania GmbH\&lt;program&gt;\Settings (the program named by the entry
/// assembly, e.g. Priletra.life.emaw.desktop), a name a value in it. A name that is itself a full
/// path below HKEY_CURRENT_USER (as the EMAW simulator reads Priletra.life's own settings) is that
/// key and value, whatever the category.
/// </summary>
public class RegSettingService : ISettingsService
{
    private const string UserHive = @"HKEY_CURRENT_USER\";

    private readonly string SettingsKey = $@"SOFTWARE\Seltania GmbH\{Assembly.GetEntryAssembly()?.GetName().Name}\Settings";

    /// <summary>
    /// A setting not stored gives default(T); a stored value of another type is converted (a
    /// number or flag is written as text).
    /// </summary>
    public T GetSetting<T>(string Category, string Name)
    {
        var (key, value) = Locate(Category, Name);
        using var hive = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Default);
        using var regKey = hive.OpenSubKey(key);
        return regKey?.GetValue(value) switch
        {
            null => default,
            T stored => stored,
            var stored => (T)Convert.ChangeType(stored, typeof(T)),
        };
    }

    /// <summary>
    /// Writes the value (a number as DWORD, anything else as text); null removes it.
    /// </summary>
    public void SetSetting<T>(string Category, string Name, T Wert)
    {
        var (key, value) = Locate(Category, Name);
        using var hive = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Default);
        using var regKey = hive.CreateSubKey(key);
        if (Wert is null)
            regKey.DeleteValue(value, false);
        else
            regKey.SetValue(value, Wert);
    }

    /// <summary>
    /// The key below HKEY_CURRENT_USER and the value name of a setting.
    /// </summary>
    internal (string Key, string Value) Locate(string Category, string Name)
    {
        if (Name.StartsWith(UserHive, StringComparison.OrdinalIgnoreCase))
        {
            var split = Name.LastIndexOf('\\');
            return (Name[UserHive.Length..split], Name[(split + 1)..]);
        }
        return ($@"{SettingsKey}\{Category}", Name);
    }
}
