/*
 * Concrete view model for a single Fall or Fachleistung in the order overview. It adds nothing and
 * hands the Leistung and its parameters to its base.
 */
using Priletra.life.data;
using Raldero.Components.Dialogs;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Doku
{
    public class LeistungOrderOverviewViewModel : LeistungOrderOverviewBaseViewModel
    {
		#region Constructors

		public LeistungOrderOverviewViewModel(Leistungen OrignialItem, LeistungParameters Parameters) : base(OrignialItem, Parameters)
		{
		}	//	LeistungOrderOverviewViewModel

		#endregion
	}	//	LeistungOrderOverviewViewModel
}	//	Priletra.life.Content.Doku
