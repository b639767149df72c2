/*
 * Bundles the inputs for loading service data: a multi-participant flag, one participant or lists
 * of participant and order IDs, an optional period override, and a close callback.
 */
using System;

using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Doku.Leistungserfassung {
	public class LeistungenLoadParameters {
		public bool IsMultiTn { get; set; }

		public Teilnahmeverlauf Tn { get; set; }

		public int[] TnIds { get; set; }

		public int[] AuftragIds { get; set; }

		public Action ClosePageAction { get; set; }

		public ZeitraumType OverrideZeitraum { get; set; }
	}
}
