/*
 * Holds the label and date range shared by the year and month consumption entries, with change
 * tracking switched off.
 */
using Raldero.Components.UI;
using System;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent
{
	public class ConsumptionViewModelBase : ViewModelBase
	{
		protected override bool ChangeTrackingEnabled => false;

		public string DisplayText { get; set; }
		public DateTime StartDate { get; set; }
		public DateTime EndDate { get; set; }
	}
}
