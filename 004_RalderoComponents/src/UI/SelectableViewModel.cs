/*
 * View model with a selection flag that notifies only when it flips. Select and Unselect set it to
 * true or false.
 */
namespace Raldero.Components.UI {
	public abstract class SelectableViewModel : ViewModelBase {
		bool _IsSelected;
		public bool IsSelected {
			get { return _IsSelected; }
			set {
				if (_IsSelected != value) {
					_IsSelected = value;
					Changed(nameof(IsSelected));
				}
			}
		}

		public void Select() {
			IsSelected = true;
		}
		public void Unselect() {
			IsSelected = false;
		}
		protected override bool ChangeTrackingEnabled => false;
	}
}
