/*
 * Edits a two-part company name for a FirmennameType record and reports each name change to an
 * optional callback passed at construction. ReadValues and WriteValues move both names between
 * record and view model, resetting the change tracker afterwards. Several ToString overloads build
 * display text.
 */
using System;
using Raldero.Components.BaseClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.ViewModels
{
	public class FirmennameTypeViewModel : SingleDataItemViewModel<FirmennameType> {

		/// <summary>
		/// Null with the parameterless constructor or when no callback is given; name changes then
		/// notify nobody.
		/// </summary>
		ChangedDelegate? changedDelegate;

		public FirmennameTypeViewModel() { }
		public FirmennameTypeViewModel(FirmennameType item, ChangedDelegate? changedDelegate = null) : base(item) {
			this.changedDelegate = changedDelegate;
		}

		public string Name1 {
			get => GetValue<string>();
			set => SetValue<string>(value, OnAnyNameChanged);
		}

		public string Name2 {
			get => GetValue<string>();
			set => SetValue<string>(value, OnAnyNameChanged);
		}

		public override void ReadValues(FirmennameType item) {
			Name1 = item.Name1;
			Name2 = item.Name2;
			ResetChangeTracker();
		}

		public override void WriteValues(FirmennameType item) {
			if (!object.Equals(item.Name1, this.Name1)) {
				item.Name1 = Name1;
			}
			if (!object.Equals(item.Name2, this.Name2)) {
				item.Name2 = Name2;
			}
			ResetChangeTracker();
		}

		/// <summary>
		/// The new value is ignored; the callback only learns that a name changed.
		/// </summary>
		private void OnAnyNameChanged(string _) {
			changedDelegate?.Invoke();
		}

		/// <summary>
		/// Writes into a throwaway FirmennameType so the record's own formatting builds the text.
		/// The change tracker is left untouched.
		/// </summary>
		public override string ToString() {
			FirmennameType name = new FirmennameType();
			name.Name1 = Name1;
			name.Name2 = Name2;
			return name.ToString(" ");
		}
		public string ToString(bool OnlyName1) {
			if (OnlyName1) {
				return Name1;
			} else {
				// string.Format prints null as empty, so Name1 "Alpha" with no Name2 gives "Alpha
				// " with a trailing space.
				return string.Format("{0} {1}", Name1, Name2);
			}
		}

		public string ToString(string inhabername) {
			// Example: Name1 "Alpha" and "Beta" give "Alpha (Beta)"; Name2 is left out.
			return string.Concat(Name1, " (", inhabername, ")");
		}

		public delegate void ChangedDelegate();
	}
}
