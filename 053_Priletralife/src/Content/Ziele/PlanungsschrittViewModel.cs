/*
 * View model for one planning step stored as MassnahmeplanungTn, built on the shared entry base
 * class with its categories and its read-only and predecessor flags. ReadValues copies the
 * entity's own fields after the base fields, and WriteValues writes them back after the base, each
 * field only when it differs. It also serves as an assignable item for goal linking, exposing
 * display texts and parent links; the display-only members are excluded from change tracking.
 */
using Raldero.Components.UI;
using Raldero.Enums;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Content.Doku;
using Priletra.life.Content.Doku.Interfaces;
using Priletra.life.Content.Doku.Zielzuordnung.Models;
using Priletra.life.Content.Doku.Zielzuordnung.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using DokuModus = Raldero.Types.Enums.DokuModus;
using MassnahmePlanungStatus = Raldero.Types.Enums.MassnahmePlanungStatus;
using Sichtbarkeit = Raldero.Types.Enums.Sichtbarkeit;

namespace Priletra.life.Content.Ziele;

public class PlanungsschrittViewModel : Doku.EntryBaseDataItemViewModel<MassnahmeplanungTn>,
	IZuordnungableItem,
	ISupportsTeilnahmeverlaufId
{
	public override bool SupportsTechDaten { get; } = true;

	public PlanungsschrittViewModel(MassnahmeplanungTn dbItem, EntryCategories[] categories, bool isReadOnly = false, bool isVorgängerTn = false)
		: base(dbItem, categories, isReadOnly, isVorgängerTn) { }

	public override DokuDataType DataType => DokuDataType.PlanungsschrittTn;

	public int TeilnahmeverlaufId { get => GetValue<int>(); set => SetValue(value); }

	public int? KompetenzId { get => GetValue<int?>(); set => SetValue(value); }

	public ZeitraumType Zeitraum { get => GetValue<ZeitraumType>(); set => SetValue(value); }

	public MassnahmePlanungStatus Status { get => GetValue<MassnahmePlanungStatus>(); set => SetValue(value); }

	public string? Thema { get => GetValue<string?>(); set => SetValue(value); }

	public string? Inhalt { get => GetValue<string?>(); set => SetValue(value); }
	
	public string? Methoden { get => GetValue<string?>(); set => SetValue(value); }
	
	public bool LuvSichtbar { get => GetValue<bool>(); set => SetValue(value); }

	public string? Bemerkungen { get => GetValue<string?>(); set => SetValue(value); }

	public bool IsTemplatedItem { get => GetValue<bool>(); set => SetValue(value); }

	public override void ReadValues(MassnahmeplanungTn item)
	{
		base.ReadValues(item);
		KompetenzId = item.KompetenzID;
		TeilnahmeverlaufId = item.TeilnahmeverlaufID;
		// Zeitraum is rebuilt from the stored value, and its change notification is raised
		// explicitly in addition to the setter.
		Zeitraum = new ZeitraumType(item.Zeitraum);
		RaisePropertyChanged("Zeitraum");
		// A missing stored status reads as MassnahmePlanungStatus.None.
		Status = item.Status.HasValue ? (MassnahmePlanungStatus)item.Status.Value : MassnahmePlanungStatus.None;
		Thema = item.Thema;
		Inhalt = item.Inhalt;
		Methoden = item.Methoden;
		LuvSichtbar = item.LuvSichtbar;
		Bemerkungen = item.Bemerkungen;
		// An item counts as template-based when its TechDaten carries a V5ID.
		IsTemplatedItem = item.TechDaten.V5ID != null;
	}

	public override void WriteValues(MassnahmeplanungTn item)
	{
		base.WriteValues(item);

		if (!Equals(TeilnahmeverlaufId, item.TeilnahmeverlaufID))
		{
			item.TeilnahmeverlaufID = TeilnahmeverlaufId;
		}

		if (!Equals(KompetenzId, item.KompetenzID))
		{
			item.KompetenzID = KompetenzId;
		}

		if (!Equals(Zeitraum, item.Zeitraum))
		{
			item.Zeitraum = new ZeitraumType(Zeitraum);
		}

		// Status is compared as an int against the nullable stored value, so a null in the entity
		// always differs and receives the current status, for example the int value of None.
		if (!Equals((int)Status, item.Status))
		{
			item.Status = (int)Status;
		}

		if (!Equals(Thema, item.Thema))
		{
			// Thema and Name both come from Thema, passed through TrimString with 100 and 500
			// respectively.
			item.Thema = Thema.TrimString(100);
			item.Name = Thema.TrimString(500);
		}

		if (!Equals(Inhalt, item.Inhalt))
		{
			item.Inhalt = Inhalt;
		}

		if (!Equals(Methoden, item.Methoden))
		{
			item.Methoden = Methoden;
		}

		if (!Equals(LuvSichtbar, item.LuvSichtbar))
		{
			item.LuvSichtbar = LuvSichtbar;
		}

		if (!Equals(Bemerkungen, item.Bemerkungen))
		{
			item.Bemerkungen = Bemerkungen;
		}
	}

	public EntryType ItemType { get; } = EntryType.Massnahmeplanung;

	public DokuModus DokuMode { get; } = DokuModus.Massnahmeplanung;

	/// <summary>
	/// Falls back to Thema when the base Name is null.
	/// </summary>
	public string? DisplayText => Name ?? Thema;

	public string? DetailsText => Inhalt;

	[ChangeTrackerExclude]
	public string? ParentItemsDisplayText { get => GetValue<string?>(); set => SetValue(value); }

	[ChangeTrackerExclude]
	public EntryLinkDataViewModel[]? DisplayItems { get => GetValue<EntryLinkDataViewModel[]?>(); set => SetValue(value); }
	/// <summary>
	/// Unlike the members around it, EditedParents has no ChangeTrackerExclude, so changing it
	/// counts as an edit.
	/// </summary>
	public (long, EntryType)[]? EditedParents { get => GetValue<(long, EntryType)[]?>(); set => SetValue(value); }

	[ChangeTrackerExclude]
	public (long, EntryType)[]? PreselectedParents { get => GetValue<(long, EntryType)[]?>(); set => SetValue(value); }
}
