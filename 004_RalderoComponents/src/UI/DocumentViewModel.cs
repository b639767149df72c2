/*
 * Abstract view model base that switches change tracking off.
 */
namespace Raldero.Components.UI {
	public abstract class DocumentViewModel : ViewModelBase {
		protected override bool ChangeTrackingEnabled => false;
	}
}
