namespace BelveNor.Services.PageNavigatorModule.Tab;

/// <summary>Eine Schnittstelle, die die Beschriftung (<see cref="Caption"/>) für Tabelemente beschreibt.</summary>
public interface ITabContent
{
    /// <summary>Ruft die Beschriftung dieses Tabelements ab, bzw. legt sie fest.</summary>
    string? Caption { get; set; }
}
