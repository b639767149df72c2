/*
 * Holds one bindable text that only code in this assembly can set.
 */
using Raldero.Components.UI;

namespace Raldero.ai.Desktop.ViewModels;

public sealed class AiOriginalEntryViewModel : ViewModelBase
{
	public string Text
	{
		get => GetValue<string>();
		internal set => SetValue(value);
	}
	protected override bool ChangeTrackingEnabled => false;
}
