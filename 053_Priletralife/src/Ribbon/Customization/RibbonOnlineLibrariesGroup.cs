using Raldero.Components.Ribbon.Customization;

namespace Priletra.life.Ribbon.Customization;

/// <summary>
/// Ribbon group with the fixed caption "Dokumentenverwaltung", whose caption command refreshes the
/// libraries and whose special function is Aktualisieren.
/// </summary>
public class RibbonOnlineLibrariesGroup : RibbonGroup
{
    /// <summary>
    /// Initialisiert eine neue Instanz der <see cref="RibbonOnlineLibrariesGroup"/>-Klasse.
    /// </summary>
    public RibbonOnlineLibrariesGroup() : base()
    {
        Caption = "Dokumentenverwaltung";
        // Both constructors end here, so either path sets the same command and special function.
        InitCommand();
    }

    /// <summary>
    /// Initialisiert eine neue Instanz der <see cref="RibbonOnlineLibrariesGroup"/>-Klasse.
    /// </summary>
    /// <param name="IsDefault">Hat die Gruppe Vorgabecharakter.</param>
    /// <param name="RibbonItems">Element der Ribbongruppe.</param>
    public RibbonOnlineLibrariesGroup(bool IsDefault, params RibbonItemBase[] RibbonItems) : base("Dokumentenverwaltung", IsDefault, "document-text-gear", RibbonItems)
    {
        InitCommand();
    }

    private void InitCommand()
    {
        CaptionCommand = MainCommands.BibliothekenUpdateCommand;
        SpecialFunction = RibbonSpecialGroupFunction.OnlineLibraries;
    }
}
