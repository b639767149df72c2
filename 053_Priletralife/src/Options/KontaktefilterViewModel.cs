/*
 * Edits a Kontaktefilter entity through the shared filter base class and adds two values: the
 * category Kind, which the entity stores as an int, and an optional MandantId, whose absence makes
 * the filter global.
 */
using Raldero.Components.Extensions;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Options;

public class KontaktefilterViewModel : FilterCategoriesViewModelBase<Kontaktefilter>
{
	public KontaktefilterViewModel(Kontaktefilter dbItem) : base(dbItem)
	{
	}

	public int? MandantId
	{
		get => GetValue<int?>();
		// IsGlobal is derived from MandantId, so a MandantId change also raises a change
		// notification for IsGlobal.
		set => SetValue(value, () => { RaisePropertyChanged(nameof(IsGlobal)); });
	}

	public FilterKategorieArten Kind
	{
		get => GetValue<FilterKategorieArten>();
		set => SetValue(value);
	}

	public bool IsGlobal => !MandantId.HasValue;

	public override void ReadValues(Kontaktefilter Item)
	{
		base.ReadValues(Item);
		Kind = (FilterKategorieArten)Item.KategorieArt;
		// The change tracker is reset after loading, so values just read from the entity do not
		// count as user edits.
		ResetChangeTracker();
	}

	public override void WriteValues(Kontaktefilter Item)
	{
		base.WriteValues(Item);
		if (!Equals(Item.KategorieArt, (int)Kind)) Item.KategorieArt = (int)Kind;
	}
}
