/*
 * An immutable history row that pairs a period with its display text. Both are set once through
 * the primary constructor.
 */
namespace Priletra.life.Pages.Gruppenzuordnung;

public class ValidityHistoryItemViewModel(Priletra.life.data.ValueTypeClasses.ZeitraumType Zeitraum, string DisplayText) : Raldero.Components.UI.ViewModelBase
{
	public Priletra.life.data.ValueTypeClasses.ZeitraumType Zeitraum { get; } = Zeitraum;

	public string DisplayText { get; } = DisplayText;

	protected override bool ChangeTrackingEnabled => false;
}
