/*
 * Wraps an existing AblaufplanInhaltViewModel as Data for editing, with change tracking switched
 * off on the wrapper itself.
 */
using Raldero.Components.Tools;
using Raldero.Types.Attributes;
using Priletra.life.data.Extensions;

using Raldero.Components.UI;

namespace Priletra.life.Managers.Ablaufplan
{
	public class AblaufplanInhaltEditViewModel : ViewModelBase
	{
		public AblaufplanInhaltEditViewModel(AblaufplanInhaltViewModel data)
		{
			Data = data;
		}

		public AblaufplanInhaltViewModel Data { get; }

		protected override bool ChangeTrackingEnabled => false;
	}

}
