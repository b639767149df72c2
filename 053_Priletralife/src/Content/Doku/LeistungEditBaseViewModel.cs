/*
 * Abstract base view model for editing one Leistung: it wraps a LeistungBaseViewModel and derives
 * date, read-only, source and panel-visibility properties from it for binding. ShowTimeSpan
 * chooses whether FixedDateOrStartDate reads and writes Zeitraum.Von or FixedDate, and turning it
 * off resets LbrAnzahlAbs to 1. ActionCommand routes by its parameter: a
 * LeistungserbringerViewModel is deleted after confirmation, and an "ADD..." string opens a
 * selection dialog. Each id returned from that dialog becomes a new LeistungserbringerViewModel in
 * Leistung.AdditionalLeistungserbringer.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.Selection;
using Raldero.Components.Types;
using Raldero.Components.UI;
using Priletra.life.Content.Einsaetze.LeistungsartAssistent;
using Priletra.life.Content.EmployeesPage;
using Priletra.life.Content.Kalender;
using Priletra.life.Content.Klientenpflege;
using Priletra.life.Enumerations;
using Priletra.life.Utilities;
using Priletra.life.Types;
using Raldero.Types.Enums;
using Raldero.Infrastructure.Extensions;


namespace Priletra.life.Content.Doku
{
	public abstract class LeistungEditBaseViewModel : ViewModelBase, ISupportsProductSelection
	{
		protected LeistungEditBaseViewModel(LeistungBaseViewModel Item)
		{
			Leistung = Item;
		}

		public LeistungBaseViewModel Leistung
		{
			get => GetValue<LeistungBaseViewModel>(nameof(Leistung));
			set => SetValue(value, nameof(Leistung));
		}

		#region Date

		/// <summary>
		/// An Id of 0 marks an item that has not been stored yet.
		/// </summary>
		public bool IsEdit => Leistung.Id != 0;
		public Visibility IsEditVisibility => IsEdit.ToVisibility();

		public bool ShowTimeSpan
		{
			get => GetValue<bool>(nameof(ShowTimeSpan));
			set => SetValue(value, OnShowTimeSpanChanged, nameof(ShowTimeSpan));
		}

		/// <summary>
		/// Example: with ShowTimeSpan true, setting this writes Leistung.Zeitraum.Von and leaves
		/// FixedDate untouched; with it false, the same value goes to FixedDate.
		/// </summary>
		public DateTime? FixedDateOrStartDate
		{
			get => ShowTimeSpan ? Leistung.Zeitraum.Von : Leistung.FixedDate;
			set
			{
				if (ShowTimeSpan)
				{
					Leistung.Zeitraum.Von = value;
				}
				else
				{
					Leistung.FixedDate = value;
				}
			}
		}

		public bool CanEditDate
		{
			get => GetValue<bool>(nameof(CanEditDate));
			set => SetValue(value, nameof(CanEditDate));
		}

		/// <summary>
		/// Both dependent properties are derived from ShowTimeSpan, so they must be raised here or
		/// the label and bound date would show the old mode.
		/// </summary>
		private void OnShowTimeSpanChanged()
		{
			if (!ShowTimeSpan)
			{
				Leistung.LbrAnzahlAbs = 1;
			}
			RaisePropertyChanged(nameof(TimeSpanDisplayName));
			RaisePropertyChanged(nameof(FixedDateOrStartDate));
		}

		public string TimeSpanDisplayName => ShowTimeSpan ? "Zeitraum" : "Datum";

		#endregion Date

		#region LeistungsempfaengerPanel

		public Visibility ShowLeistungsempfängerVisibilty => ShowLeistungsempfänger.ToVisibility();
		public bool ShowLeistungsempfänger
		{
			get => GetValue<bool>(nameof(ShowLeistungsempfänger));
			set => SetValue(value, OnShowLeistungsempfängerChanged, nameof(ShowLeistungsempfänger));
		}

		private void OnShowLeistungsempfängerChanged()
		{
			RaisePropertyChanged(nameof(ShowLeistungsempfängerVisibilty));
		}

		#endregion LeistungsempfaengerPanel

		/// <summary>
		/// Enabled items always yield an empty string, even if the item carries a reason; only
		/// disabled items forward Leistung.ReadOnlyReason.
		/// </summary>
		public string ReadOnlyReason => Leistung.IsEnabled ? string.Empty : Leistung.ReadOnlyReason;
		public Visibility ReadOnlyReasonVisibility => string.IsNullOrEmpty(ReadOnlyReason).ToVisibilityReverse();

		/// <summary>
		/// A null Quelle gives an empty string, so GetEnumDescription is only called with an actual
		/// value.
		/// </summary>
		public string QuelleDisplayName => Leistung.Quelle ==null ? string.Empty : EnumFunctions.GetEnumDescription(Leistung.Quelle.Value,true);
	

		//A list with "Leistungserbringer"-Roles that can be assigned to Leistungserbringers
		public IEnumerable<string> LeistungserbringerRoles { get; private set; } =
			EnumFunctions.GetEnumDescription<LeistungserbringerRole>();

		#region ActionCommand

		public RelayCommand ActionCommand { get; }

		/// <summary>
		/// Any string beginning with "ADD" enables the control, but only the three "ADD..." values
		/// matched in ActionCommandExecuted trigger an action.
		/// </summary>
		internal virtual bool ActionCommandCanExecute(object Parameter)
		{
			//Return true to enable Control/MenuItem:
			return Parameter switch
			{
				LeistungserbringerViewModel _ => true,
				"AutocorrectValueWarning" => Leistung.HasValueWarning,
				string p when p.StartsWith("ADD") => true,
				_ => false
			};
		}

		/// <summary>
		/// Parameters matching no case fall through without effect.
		/// </summary>
		internal virtual void ActionCommandExecuted(object Parameter)
		{
			switch (Parameter)
			{
				case LeistungserbringerViewModel LEVM:
					DeleteLeistungserbringer(LEVM);
					break;

				case "ADDMITARBEITER":
					StartAddLeistungserbringer(EintragGespächspartnerArt.Mitarbeiter);
					break;

				case "ADDKONTAKT":
					StartAddLeistungserbringer(EintragGespächspartnerArt.Kontakt);
					break;

				case "ADDKONTAKTAP":
					StartAddLeistungserbringer(EintragGespächspartnerArt.ApKontakt);
					break;

				case "AutocorrectValueWarning":
					Leistung.AutocorrectValueWarning();
					break;
			}
		}

		#endregion ActionCommand

		#region Leistungserbringer

		/// <summary>
		/// A cancelled dialog yields null and an empty selection yields no ids; in both cases
		/// nothing is added.
		/// </summary>
		private void StartAddLeistungserbringer(EintragGespächspartnerArt Type)
		{
			//Dialog aufrufen und Dialog-spzifische Werte ermitteln:
			var Ids =
				Type switch
				{
					EintragGespächspartnerArt.Mitarbeiter => SelectEmployeeByDialog(),
					EintragGespächspartnerArt.Kontakt => SelectContactByDialog(),
					EintragGespächspartnerArt.ApKontakt => SelectContactPersonByDialog(),
					_ => throw new ArgumentException($"{nameof(LeistungEditBaseViewModel)}::{nameof(StartAddLeistungserbringer)} - Parameter {Type} is unknown")
				};
			if (Ids!=null && Ids.Any())
			{
				AddLeistungserbringer(Ids, Type);
			}
		}

		/// <summary>
		/// The dialog result has three shapes: null when cancelled, a single SimpleMitarbeiter for
		/// a row click or OK, or a sequence of them for multiselect.
		/// </summary>
		private IEnumerable<int>? SelectEmployeeByDialog()
		{
			//Dialog aufrufen. Falls abgebrochen: Nix tun.
			var returnValue = Dialog.ShowSelectDialog<object>(typeof(MitarbeiterPage), "Mitarbeiter auswählen");
			if (returnValue == null)
			{
				return null;
			}

			//Click on row in data grid or OK Button: SimpleMitarbeiter as result
			if (returnValue is MitarbeiterPage.SimpleMitarbeiter SimpleMitarbeiter)
			{
				return [SimpleMitarbeiter.ID];
			}

			//click on multiselect button: an array of SimpleMitarbeiter is returned
			if (returnValue is IEnumerable<MitarbeiterPage.SimpleMitarbeiter> Mitarbeiter)
			{
				return Mitarbeiter.Select(x => x.ID);
			}

			// Any other result type is treated as an error rather than ignored.
			throw new ArgumentException(
				$"{nameof(LeistungViewModel)}::{nameof(SelectEmployeeByDialog)} - ReturnValue {returnValue} is unknown");
		}
		private IEnumerable<int>? SelectContactByDialog()
		{
            //Dialog aufrufen. Falls abgebrochen: Nix tun.
            var returnValue = Dialog.ShowSelectDialog<IEnumerable<KontaktDataModel>>(typeof(KontaktePage), "Kontakte auswählen", KontaktePage.ModalModus.Kontakt, true);
			// The null-conditional passes a cancelled dialog on as null; otherwise only the IDs of
			// the selected contacts are kept.
			return returnValue?.Select(x=>x.ID);
		}

		private IEnumerable<int>? SelectContactPersonByDialog()
		{
			//Dialog aufrufen. Falls abgebrochen: Nix tun.
			var returnValue = Dialog.ShowSelectDialog<IEnumerable<AnsprechpartnerDataModel>>(typeof(KontaktePage), "Ansprechpartner auswählen", KontaktePage.ModalModus.Ansprechpartner, true);
			return returnValue?.Select(x => x.ID);
		}

		//Add a Leistungserbringer from the Dialogs-Data-Structure
		private void AddLeistungserbringer(IEnumerable<int> SourceIds, EintragGespächspartnerArt Type)
		{
			foreach (var sourceId in SourceIds)
			{
				//Daten in Rolle kopieren
				var NewEntry = new LeistungserbringerModel(sourceId, Type);

				//Create a new Leistungerbringer based on this sources Data and using the Default-Role
				Leistung.AdditionalLeistungserbringer.Add(new LeistungserbringerViewModel(NewEntry, Leistung.EvaluateDefaultLeistungserbringerVisibility));
			}
		}

		private void DeleteLeistungserbringer(LeistungserbringerViewModel Entry)
		{
			// The entry is removed only when the user answers Yes; any other answer leaves the
			// list unchanged.
			if (Msg.Show("Leistungen", "Vorgehensweise bestätigen",
				"Wollen Sie den Leistungserbringer wirklich löschen?", MsgButtons.YesNo, MsgIcons.Question) == MsgResult.Yes)
			{
				Leistung.AdditionalLeistungserbringer.Remove(Entry);
			}
		}

		#endregion Leistungserbringer

        protected override bool ChangeTrackingEnabled => false;
    }
}
