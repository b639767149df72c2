/*
 * One changed property in a comparison, with its old and new values as text. Each visibility
 * collapses when its value is null or empty, and it is worked out on every read.
 */
using DevExpress.Mvvm;
using System.Windows;

namespace Raldero.Components.HistoryControl
{
	public class HistoryItemViewModel : ViewModelBase
	{
		public HistoryItemViewModel(string Property, string OldValue, string NewValue) {
			this.Property = Property;
			this.OldValue = OldValue;
			this.NewValue = NewValue;
		}

		public string Property { get; set; }
		public string NewValue { get; set; }
		public Visibility NewValueVisibility { get => string.IsNullOrEmpty(NewValue) ? Visibility.Collapsed : Visibility.Visible; }
		public string OldValue { get; set; }
		public Visibility OldValueVisibility { get => string.IsNullOrEmpty(OldValue) ? Visibility.Collapsed : Visibility.Visible; }
	}
}
