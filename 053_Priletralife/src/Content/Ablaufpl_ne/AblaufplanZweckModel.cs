/*
 * Immutable pairing of the text shown in the purpose list with the view-model type that Purpose
 * takes.
 */
namespace Priletra.life.Content.Ablaufpläne
{
	public class AblaufplanZweckModel
	{
		public AblaufplanZweckModel(string displayText, Type value)
		{
			DisplayText = displayText;
			this.Value = value;
		}

		public string DisplayText { get; }
		public Type Value { get; }
	}
}
