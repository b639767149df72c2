namespace Raldero.Infrastructure.Enumerations;

/// <summary>
/// Gibt es zurück was ein AppSettingsVM eingestellt hat.
/// </summary>
public enum SettingsViewType
{
    /// <summary>
    /// Values follow declaration order from 0; appending keeps the existing numbers.
    /// </summary>
    Local,
    Mandant,
    Database
}
