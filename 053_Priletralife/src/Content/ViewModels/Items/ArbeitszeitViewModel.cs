/*
 * Edits one work-time arrangement entity for the user interface. ReadValues copies the entity's
 * fields into observable properties and builds one view model per weekday, holding its time slots,
 * plus a list of exception days. WriteValues copies back only the values that differ and sends
 * new, changed and removed slots and exception days into the entity's Tage collection. Removed
 * exception days go into their own list so that WriteValues can still write their deletion state.
 * The parent edit view model supplies the owner mode, IsAGH and the currently valid arrangement,
 * and IsReadOnly gates both commands.
 */
using System.Collections.ObjectModel;
using System.Windows;
using Raldero.Components.Commands;
using Raldero.Components.Extensions;
using Raldero.Enums;
using Raldero.Types.Enums;
using Priletra.life.Content.ViewModels.Components;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Extensions.ValueTypes;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.ViewModels.Items;

public class ArbeitszeitViewModel : SingleDbDataItemViewModel<Arbeitszeiten> {
	public ObservableCollection<AzWochenTagViewModel> Tage { get; set; } = [];
	public ObservableCollection<AzAusnahmeTagViewModel> Ausnahmetage { get; set; } = [];
	public List<AzAusnahmeTagViewModel> DeletedAusnahmetage { get; set; } = [];

	/// <summary>
	/// Optional hint from the constructor that controls the info text in UpdateInfo. ReadValues
	/// resets it to null, so it only affects the first read.
	/// </summary>
	bool? InitIsGültig;
	public ArbeitszeitViewModel (
			ArbeitszeitenEditViewModel parent,
			Arbeitszeiten entry,
			bool? isGültig = null) {

		// Both dates start out as valid.
		IsBisValid = true;
		IsVonValid = true;

		Parent = parent;
		InitIsGültig = isGültig;
		InitializeOriginalItem(entry);

		AddAusnahmeCommand = new RelayCommand<string>(AddAusnahmeCommandExecuted, AddAusnahmeCanExecute);
		// Deleting needs a real item and an editable arrangement.
		DelAusnahmeCommand = new RelayCommand<AzAusnahmeTagViewModel>(DelAusnahmeExecuted
            , (item) => item != null && !IsReadOnly);
	}

	public override bool SupportsTechDaten => true;

	ArbeitszeitenEditViewModel Parent { get; }

	#region Commands

	#region AddAusnahmeCommand

	public RelayCommand<string> AddAusnahmeCommand { get; set; }

	bool AddAusnahmeCanExecute (string parameter) => !IsReadOnly;

	void AddAusnahmeCommandExecuted (string param) {
		// A new exception day defaults to today's date. The true flag marks it as new, so
		// WriteValues adds its entity to Tage.
		ArbeitszeitenTage newTag = new ()
		{
			IstAusnahme = true,
			Ausnahmedatum = DateTime.Now.Date
		};

		Ausnahmetage.Add(new AzAusnahmeTagViewModel(this, newTag, true));
		// The hyperlink visibility is computed from Ausnahmetage, so it must be refreshed by hand
		// after every add or remove.
		Changed(nameof(AddAusnahmeHyperlinkVisibility));
	}

	#endregion

	#region DelAusnahmeCommand

	public RelayCommand<AzAusnahmeTagViewModel> DelAusnahmeCommand { get; set; }

	/// <summary>
	/// The day is marked as deleted and moved to DeletedAusnahmetage instead of being dropped, so
	/// WriteValues can write the deletion to the stored entity. WriteValues skips entries that were
	/// never saved.
	/// </summary>
	void DelAusnahmeExecuted (AzAusnahmeTagViewModel item) {
		item.Techdaten.DeletedNow();
		DeletedAusnahmetage.Add(item);
		Ausnahmetage.Remove(item);
		Changed(nameof(AddAusnahmeHyperlinkVisibility));
	}

	#endregion

	#endregion

	#region ReadOnly-Meldung

	public Visibility ReadOnlyHintVisibility => IsReadOnly ? Visibility.Visible : Visibility.Collapsed;
	#endregion

	public bool IsReadOnly {
		get => GetValue<bool>();
		set => SetValue<bool>(value, () => {
			RaisePropertyChanged(nameof(ReadOnlyHintVisibility));
		});
	}

	public bool IsBisValid {
		get => GetValue<bool>();
		set => SetValue(value);
	}
	public bool IsVonValid {
		get => GetValue<bool>();
		set => SetValue(value);
	}

	public bool HatRegelarbeitszeit { get => GetValue<bool>(); set => SetValue<bool>(value,OnHatRegelarbeitszeitChanged); }
	public bool IstRegelmäßigeArbeitszeit { get => GetValue<bool>(); set => SetValue<bool>(value, OnIstRegelmäßigeArbeitszeitChanged); }
	public string AzÜbernahmeCmdLabel { get => GetValue<string>(); set => SetValue(value); }
	public object AzÜbernahmeCmdGlyph { get => GetValue<object>(); set => SetValue(value); }

	public ZeitraumTypeViewModel RegelmäßigeArbeitszeit { get => GetValue<ZeitraumTypeViewModel>(); set => SetValue(value); }

	public bool IsAGH => Parent.IsAGH;
	public bool IsNotAGH => !Parent.IsAGH;

	public string Bemerkungen { get => GetValue<string>(); set => SetValue(value); }
	public ZeitraumTypeViewModel Gültigkeitszeitraum { get => GetValue<ZeitraumTypeViewModel>(); set => SetValue(value); }
	public ArbeitszeitForm? ArbeitszeitForm { get => GetValue<ArbeitszeitForm?>(); set => SetValue(value); }
	public double? Wochenstunden { get => GetValue<double?>(); set => SetValue(value); }
	public ArbeitszeitVerteilung? Zeitverteilung { get => GetValue<ArbeitszeitVerteilung?>(); set => SetValue(value); }

	public TechDatenType TechDaten { get => GetValue<TechDatenType>(); set => SetValue(value); }

	public int Id { get => GetValue<int>(); set => SetValue(value); }
	public int? FirmaID { get => GetValue<int?>(); set => SetValue(value); }
	public int? AuftragId { get => GetValue<int?>(); set => SetValue(value); }
	public int? TeilnahmeverlaufId { get => GetValue<int?>(); set => SetValue(value); }
	/// <summary>
	/// Visible only while there are no exception days.
	/// </summary>
	public Visibility AddAusnahmeHyperlinkVisibility => (!Ausnahmetage.Any()).ToVisibility();


	public string Caption => $"Arbeitszeitregelung ({Gültigkeitszeitraum?.DisplayText})";

	public string? Info { get => GetValue<string?>(); set => SetValue(value); }


	/// <summary>
	/// True when the parent's currently valid arrangement is a different instance from this one.
	/// </summary>
	bool IsGültigeRegelung () =>
		Parent.GetGültigeRegelung() != this;

	void UpdateInfo () {
		// If InitIsGültig is false, no info is shown. If it is true, info is shown. If it is null,
		// info is shown only when the parent's valid arrangement is this instance, because then
		// IsGültigeRegelung() returns false and the negation makes the condition true.
		bool zeigeInfo = (InitIsGültig.HasValue || !IsGültigeRegelung()) && InitIsGültig != false;
		if (!zeigeInfo) {
			Info = null;
			return;
		}

		if (!HatRegelarbeitszeit) {
			Info = "Derzeit aktuelle Arbeitszeitregelung.";
			return;
		}

		// Only the Auftrag owner mode mentions the order. Every other mode names only the client.
		Info = Parent.ContentMode switch {
			ArbeitszeitenOwnerType.Auftrag => "Derzeit wird die Arbeitszeitregelung vom Auftrag bzw. vom Mandanten verwendet.",
			_ => "Derzeit wird die Arbeitszeitregelung vom Mandanten verwendet."
		};

	}



	internal void RaiseCaptionChanged () { RaisePropertyChanged(nameof(Caption)); }



	void OnHatRegelarbeitszeitChanged () {
		UpdateAzÜbernahmeCmdLabel();
		UpdateInfo();
	}

	void UpdateAzÜbernahmeCmdLabel() {
		AzÜbernahmeCmdLabel = HatRegelarbeitszeit ? "Übergeordnetes Arbeitszeitmodell nicht mehr übernehmen" : "Übergeordnetes Arbeitszeitmodell übernehmen";
		// FindResource throws if neither resource key is found in the application resources.
		AzÜbernahmeCmdGlyph = Application.Current.FindResource(HatRegelarbeitszeit ? "time-late-task-cancel" : "time-late-task");
	}

	/// <summary>
	/// Switching to irregular hours first copies the regular range into non-exception slots that
	/// are completely empty. This must happen before the range is cleared further down. Slots are
	/// read-only while regular hours are on.
	/// </summary>
	void OnIstRegelmäßigeArbeitszeitChanged () {
		foreach (AzWochenTagViewModel tag in Tage) {
			foreach (AzTagViewModel slot in tag.Zeiten.Where(z => !z.OriginalItem.IstAusnahme)) {

				if (!IstRegelmäßigeArbeitszeit) {
					if (!slot.Zeitraum.Von.HasValue && !slot.Zeitraum.Bis.HasValue) {
						slot.Zeitraum.Von = RegelmäßigeArbeitszeit.Von;
						slot.Zeitraum.Bis = RegelmäßigeArbeitszeit.Bis;
					}
				}
				slot.IsReadOnly = IstRegelmäßigeArbeitszeit;
				slot.Changed(nameof(slot.Zeitraum));
			}
		}
		if (IstRegelmäßigeArbeitszeit) {
			if (RegelmäßigeArbeitszeit != null) {
				// Regular hours take their range from the first slot of the first weekday that has
				// any slots.
				RegelmäßigeArbeitszeit.Von = Tage.FirstOrDefault(t => t.Zeiten.Any())?.Zeiten.FirstOrDefault()?.Zeit.Von;
			}

			if (RegelmäßigeArbeitszeit != null) {
				RegelmäßigeArbeitszeit.Bis = Tage.FirstOrDefault(t => t.Zeiten.Any())?.Zeiten.FirstOrDefault()?.Zeit.Bis;
			}
		}

		if (!IstRegelmäßigeArbeitszeit) {
			if (RegelmäßigeArbeitszeit != null) {
				RegelmäßigeArbeitszeit.Von = null;
			}

			if (RegelmäßigeArbeitszeit != null) {
				RegelmäßigeArbeitszeit.Bis = null;
			}
		}

		AzWochenTagViewModel? Tag = Tage.FirstOrDefault(t => t.Zeiten.Any());
		if (Tag == null) {
			return;
		}

		AzTagViewModel? Zeit = Tag.Zeiten.FirstOrDefault();
		if (Zeit == null) {
			return;
		}

		// That first slot stays editable, because it is the slot the regular range is read from.
		Zeit.IsReadOnly = false;
	}

	public override void ReadValues (Arbeitszeiten item) {
		AuftragId = item.AuftragID;
		FirmaID = item.FirmaID;
		TeilnahmeverlaufId = item.TeilnahmeverlaufID;

		Id = item.ID;
		HatRegelarbeitszeit = item.HatRegelarbeitszeit;
		Bemerkungen = item.Bemerkungen;
		// This is set before Tage is rebuilt, so its change handler only sees the day view models
		// that exist at this point.
		IstRegelmäßigeArbeitszeit = item.IstRegelmäßigeArbeitszeit;
		RegelmäßigeArbeitszeit = new ZeitraumTypeViewModel(item.RegelmäßigeArbeitszeit);
		// The existing period view model is reused when it wraps the same entity value. Otherwise
		// a new one is created and wired to RaiseCaptionChanged, so the caption follows period
		// edits.
		if (Gültigkeitszeitraum != null && Equals(Gültigkeitszeitraum.OriginalItem, item.Gültigkeitszeitraum)) {
			Gültigkeitszeitraum.RestoreOriginalValues();
		} else {
			Gültigkeitszeitraum = new (item.Gültigkeitszeitraum, RaiseCaptionChanged);
		}
		ArbeitszeitForm = (ArbeitszeitForm?)item.ArbeitszeitForm;
		Wochenstunden = item.Wochenstunden;
		Zeitverteilung = (ArbeitszeitVerteilung?)item.Zeitverteilung;
		TechDaten = new TechDatenType();
		WriteTechDaten(TechDaten, item.TechDaten);


		// Called explicitly so the label, glyph and info are computed during every read, while
		// InitIsGültig still holds the constructor hint.
		OnHatRegelarbeitszeitChanged();

		// Every WochentagEnum value gets a day view model, even when it has no slots. Exception
		// rows and rows flagged as deleted are left out, and the rest are sorted by start time.
		foreach (WochentagEnum tag in Enum.GetValues(typeof(WochentagEnum))) {

			AzWochenTagViewModel twvm = new (this, tag);
			foreach (ArbeitszeitenTage x in item.Tage.Where(x => x.Wochentag == (int)tag && !x.IstAusnahme && !x.TechDaten.Geloescht)
							 .OrderBy(x => x.Zeit.Von)
							 .ToArray()
							 .ToList()) {

				AzTagViewModel tvm = new (twvm, x)
				{
					IsReadOnly = IstRegelmäßigeArbeitszeit
				};

				twvm.Zeiten.Add(tvm);
			}

			// A freshly loaded day has no pending deletions.
			twvm.DeletedZeiten.Clear();

			Tage.Add(twvm);

		}

		// The first slot is editable even under regular hours, which matches
		// OnIstRegelmäßigeArbeitszeitChanged.
		AzWochenTagViewModel? Tag = Tage.FirstOrDefault(t => t.Zeiten.Any());
		if (Tag != null) {
			AzTagViewModel? Zeit = Tag.Zeiten.FirstOrDefault();
			if (Zeit != null) {
				Zeit.IsReadOnly = false;
			}
		}

		foreach (ArbeitszeitenTage x in item.Tage.Where(x => x.IstAusnahme && !x.TechDaten.Geloescht)
			
			.OrderBy(x=>x.AusnahmeZeit.Von)
		.ToArray().ToList()) {

			Ausnahmetage.Add(new AzAusnahmeTagViewModel(this, x, false));
		}

		DeletedAusnahmetage.Clear();

		InitIsGültig = null;

		// Marks the loaded values as the baseline, so they do not count as edits.
		ResetChangeTracker();
	}
	public override void WriteValues (Arbeitszeiten item) {

		// Each field is assigned only when it differs, so unchanged entity properties are left
		// untouched.
		if (!Equals(item.HatRegelarbeitszeit, HatRegelarbeitszeit)) item.HatRegelarbeitszeit = HatRegelarbeitszeit;
		if (!Equals(item.Bemerkungen, Bemerkungen)) item.Bemerkungen = Bemerkungen;
		if (!Equals(item.IstRegelmäßigeArbeitszeit, IstRegelmäßigeArbeitszeit)) item.IstRegelmäßigeArbeitszeit = IstRegelmäßigeArbeitszeit;
		if (RegelmäßigeArbeitszeit.HasChanges) RegelmäßigeArbeitszeit.WriteValues(item.RegelmäßigeArbeitszeit);
		if (Gültigkeitszeitraum.HasChanges) Gültigkeitszeitraum.WriteValues(item.Gültigkeitszeitraum);

		if (!Equals(item.ArbeitszeitForm, (int?)ArbeitszeitForm)) item.ArbeitszeitForm = (int?)ArbeitszeitForm;
		if (!Equals(item.Wochenstunden, Wochenstunden)) item.Wochenstunden = Wochenstunden;
		if (!Equals(item.Zeitverteilung, (int?)Zeitverteilung)) item.Zeitverteilung = (int?)Zeitverteilung;
		if (!Equals(item.TechDaten, TechDaten)) WriteTechDaten(item.TechDaten, TechDaten);

		// The IDs are copied only when set, so a null here never clears an ID on the entity.
		if (FirmaID.HasValue && !FirmaID.Equals(item.FirmaID)) item.FirmaID = FirmaID;
		if (AuftragId.HasValue && !AuftragId.Equals(item.AuftragID)) item.AuftragID = AuftragId;
		if (TeilnahmeverlaufId.HasValue && !TeilnahmeverlaufId.Equals(item.TeilnahmeverlaufID)) item.TeilnahmeverlaufID = TeilnahmeverlaufId;

		// This snapshot is taken before new rows are added, so the lookups by ID only see rows
		// that already existed.
		ArbeitszeitenTage[] tage = item.Tage.Where(t => !t.IstAusnahme).ToArray();

		foreach (AzWochenTagViewModel wochentag in Tage) {
			foreach (AzTagViewModel eintrag in wochentag.Zeiten) {
				// An ID of 0 marks an unsaved slot. Its own entity, or a fresh one, is added to
				// Tage. Single throws unless exactly one existing row has the slot's ID.
				bool isNewEntry = eintrag.ID == 0;

				if (isNewEntry || eintrag.HasChanges) {
					ArbeitszeitenTage tag = isNewEntry
						? (eintrag.OriginalItem ?? new())
						: tage.Single(t => t.ID == eintrag.ID);
					if (isNewEntry) item.Tage.Add(tag);
					eintrag.WriteValues(tag);
				}
			}
			foreach (AzTagViewModel eintrag in wochentag.DeletedZeiten) {
				// Removed slots are written only if their row exists on the entity.
				ArbeitszeitenTage? tag = tage.FirstOrDefault(t => t.ID == eintrag.ID);
				if (tag != null) eintrag.WriteValues(tag);
			}
		}

		// Exception rows are snapshotted separately from the regular weekday rows.
		ArbeitszeitenTage[] ausnahmetage = item.Tage.Where(t => t.IstAusnahme).ToArray();

		foreach (AzAusnahmeTagViewModel tag in Ausnahmetage) {
			ArbeitszeitenTage tag2;
			if (tag.IsNewEntry) {
				tag2 = tag.OriginalItem;
				item.Tage.Add(tag2);
			} else {
				tag2 = ausnahmetage.FirstOrDefault(i => i.ID == tag.ID);
			}

			tag.WriteValues(tag2);
		}

		// Removed exception days that were never saved were never added to Tage, so they are
		// skipped.
		foreach (AzAusnahmeTagViewModel tag in DeletedAusnahmetage) {
			if (!tag.IsNewEntry) {
				ArbeitszeitenTage? tag2 = item.Tage.FirstOrDefault(t => t.ID == tag.ID);
				tag.WriteValues(tag2!);
			}
		}

		// After writing, the view model's state becomes the new baseline.
		ResetChangeTracker();

	}

	public override void RestoreOriginalValues () {

		// The child collections are emptied before the base restore, because ReadValues only
		// appends to them and would otherwise duplicate entries.
		Tage.Clear();
		Ausnahmetage.Clear();
		DeletedAusnahmetage.Clear();

		base.RestoreOriginalValues();
	}



}
