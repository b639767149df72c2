/*
 * Sealed view model without members, with change tracking switched off.
 */
namespace Raldero.Components.UI {
	public sealed class DefaultViewModel : ViewModelBase {
		public DefaultViewModel() { }
		protected override bool ChangeTrackingEnabled => false;
	}
}
