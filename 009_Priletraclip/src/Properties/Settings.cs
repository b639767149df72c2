// The settings of Priletra.clip (App.Config) and the shared Priletra.life login and proxy settings (QlSettings), both
// kept in the registry by RegistrySettingsProvider; written from their callers (App, MainController, MainWindowViewModel,
// ProcessorBase, FilePageViewModel), the settings file itself is not in the part.
namespace Priletra.clip.Properties;

/// <summary>
/// Each property reads and writes the settings indexer under a key equal to its own name, and a
/// mismatch throws at runtime; the attributes make every value per-user and give its default.
/// </summary>
internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
{
    /// <summary>
    /// One synchronized instance is shared by all callers, created the first time the class is
    /// used.
    /// </summary>
    public static Settings Default { get; } = (Settings)Synchronized(new Settings());

    /// <summary>
    /// Empty until a value is saved, as are ThemeName, TempFolder and LayoutSerialized below.
    /// </summary>
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.SettingsProviderAttribute(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
    [global::System.Configuration.DefaultSettingValueAttribute("")]
    public string Language
    {
        get => ((string)(this["Language"]));
        set => this["Language"] = value;
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.SettingsProviderAttribute(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
    [global::System.Configuration.DefaultSettingValueAttribute("")]
    public string ThemeName
    {
        get => ((string)(this["ThemeName"]));
        set => this["ThemeName"] = value;
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.SettingsProviderAttribute(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
    [global::System.Configuration.DefaultSettingValueAttribute("")]
    public string TempFolder
    {
        get => ((string)(this["TempFolder"]));
        set => this["TempFolder"] = value;
    }

    /// <summary>
    /// Holds a layout as a single serialized string; the settings layer stores it as plain text and
    /// does not interpret it.
    /// </summary>
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.SettingsProviderAttribute(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
    [global::System.Configuration.DefaultSettingValueAttribute("")]
    public string LayoutSerialized
    {
        get => ((string)(this["LayoutSerialized"]));
        set => this["LayoutSerialized"] = value;
    }

    /// <summary>
    /// The default texts "1200" and "800" are converted to double, so a fresh profile starts with a
    /// 1200 by 800 window.
    /// </summary>
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.SettingsProviderAttribute(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
    [global::System.Configuration.DefaultSettingValueAttribute("1200")]
    public double WindowWidth
    {
        get => ((double)(this["WindowWidth"]));
        set => this["WindowWidth"] = value;
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.SettingsProviderAttribute(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
    [global::System.Configuration.DefaultSettingValueAttribute("800")]
    public double WindowHeight
    {
        get => ((double)(this["WindowHeight"]));
        set => this["WindowHeight"] = value;
    }

    /// <summary>
    /// With a null default the getter returns null until a collection has been assigned, so it
    /// cannot be appended to on a fresh profile.
    /// </summary>
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.SettingsProviderAttribute(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
    [global::System.Configuration.DefaultSettingValueAttribute(null)]
    public global::System.Collections.Specialized.StringCollection LastDocuments
    {
        get => ((global::System.Collections.Specialized.StringCollection)(this["LastDocuments"]));
        set => this["LastDocuments"] = value;
    }

    /// <summary>
    /// The default is an XML-serialized string array that the settings layer turns into a
    /// StringCollection of ten extensions, each with a leading dot. A stored value replaces this
    /// whole list rather than extending it.
    /// </summary>
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.SettingsProviderAttribute(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
    [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?><ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><string>.exe</string><string>.bat</string><string>.cmd</string><string>.com</string><string>.msi</string><string>.scr</string><string>.vbs</string><string>.js</string><string>.ps1</string><string>.lnk</string></ArrayOfString>")]
    public global::System.Collections.Specialized.StringCollection AttachmentBlacklist
    {
        get => ((global::System.Collections.Specialized.StringCollection)(this["AttachmentBlacklist"]));
        set => this["AttachmentBlacklist"] = value;
    }
}

/// <summary>
/// Same storage pattern as Settings, with its own synchronized Default instance and its own set of
/// per-user keys.
/// </summary>
internal sealed class QlSettings : global::System.Configuration.ApplicationSettingsBase
{
    public static QlSettings Default { get; } = (QlSettings)Synchronized(new QlSettings());

    /// <summary>
    /// The three activation and database strings default to null, not empty, unlike the proxy
    /// strings below, which start as empty text.
    /// </summary>
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.SettingsProviderAttribute(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
    [global::System.Configuration.DefaultSettingValueAttribute(null)]
    public string ActivationNo
    {
        get => ((string)(this["ActivationNo"]));
        set => this["ActivationNo"] = value;
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.SettingsProviderAttribute(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
    [global::System.Configuration.DefaultSettingValueAttribute(null)]
    public string ActivationSec
    {
        get => ((string)(this["ActivationSec"]));
        set => this["ActivationSec"] = value;
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.SettingsProviderAttribute(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
    [global::System.Configuration.DefaultSettingValueAttribute(null)]
    public string LastUsedDatabase
    {
        get => ((string)(this["LastUsedDatabase"]));
        set => this["LastUsedDatabase"] = value;
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.SettingsProviderAttribute(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
    [global::System.Configuration.DefaultSettingValueAttribute("")]
    public string ProxyServerWebName
    {
        get => ((string)(this["ProxyServerWebName"]));
        set => this["ProxyServerWebName"] = value;
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.SettingsProviderAttribute(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
    [global::System.Configuration.DefaultSettingValueAttribute("")]
    public string ProxyServerWebUser
    {
        get => ((string)(this["ProxyServerWebUser"]));
        set => this["ProxyServerWebUser"] = value;
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.SettingsProviderAttribute(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
    [global::System.Configuration.DefaultSettingValueAttribute("")]
    public string ProxyServerWebSec
    {
        get => ((string)(this["ProxyServerWebSec"]));
        set => this["ProxyServerWebSec"] = value;
    }

    /// <summary>
    /// The port is kept as text with the default "0", so any numeric use has to parse it and handle
    /// text that is not a number.
    /// </summary>
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.SettingsProviderAttribute(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
    [global::System.Configuration.DefaultSettingValueAttribute("0")]
    public string ProxyServerWebPort
    {
        get => ((string)(this["ProxyServerWebPort"]));
        set => this["ProxyServerWebPort"] = value;
    }

    /// <summary>
    /// The default text "False" is parsed to bool, so both proxy switches start off on a fresh
    /// profile.
    /// </summary>
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.SettingsProviderAttribute(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    public bool ProxyServerWeb
    {
        get => ((bool)(this["ProxyServerWeb"]));
        set => this["ProxyServerWeb"] = value;
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.SettingsProviderAttribute(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    public bool ProxyServerWebAuthentication
    {
        get => ((bool)(this["ProxyServerWebAuthentication"]));
        set => this["ProxyServerWebAuthentication"] = value;
    }
}
