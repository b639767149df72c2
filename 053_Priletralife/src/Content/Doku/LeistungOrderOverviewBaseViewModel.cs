/*
 * View model for one Leistung in the order overview. It adds the order and its debitor to the base
 * Leistung view model. ReadValues copies both from the parameters given at construction.
 */
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers;

namespace Priletra.life.Content.Doku
{
	public class LeistungOrderOverviewBaseViewModel : LeistungBaseViewModel
	{
		#region Constructors

		public LeistungOrderOverviewBaseViewModel()
		{
		}	//	LeistungOrderOverviewBaseViewModel

		public LeistungOrderOverviewBaseViewModel(Leistungen OrignialItem, LeistungParameters Parameters) : base(OrignialItem, Parameters)
		{
		}   //  LeistungOrderOverviewBaseViewModel

		#endregion

		#region Properties

		/// <summary>
		/// Hides the base Parameters with the order-overview type. The cast throws
		/// InvalidCastException if the instance was built with another kind of LeistungParameters.
		/// </summary>
		internal new LeistungOrderOverviewParameters Parameters => (LeistungOrderOverviewParameters)base.Parameters;

		public Auftraege Auftrag
		{
			get { return GetValue<Auftraege>(); }
			set { SetValue(value); }
		}   //  Auftrag

		public Kontakte AuftragDebitor
		{
			get { return GetValue<Kontakte>(); }
			set { SetValue(value); }
		}	//	AuftragDebitor

		#endregion

		public override void ReadValues(Leistungen Item)
		{
			base.ReadValues(Item);

			// Both values come from Parameters, not from Item, so they stay null when no matching
			// order or debitor was found.
			Auftrag = Parameters.Order;
			AuftragDebitor = Parameters.OrderDebitor;
		}	//	ReadValues
	}   //  LeistungOrderOverviewBaseViewModel
}   //  Priletra.life.Content.Doku
