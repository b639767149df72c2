using System.ComponentModel.DataAnnotations;

namespace Priletra.life.Content.ViewModels.Components;

/// <summary>
/// Ansichtsmodi für die DataGridView-Komponente
/// </summary>
public enum DataGridViewMode
{
	/// <summary>
	/// Die Ansicht wird anhand der Container-Größe bestimmt.
	/// </summary>
	[Display(Name="Automatische Ansicht")]
	Automatic = 0,
	/// <summary>
	/// Es wird die Tabellenansicht erzwungen.
	/// </summary>
	[Display(Name="Tabellenansicht")]
	TableView = 1,
	/// <summary>
	/// Es wird die Kachelansicht erzwungen.
	/// </summary>
	[Display(Name="Kachelansicht")]
	CardView = 2
}
