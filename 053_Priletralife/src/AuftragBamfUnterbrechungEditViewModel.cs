/*
 * Wraps an existing interruption view model for editing. The parameterless constructor leaves
 * Unterbrechung null. The property can only be set from inside this class.
 */
using Ql;
using Raldero.Infrastructure;
using Raldero.Components.UI;

using Priletra.life.Resources;

using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data.EntityClasses;

using Priletra.life.Frames;

using Components = Raldero.Components;

namespace Priletra.life
{
    public class AuftragBamfUnterbrechungEditViewModel : Raldero.Components.UI.ViewModelBase
	{
		protected override bool ChangeTrackingEnabled => false;

		public AuftragBamfUnterbrechungEditViewModel()
		{
		}

		public AuftragBamfUnterbrechungEditViewModel(AuftragBamfUnterbrechungViewModel Unterbrechung)
		{
			this.Unterbrechung = Unterbrechung;
		}

		public AuftragBamfUnterbrechungViewModel Unterbrechung { get; private set; }
	}
}
