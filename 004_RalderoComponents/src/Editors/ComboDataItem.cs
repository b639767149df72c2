/*
 * Bindable item pairing an object Value with DisplayText and DisplayName, each setter raising its
 * own change notification; IntValue and BoolValue are typed views of the same stored field.
 */
using Raldero.Components.UI;

namespace Raldero.Components.Editors {
	public class ComboDataItem : ViewModelBase {
		private string _DisplayName;
		private string _DisplayText;
		private object _Value;

		protected override bool ChangeTrackingEnabled => false;

		/// <summary>
		/// Wird für den Binding gebraucht
		/// </summary>
		public ComboDataItem() {
		}

		public ComboDataItem(object Value, string Displaytext) {
			this.Value = Value;
			DisplayText = Displaytext;
		}

		public string DisplayName {
			get => _DisplayName;
			set {
				_DisplayName = value;
				Changed(nameof(DisplayName));
			}
		}

		public string DisplayText {
			get => _DisplayText;
			set {
				_DisplayText = value;
				Changed(nameof(DisplayText));
			}
		}

		public object Value {
			get => _Value;
			set {
				_Value = value;
				Changed(nameof(Value));
				// A bool or int Value also passes through BoolValue or IntValue, raising that name
				// too; reading the typed property whose type differs from a non-null stored value
				// throws InvalidCastException.
				if (value is bool) {
					BoolValue = (bool?)value;
				}
				else if (value is int) {
					IntValue = (int?)value;
				}
			}
		}

		public int? IntValue {
			get => (int?)_Value;
			set {
				_Value = value;
				Changed(nameof(IntValue));
			}
		}

		public bool? BoolValue {
			get => (bool?)_Value;
			set {
				_Value = value;
				Changed(nameof(BoolValue));
			}
		}
	}
}
