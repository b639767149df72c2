/*
 * Edits one action item (HandlungsbedarfType) and keeps a one-line DisplayText built from its five
 * fields. Every field setter passes UpdateDisplayText to SetValue. ReadValues loads the record,
 * rebuilds the text and resets the change tracker. WriteValues copies back only fields that
 * differ, casting Status between enum and int?.
 */
using System;
using System.Collections.Generic;
using Raldero.Components.BaseClasses;
using Raldero.Components.UI;
using Raldero.Types.Enums;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.ViewModels
{
	public class HandlungsbedarfTypeViewModel : SingleDataItemViewModel<HandlungsbedarfType> {
		public HandlungsbedarfTypeViewModel(HandlungsbedarfType item) : base(item) { }

		public string Bezeichnung {
			get => GetValue<string>();
			set => SetValue(value, UpdateDisplayText);
		}

		public DateTime? Datum {
			get => GetValue<DateTime?>();
			set => SetValue(value, UpdateDisplayText);
		}

		public HandlungsbedarfStatus? Status {
			get => GetValue<HandlungsbedarfStatus?>();
			set => SetValue(value, UpdateDisplayText);
		}

		public int? ZustaendigkeitArt {
			get => GetValue<int?>();
			set => SetValue(value, UpdateDisplayText);
		}

		public int? ZustaendigkeitUser {
			get => GetValue<int?>();
			set => SetValue(value, UpdateDisplayText);
		}

		/// <summary>
		/// Derived text, marked so that the change tracker leaves it out.
		/// </summary>
		[ChangeTrackerExclude]
		public string DisplayText {
			get => GetValue<string>();
			set => SetValue(value);
		}

		public override void ReadValues(HandlungsbedarfType item) {
			Bezeichnung = item.Bezeichnung;
			Datum = item.Datum;
			Status = (HandlungsbedarfStatus?)item.Status;
			ZustaendigkeitArt = item.ZustaendigkeitArt;
			ZustaendigkeitUser = item.ZustaendigkeitUser;
			UpdateDisplayText();
			ResetChangeTracker();
		}

		public override void WriteValues(HandlungsbedarfType item) {
            if (!object.Equals(item.Bezeichnung, this.Bezeichnung)) {
                item.Bezeichnung = this.Bezeichnung;
            }
            if (!object.Equals(item.Datum, this.Datum)) {
                item.Datum = this.Datum;
            }
            // The cast makes both sides boxed ints or null; a boxed enum would never equal the
            // stored int.
            if (!object.Equals(item.Status, (int?)this.Status)) {
                item.Status = (int?)this.Status;
            }
            if (!object.Equals(item.ZustaendigkeitArt, this.ZustaendigkeitArt)) {
                item.ZustaendigkeitArt = this.ZustaendigkeitArt;
            }
            if (!object.Equals(item.ZustaendigkeitUser, this.ZustaendigkeitUser)) {
                item.ZustaendigkeitUser = this.ZustaendigkeitUser;
            }
        }

		void UpdateDisplayText() {
			// Capacity 5 matches the most pieces that the five checks below can add.
			List<string> textStuecke = new List<string>(capacity: 5);
			// Whitespace-only text is skipped, and the rest is trimmed.
			if (!string.IsNullOrWhiteSpace(this.Bezeichnung)) {
				textStuecke.Add(this.Bezeichnung.Trim());
			}
			if (this.Datum != null) {
				// Day and month always have two digits, separated by dots.
				textStuecke.Add(this.Datum.Value.ToString("dd.MM.yyyy"));
			}
			if (this.Status != null) {
				// The enum prints its member name, or its number if the value has no named member.
				textStuecke.Add($"Status: {this.Status.Value}");
			}
			if (this.ZustaendigkeitArt != null) {
				textStuecke.Add($"Art: {this.ZustaendigkeitArt.Value}");
			}
			if (this.ZustaendigkeitUser != null) {
				textStuecke.Add($"User: {this.ZustaendigkeitUser.Value}");
			}
			// Example: Bezeichnung " Anruf " and ZustaendigkeitArt 3, with the rest null, give
			// "Anruf | Art: 3"; with nothing set the text is empty, not null.
			DisplayText = (textStuecke.Count > 0) ? string.Join(" | ", textStuecke) : string.Empty;
		}

		public override string ToString() {
			return DisplayText;
		}
	}
}
