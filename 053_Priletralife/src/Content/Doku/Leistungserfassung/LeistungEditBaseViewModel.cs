/*
 * Holds the shared state of the service-entry edit dialog: the current Leistung, display toggles,
 * and an ActionCommand. The command passes string parameters to clipboard or add-provider actions
 * and LeistungserbringerViewModel parameters to deletion. The generic subclass types Leistung as a
 * concrete view model and forwards most state to it. It maps one date field to either the period
 * start or the fixed date, and copies a group's product when a group is chosen. Derived editors
 * extend the command set by overriding the CanExecute and Executed methods and falling back to the
 * base.
 */
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using System.Security;

using DevExpress.Mvvm;

using Priletra.life.Content.Auftrag.Stammdaten;
using Priletra.life.Enumerations;
using Priletra.life.Managers;

using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using Raldero.Types.Enums;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Doku.Leistungserfassung;

public abstract class LeistungEditBaseViewModel : ViewModelBase, ISupportsProductSelection
{
	/// <summary>
	/// These Leistung properties decide which view is shown. A change to any of them is raised
	/// again on this view model, so bindings to IsStandardLeistung, IsRehaLeistung and IsGruppe
	/// update.
	/// </summary>
	private readonly string[] SwitchViewProperties = ["IsStandardLeistung", "IsRehaLeistung", "IsGruppe"];

	protected LeistungEditBaseViewModel()
	{
		SelfReference = this;

		ActionCommand = new(ActionCommandExecuted, ActionCommandCanExecute);
		LeistungserbringerRoles = LeistungenManager.DefaultLeistungserbringerRoles;

		ShowLeistungsempfänger = true;
	}

	public virtual LeistungBaseViewModel Leistung
	{
		get { return GetValue<LeistungBaseViewModel>(); }
		set { SetValue(value, OnLeistungChanged); }
	}

	private void OnLeistungChanged()
	{
		// Attaches change forwarding to the entry that was just assigned.
		Leistung.PropertyChanged += LeistungPropertyChanged;
	}

	private void LeistungPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
	{
		// Property names not in the list are not forwarded.
		if (SwitchViewProperties.Contains(e.PropertyName))
		{
			Changed(e.PropertyName);
		}
	}

	protected sealed override bool ChangeTrackingEnabled
		=> false;

	// Kurze Umgehung des Designer-Fehler... 

	public LeistungEditBaseViewModel SelfReference
	{
		get { return GetValue<LeistungEditBaseViewModel>(); }
		set { SetValue(value); }
	}

	public Leistungsart Leistungsart
	{
		get => Leistung.Art;
		set
		{
			Leistung.Art = value;
			// Setting null and then this makes SelfReference change twice, so bindings that go
			// through it read again after the type changes.
			SelfReference = null;
			SelfReference = this;

			Changed();
		}
	}

	public abstract DateTime? PredefinedReferenceDate { get; }

	public abstract int Id { get; }
	public abstract bool IsEdit { get; }
	public abstract bool IsEnabled { get; }
	public abstract bool IsReadOnly { get; }

	public System.Windows.Visibility IsEditVisibility
		=> IsEdit.ToVisibility();

	public bool ShowTimeSpan
	{
		get { return GetValue<bool>(); }
		set { SetValue(value, OnShowTimeSpanChanged); }
	}

	protected virtual void OnShowTimeSpanChanged()
	{
		RaisePropertyChanged(nameof(TimeSpanDisplayName));
	}

	public bool CanEditDate
	{
		get { return GetValue<bool>(); }
		set { SetValue(value); }
	}

	public string TimeSpanDisplayName
		=> ShowTimeSpan ? "Zeitraum" : "Datum";

	public System.Windows.Visibility ShowLeistungsempfängerVisibilty
		=> ShowLeistungsempfänger.ToVisibility();

	public bool ShowLeistungsempfänger
	{
		get { return GetValue<bool>(); }
		set { SetValue(value, OnShowLeistungsempfängerChanged); }
	}

	private void OnShowLeistungsempfängerChanged()
	{
		RaisePropertyChanged(nameof(ShowLeistungsempfängerVisibilty));
	}

	public IEnumerable<string> LeistungserbringerRoles { get; private set; }

	public abstract bool IsStandardLeistung { get; }
	public abstract bool IsRehaLeistung { get; }
	public abstract bool IsGruppe { get; }

	public abstract System.Windows.Visibility HasQuelleVisibility { get; }

	public abstract string ReadOnlyReason { get; }
	public abstract System.Windows.Visibility ReadOnlyReasonVisibility { get; }
	public abstract string QuelleDisplayName { get; }
	public abstract IEnumerable<LeistungBaseViewModel> GroupObjects { get; }
	public abstract int? GruppeId { get; set; }

	public RelayCommand ActionCommand { get; }

	internal virtual bool ActionCommandCanExecute(object Parameter)
	{
		// A null parameter never runs, and any LeistungserbringerViewModel runs as a delete. Any
		// string starting with "ADD" is enabled, but ActionCommandExecuted handles only
		// ADDMITARBEITER, ADDKONTAKT and ADDKONTAKTAP.
		switch (Parameter)
		{
			case null:
				return false;

			case LeistungserbringerViewModel:
				return true;

			case string stringParameter:
				if (stringParameter.StartsWith("ADD"))
				{
					return true;
				}

				switch (Parameter as string)
				{
					case "CopyLbrCodeToClipboard":
						return true;
				}

				break;
		}

		return false;
	}

	internal virtual void ActionCommandExecuted(object Parameter)
	{
		if (Parameter is LeistungserbringerViewModel Val)
		{
			DeleteLeistungserbringer(Val);
			return;
		}
		else if (Parameter is string stringParameter)
		{
			switch (stringParameter)
			{
				case "CopyLbrCodeToClipboard":
					(this as LbrLeistungPersonEditViewModel)?.CopyLbrCodeToClipboard();
					break;

				case "ADDMITARBEITER":
					StartAddLeistungserbringer(EintragGespächspartnerArt.Mitarbeiter);
					break;

				case "ADDKONTAKT":
					StartAddLeistungserbringer(EintragGespächspartnerArt.Kontakt);
					break;

				case "ADDKONTAKTAP":
					StartAddLeistungserbringer(EintragGespächspartnerArt.Ansprechpartner);
					break;
			}
		}
	}

	/// <summary>
	/// The type picks the selection dialog. A null or empty selection, such as a cancelled dialog,
	/// adds nothing, and an unknown type throws ArgumentException.
	/// </summary>
	private void StartAddLeistungserbringer(EintragGespächspartnerArt Type)
	{
		IEnumerable<int> IDs;

		switch (Type)
		{
			case EintragGespächspartnerArt.Mitarbeiter:
				IDs = SelectEmployeeByDialog();
				break;

			case EintragGespächspartnerArt.Kontakt:
				IDs = SelectContactByDialog();
				break;

			case EintragGespächspartnerArt.Ansprechpartner:
				IDs = SelectContactPersonByDialog();
				break;

			default:
				throw new ArgumentException($"LeistungEditBaseViewModel::StartAddLeistungserbringer - Parameter {Type} is unknown");
		}

		if (IDs is not null && IDs.Any())
		{
			AddLeistungserbringer(IDs, Type);
		}
	}

	private IEnumerable<int> SelectEmployeeByDialog()
	{
		// The employee dialog may return one employee or a sequence of them; any other non-null
		// result throws.
		var Result = Dialog.ShowSelectDialog<object>(typeof(MitarbeiterPage), "Mitarbeiter auswählen");

		if (Result is not null)
		{
			if (Result is MitarbeiterPage.SimpleMitarbeiter Single)
			{
				return [Single.ID];
			}

			if (Result is IEnumerable<MitarbeiterPage.SimpleMitarbeiter> Enumerable)
			{
				return Enumerable.Select(x => x.ID);
			}

			throw new ArgumentException($"LeistungViewModel::SelectEmployeeByDialog - ReturnValue {Result} is unknown");
		}

		return null;
	}

	private IEnumerable<int> SelectContactByDialog()
	{
		var Result = Dialog.ShowSelectDialog<IEnumerable<KontaktDataModel>>(typeof(KontaktePage),
													"Kontakte auswählen",
													KontaktePage.ModalModus.Kontakt,
													true);

		// A cancelled dialog gives null, which StartAddLeistungserbringer treats as no selection.
		return Result?.Select(x => x.ID);
	}

	private IEnumerable<int> SelectContactPersonByDialog()
	{
		var Result = Dialog.ShowSelectDialog<IEnumerable<AnsprechpartnerDataModel>>(typeof(KontaktePage),
													"Ansprechpartner auswählen",
													KontaktePage.ModalModus.Ansprechpartner,
													true);

		return Result?.Select(x => x.ID);
	}

	internal abstract void AddLeistungserbringer(IEnumerable<int> SourceIds, EintragGespächspartnerArt Type);

	internal abstract void DeleteLeistungserbringer(LeistungserbringerViewModel Entry);
}

/// <summary>
/// TGroupViewModel must be both a TViewModel and an ILeistungsgruppe, so groups can also be
/// returned as plain entries through GroupObjects.
/// </summary>
public abstract class LeistungEditBaseViewModel<TViewModel, TGroupViewModel> : LeistungEditBaseViewModel
	where TViewModel : LeistungBaseViewModel
	where TGroupViewModel : TViewModel, ILeistungsgruppe
{
	protected LeistungEditBaseViewModel(TViewModel Item)
	{
		// Assigning through the base setter makes OnLeistungChanged attach the change forwarding.
		base.Leistung = Item;
	}

	public abstract System.Collections.ObjectModel.ObservableCollection<TGroupViewModel> Gruppen { get; set; }

	public new TViewModel Leistung
		=> GetValue<TViewModel>();

	public override int Id
		=> Leistung.Id;

	/// <summary>
	/// Id 0 marks a new entry: Id 0 gives false and Id 42 gives true.
	/// </summary>
	public override bool IsEdit
		=> Leistung.Id != 0;

	public override bool IsEnabled
		=> Leistung.IsEnabled;

	public override bool IsReadOnly
		=> Leistung.IsReadOnly;

	public override System.Windows.Visibility HasQuelleVisibility
		=> Leistung.HasQuelleVisibility;

	public DateTime? FixedDateOrStartDate
	{
		// With ShowTimeSpan on, the single date field edits Zeitraum.Von; otherwise it edits
		// FixedDate. The other value is left untouched.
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

	protected override void OnShowTimeSpanChanged()
	{
		if (!ShowTimeSpan)
		{
			// Switching to a single date resets LbrAnzahlAbs to 1. Raising FixedDateOrStartDate
			// makes the field read from its new source.
			Leistung.LbrAnzahlAbs = 1;
		}

		base.OnShowTimeSpanChanged();
		RaisePropertyChanged(nameof(FixedDateOrStartDate));
	}

	public override string ReadOnlyReason
		=> Leistung.IsEnabled ? string.Empty : Leistung.ReadOnlyReason;

	public override System.Windows.Visibility ReadOnlyReasonVisibility
		=> string.IsNullOrEmpty(ReadOnlyReason).ToVisibilityReverse();

	public override string QuelleDisplayName
		=> Leistung.Quelle.HasValue ? EnumFunctions.GetEnumDescription(Leistung.Quelle.Value, true) : string.Empty;

	public override IEnumerable<LeistungBaseViewModel> GroupObjects
		=> Gruppen?.ToArray();

	public override int? GruppeId
	{
		get => Leistung.GruppeId;

		set
		{
			// The value is written straight to the entry; the notifications come from
			// OnGruppeIdChanged.
			Leistung.GruppeId = value;
			OnGruppeIdChanged();
		}
	}

	private void OnGruppeIdChanged()
	{
		if (GruppeId.HasValue)
		{
			// Single throws if zero or several groups have that id. If the group has a product, it
			// overrides the entry's product: group product 7 sets ProduktId to 7. A group without
			// a product, or clearing GruppeId, keeps the current product.
			var Group = Gruppen.Single(x => x.Id == GruppeId.Value);
			if (Group.ProduktId.HasValue)
			{
				Leistung.ProduktId = Group.ProduktId.Value;
			}
		}

		RaisePropertyChanged(nameof(GruppeId));
		RaisePropertyChanged(nameof(IsRootLevel));
	}

	public bool IsRootLevel
		=> !GruppeId.HasValue;

	public override bool IsStandardLeistung
		=> Leistung.IsStandardLeistung;

	public override bool IsRehaLeistung
		=> Leistung.IsRehaLeistung;

	public override bool IsGruppe
		=> Leistung.IsGruppe;

	internal override bool ActionCommandCanExecute(object Parameter)
	{
		switch (Parameter as string)
		{
			case "AutocorrectValueWarning":
				// Autocorrection is offered only while the entry reports a value warning.
				return Leistung.HasValueWarning;
		}

		return base.ActionCommandCanExecute(Parameter);
	}

	internal override void ActionCommandExecuted(object Parameter)
	{
		switch (Parameter as string)
		{
			case "AutocorrectValueWarning":
				Leistung.AutocorrectValueWarning();
				break;
		}

		// After its own case, every parameter also reaches the base handler, which ignores strings
		// it doesn't know.
		base.ActionCommandExecuted(Parameter);
	}

	internal override void AddLeistungserbringer(IEnumerable<int> SourceIds, EintragGespächspartnerArt Type)
	{
		// Adds one provider per id without filtering duplicates. Each provider gets the entry's
		// default-visibility evaluator.
		foreach (var SourceId in SourceIds)
		{
			var SourceModel = new Priletra.life.data.EnhancedProperties.LeistungEnhancedProperties.LeistungserbringerModel(SourceId, Type);

			Leistung.AdditionalLeistungserbringer.Add(new(SourceModel, Leistung.EvaluateDefaultLeistungserbringerVisibility));
		}
	}

	internal override void DeleteLeistungserbringer(LeistungserbringerViewModel Entry)
	{
		// The provider is removed only after the user confirms with Yes.
		if (Msg.Show("Leistungen", "Vorgehensweise bestätigen", "Wollen Sie den Leistungserbringer wirklich löschen?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.None, null) == MsgResult.Yes)
		{
			Leistung.AdditionalLeistungserbringer.Remove(Entry);
		}
	}

	public override DateTime? PredefinedReferenceDate
	{
		get
		{
			// Prefers the period start and falls back to the period end; for example, an empty Von
			// with Bis set returns Bis. Returns null if neither is set or there is no Leistung.
			DateTime? RefDate = Leistung?.Zeitraum?.Von;

			if (!RefDate.HasValue)
			{
				RefDate = Leistung?.Zeitraum?.Bis;
			}

			return RefDate;
		}
	}
}
