/*
 * Holds an editable postal address for one AdressenType record and keeps a multi-line DisplayText
 * in step with it. Each address field passes UpdateDisplayText to SetValue so the text can be
 * rebuilt on edits. ReadValues loads all six fields, WriteValues copies back only those that
 * differ, and both end by resetting the change tracker. ToString returns DisplayText.
 */
using System;
using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers.Cases;
using Raldero.Types.Enums;
using Raldero.Components.BaseClasses;

namespace Priletra.life.Content.ViewModels
{
	public class AdressenTypeViewModel : SingleDataItemViewModel<AdressenType> {
		internal readonly IAdressenBaseViewModel BaseAddress;
		public AdressenTypeViewModel(IAdressenBaseViewModel baseItem, AdressenType item) : base(item) {
			BaseAddress = baseItem;
		}

		/// <summary>
		/// Computes DisplayText right away so it is set even when no record is given.
		/// </summary>
		public AdressenTypeViewModel(IAdressenBaseViewModel baseItem) : this(baseItem, null) {
			UpdateDisplayText();
		}

		public string Postfach {
			get => GetValue<string>();
			set => SetValue(value, UpdateDisplayText);
		}

		public string HausNr {
			get => GetValue<string>();
			set => SetValue(value, UpdateDisplayText);
		}

		public string Straße {
			get => GetValue<string>();
			set => SetValue(value, UpdateDisplayText);
		}

		public string Plz {
			get => GetValue<string>();
			set => SetValue(value, UpdateDisplayText);
		}

		public string Ort {
			get => GetValue<string>();
			set => SetValue(value, UpdateDisplayText);
		}

		public string Zustellzusatz {
			get => GetValue<string>();
			set => SetValue(value, UpdateDisplayText);
		}

		public string DisplayText {
			get => GetValue<string>();
			set => SetValue(value);
		}

		public override void ReadValues(Priletra.life.data.ValueTypeClasses.AdressenType item) {
			// A null record leaves the fields and the change tracker untouched.
			if (item == null) {
				return;
			}
			HausNr = item.HausNr;
			Ort = item.Ort;
			Straße = item.Straße;
			Plz = item.Plz;
			Postfach = item.Postfach;
			Zustellzusatz = item.Zustellzusatz;
			// Rebuilds the text once more with all six fields in place, then resets the tracker so
			// the loaded values don't count as edits.
			UpdateDisplayText();
			ResetChangeTracker();
		}

		public override void WriteValues(Priletra.life.data.ValueTypeClasses.AdressenType item) {
			// object.Equals handles nulls, and only fields that differ are assigned; item itself
			// must not be null.
			if (!object.Equals(item.HausNr, this.HausNr)) {
				item.HausNr = HausNr;
			}
			if (!object.Equals(item.Ort, this.Ort)) {
				item.Ort = Ort;
			}
			if (!object.Equals(item.Straße, this.Straße)) {
				item.Straße = Straße;
			}
			if (!object.Equals(item.Plz, this.Plz)) {
				item.Plz = Plz;
			}
			if (!object.Equals(item.Postfach, this.Postfach)) {
				item.Postfach = Postfach;
			}
			if (!object.Equals(item.Zustellzusatz, this.Zustellzusatz)) {
				item.Zustellzusatz = Zustellzusatz;
			}
			ResetChangeTracker();
		}

		void UpdateDisplayText() {
			string adressenText = string.Empty;
			// A throwaway AdressenType joins HausNr and Straße through its Strasse property, so
			// the street line uses the record's own formatting.
			AdressenType adresse = new AdressenType() { HausNr = this.HausNr, Straße = this.Straße };
			string straße = adresse.Strasse;
			if (!string.IsNullOrEmpty(straße)) {
				adressenText += straße + Environment.NewLine;
			}
			if (!string.IsNullOrEmpty(Zustellzusatz)) {
				adressenText += Zustellzusatz + Environment.NewLine;
			}
			if (!string.IsNullOrEmpty(Postfach)) {
				adressenText += Postfach + Environment.NewLine;
			}
			// Example: Plz "12345" with no Ort gives "12345 ", trimmed to "12345"; Ort "Nord"
			// alone loses its leading space the same way.
			if (!string.IsNullOrEmpty(Plz) || !string.IsNullOrEmpty(Ort)) {
				adressenText += (Plz + " " + Ort).Trim() + Environment.NewLine;
			}

			// Trimming newline characters at both ends drops the last line break; an address with
			// no parts gives an empty string.
			DisplayText = adressenText.Trim(Environment.NewLine.ToCharArray());
		}

		public override string ToString() {
			return DisplayText;
		}
	}
}
