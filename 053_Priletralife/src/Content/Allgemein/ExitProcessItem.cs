using Priletra.life.data.ValueTypeClasses;
using System;

namespace Priletra.life.Content.Allgemein
{
    /// <summary>
    /// Instances of ExitProcessItem represent the state of sending notifications to the EMAW about the exit of a participant.
    /// </summary>
    public class ExitProcessItem : EmawProcessItemBase
	{
		public override EmawMessageDirection MessageDirection { get { return EmawMessageDirection.Outgoing; } }

		/// <summary>
		/// Returns an instance of ExitProcessItem.
		/// </summary>
		public ExitProcessItem()
		{ Designation = "Austritt"; }

		/// <summary>
		/// Returns an instance of ExitProcessItem and initializes the item.
		/// </summary>
		/// <param name="Ereignis">The Ereignis instance representing the linked Ereignis in the database. This value is assigned to the property Ereignis.</param>
		/// <param name="PreviousProcessItem">The previous item in the processing item list.</param>
		public ExitProcessItem(Ereignis Ereignis, EmawProcessItemBase PreviousProcessItem, bool IsLastItem = false) : this()
		{ this.Ereignis = Ereignis; this.PreviousProcessItem = PreviousProcessItem; ApplyLinkProperties(IsLastItem); ApplyToolTip(); }

		/// <summary>
		/// Builds the tooltip for the current Status; a cancelled item short-circuits every status
		/// because no exit message is due when the participant never started.
		/// </summary>
		internal override void ApplyToolTip()
		{
            if (this.IsCancel)
            { ToolTip = "Eine Austrittsmeldung ist nicht erforderlich, da der Tn nicht angetreten ist."; return; }

            switch (Status)
			{
				case MeldungStatus.None:
					bool previousIsEntryPhaseOne = this.PreviousProcessItem is ExitPhaseOneProcessItem;

					// Blocked only while the previous Ereignis has no ID; a phase-one predecessor
					// already in phase 2 lets the exit proceed even without that ID.
					if ((!PreviousProcessItem.Ereignis.ID.HasValue) && 
						(!previousIsEntryPhaseOne || !((ExitPhaseOneProcessItem)PreviousProcessItem).IsInPhase2))
					{
						if (previousIsEntryPhaseOne)
						{ ToolTip = "Eine Austrittsmeldung kann derzeit nicht erstellt werden, da noch kein Ende der Phase I geschickt wurde."; return; }
						
						ToolTip = "Eine Austrittsmeldung kann derzeit nicht erstellt werden, da noch keine Eintrittsmeldung geschickt wurde."; return; 
					}

					// Without an active registration no planned end is known, so the tooltip is
					// left unchanged and the switch falls through to break.
					if (MainModule.TeilnehmerOperations.HasActiveRegistration)
                    {
						var plannedEnd = MainModule.TeilnehmerOperations.GetActiveRegistration().Zeitraum.Bis;

						// A planned end after today is shown as a warning badge, because the
						// message must be sent on the exit day itself.
						if (plannedEnd != null && plannedEnd > DateTime.Now.Date)
						{ BadgeKind = DevExpress.Xpf.Core.BadgeKind.Warning;
							ToolTip = $"Es ist zwingend erforderlich, dass die Meldung am selben Tag an die BA übermittelt wird, an dem der Tn aus der Maßnahme austritt. Zurzeit geplant ist der {plannedEnd:d}."; return;  }

                        ToolTip = $"Es ist zwingend erforderlich, dass die Meldung am selben Tag an die BA übermittelt wird, an dem der Tn aus der Maßnahme austritt. Das Austrittsdatum ist der {plannedEnd:d}. Klicken Sie auf die Schaltfläche um den entsprechenden Assistenten zu starten."; return;
                    }
					break;

				// Returns without touching the badge, unlike the None branch.
				case MeldungStatus.Gesendet:
					ToolTip = "Es wurde ein Austrittsmeldung übertragen, allerdings wurde die Übertragung noch nicht von der BA bestätigt."; return;
				
				case MeldungStatus.Erhalten:
					ToolTip = $"Es wurde ein Austrittsmeldung am {EventDate:d} um {EventDate:t} Uhr übertragen und bestätigt."; break;
			}
		}
	}
}
