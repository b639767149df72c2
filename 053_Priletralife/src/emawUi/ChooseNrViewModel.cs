/*
 * Holds the choices shown for picking a number: each Triple pairs participant data, an exchange
 * type and a string. The picked Triple is held in SelectedItem.
 */
using seltania.controlsWPF;
using Priletra.emaw.Core.emaw218;
using Priletra.life.data.EntityClasses;
using Raldero.Components.UI;

namespace Priletra.life.emawUi
{
	public class ChooseNrViewModel : ViewModelBase
	{
		#region Properties
		public IEnumerable<Triple<TeilnehmerEmawDaten, DatenaustauschTyp, string>> Nummern { get; set; }
		private Triple<TeilnehmerEmawDaten, DatenaustauschTyp, string> _SelectedItem = null;
		public Triple<TeilnehmerEmawDaten, DatenaustauschTyp, string> SelectedItem
		{
			get
			{
				return _SelectedItem;
			}
			set
			{
				// There is no equality check, so assigning the same item again still calls
				// Changed.
				_SelectedItem = value;
				Changed("SelectedItem");
			}
		}
		protected override bool ChangeTrackingEnabled => false;
		#endregion
	}
}
