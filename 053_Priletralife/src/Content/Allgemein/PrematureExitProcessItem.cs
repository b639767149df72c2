using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Allgemein
{
    /// <summary>
    /// Instances of PrematureExitProcessItem represent the state of sending notifications to the EMAW about the premature exit of a participant.
    /// </summary>
    public class PrematureExitProcessItem : EmawProcessItemBase
	{
		public override EmawMessageDirection MessageDirection { get { return EmawMessageDirection.Outgoing; } }

		/// <summary>
		/// Returns an instance of PrematureExitProcessItem.
		/// </summary>
		public PrematureExitProcessItem()
		{ Designation = "Vorzeitiger Austritt"; }

		/// <summary>
		/// Returns an instance of PrematureExitProcessItem and initializes the item.
		/// </summary>
		/// <param name="Ereignis">The Ereignis instance representing the linked Ereignis in the database. This value is assigned to the property Ereignis.</param>
		/// <param name="PreviousProcessItem">The previous item in the processing item list.</param>
		public PrematureExitProcessItem(Ereignis Ereignis, EmawProcessItemBase PreviousProcessItem, bool IsLastItem = false) : this()
		{ this.Ereignis = Ereignis; this.PreviousProcessItem = PreviousProcessItem; ApplyLinkProperties(IsLastItem); ApplyToolTip(); }

		/// <summary>
		/// Only sent and received states get a tooltip; any other Status leaves ToolTip as it was.
		/// </summary>
		internal override void ApplyToolTip()
		{
			switch (Status)
			{
				case MeldungStatus.Gesendet:
					ToolTip = "Es wurde ein vorzeitiger Austritt übertragen, allerdings wurde die Übertragung noch nicht von der BA bestätigt."; break;
				case MeldungStatus.Erhalten:
					ToolTip = $"Es wurde ein vorzeitiger Austritt am {EventDate:d} um {EventDate:t} Uhr übertragen und bestätigt."; break;
			}
		}
	}
}
