/*
 * Item view model for EintraegeBase entities. It adds date, topic, text, effort, effort unit,
 * linked service and participation id properties. Its ReadValues loads only the id, tags and
 * technical data from the entity. WriteValues writes back visibility, tags, action-needed data and
 * technical data.
 */
using Priletra.life.Content.Doku.Interfaces;
using Priletra.life.data.EntityClasses;
using Raldero.Components.UI;
using Raldero.Types.Enums;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Doku;

public abstract class EintraegeBaseDataItemViewModel<TEntity> : DokuDataItemViewModelBase<TEntity>, IDokuEintraegeBaseDataItem, ISupportsTeilnahmeverlaufId
		where TEntity : EintraegeBase {

	public override bool SupportsTechDaten { get; } = true;

	protected EintraegeBaseDataItemViewModel(TEntity dbItem, EntryCategories[]? categories, bool isReadOnly = false, bool isVorgängerTn = false) 
			: base(dbItem, categories, isReadOnly, isVorgängerTn) {
	}

	public int TeilnahmeverlaufId {
		get => GetValue<int>();
		set => SetValue(value);
	}
		
	public DateTime Datum {
		get => GetValue<DateTime>();
		set => SetValue(value);
	}

	public string? Thema {
		get => GetValue<string>();
		set => SetValue(value);
	}

	public string? Eintrag {
		get => GetValue<string>();
		set => SetValue(value);
	}

	public int Aufwand {
		get => GetValue<int>();
		set => SetValue(value);
	}
		
	public AufwandEinheiten AufwandEinheit {
		get => GetValue<AufwandEinheiten>();
		set => SetValue(value);
	}

	public int? LeistungId {
		get => GetValue<int?>();
		set => SetValue(value);
	}

	/// <summary>
	/// Replaces the base ReadValues without calling it, so the technical-data copy is repeated
	/// here.
	/// </summary>
	public override void ReadValues(TEntity item) {
		Id = item.ID;
		if (UseTags) {
			ReadCategories(item.Categories);
		}
		TechDaten = new TechDatenType();
		WriteTechDaten(TechDaten, item.TechDaten);
	}

	public override void WriteValues(TEntity item) {
		// The Sichtbarkeit enum is compared with the entity's int value, and the entity is
		// assigned only when they differ.
		if (!Equals((int)Sichtbarkeit, item.Sichtbarkeit)) {
			item.Sichtbarkeit = (int)Sichtbarkeit;
		}
		// Tags are written only when categories were given at construction. Otherwise TagLinks is
		// null.
		if (UseTags) {
			WriteCategories(item.Categories);
		}
		WriteHandlungsbedarf(item.Handlungsbedarf, Handlungsbedarf);
		WriteTechDaten(item.TechDaten, TechDaten);
	}
}
