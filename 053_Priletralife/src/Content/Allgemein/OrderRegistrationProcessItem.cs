using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Allgemein
{
    /// <summary>
    /// Instances of OrderRegistrationProcessItem represent the state of the arrival of an order registration.
    /// </summary>
    public class OrderRegistrationProcessItem : EmawProcessItemBase
	{
		public override EmawMessageDirection MessageDirection { get { return EmawMessageDirection.Incoming; } }
		
		/// <summary>
		/// Returns an instance of OrderRegistrationProcessItem.
		/// </summary>
		public OrderRegistrationProcessItem()
		{ Designation = "Anmeldung"; }

		/// <summary>
		/// Returns an instance of OrderRegistrationProcessItem and initializes the item.
		/// </summary>
		/// <param name="Ereignis">The Ereignis instance representing the linked Ereignis in the database. This value is assigned to the property Ereignis.</param>
		/// <param name="PreviousProcessItem">The previous item in the processing item list.</param>
		public OrderRegistrationProcessItem(Ereignis Ereignis, EmawProcessItemBase PreviousProcessItem, bool IsLastItem = false) : this()
		{ this.Ereignis = Ereignis; this.PreviousProcessItem = PreviousProcessItem; ApplyLinkProperties(IsLastItem); ApplyToolTip(); }

		internal override void ApplyToolTip()
		{
			switch (Status)
			{
				case MeldungStatus.None:
					// No earlier Ereignis with an ID means the contact registration is not
					// recorded yet, so only the general hint is shown.
					if (this.PreviousProcessItem?.Ereignis?.ID == null) { ToolTip = "Normalerweise wird eine Maßnahmeanmeldung seitens der BA initiiert, wenn eine positive Rückmeldung zur Kontaktanmeldung dort eingegangen ist."; return; }
					
					// A completed predecessor means the BA should already have sent the
					// registration, so the tooltip points to the responsible counsellor.
					if (this.PreviousProcessItem?.Ereignis.Erledigt == true)
					{ ToolTip = "Die Maßnahmeanmeldung ist bisher nicht eingetroffen. Wenn Ihrer Meinung nach die Anmeldung überfällig ist, nehmen Sie kontakt zur zuständigen Beratungsfachkraft auf."; return; }

					// Same text as the first branch; reached when the predecessor exists but is
					// not yet completed.
					ToolTip = "Normalerweise wird eine Maßnahmeanmeldung seitens der BA initiiert, wenn eine positive Rückmeldung zur Kontaktanmeldung dort eingegangen ist."; break;
				
				case MeldungStatus.Erhalten:
					ToolTip = $"Die Maßnahmeanmeldung wurde am {EventDate:d} um {EventDate:t} Uhr verarbeitet."; break;
			}
		}
	}
}
