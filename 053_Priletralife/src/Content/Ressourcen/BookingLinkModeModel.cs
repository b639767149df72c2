/*
 * Pairs display text with a ResourceAssignmentSourceType value; both are set in the constructor
 * and can be changed later.
 */
using Raldero.Types.Enums;

namespace Priletra.life.Content.Ressourcen
{
	public class BookingLinkModeModel
	{
		public BookingLinkModeModel(string displayText, ResourceAssignmentSourceType value)
		{
			DisplayText = displayText;
			Value = value;
		}

		public string DisplayText { get; set; }

		public ResourceAssignmentSourceType Value { get; set; }
	}
}
