/*
 * View-model wrapper for one weekly teaching-time row, generic over the enum used for the course
 * form. ReadValues copies the entity into observable properties and WriteValues copies them back,
 * converting the weekday and form between the entity's integers and enums. Changes to the hour
 * count are passed to the owning parent through WochenStundenChanged.
 */
using DevExpress.Mvvm.POCO;
using Raldero.bamf.inge;
using Raldero.Components.Miscellaneous;
using Raldero.Components.UI;
using Raldero.Infrastructure;
using Raldero.Types.Enums;
using Priletra.life.Content.Auftrag;
using Priletra.life.data.EntityClasses;


namespace Priletra.life;

/// <summary>
/// Non-generic base over the row entity, letting other code hold rows without naming the
/// course-form enum.
/// </summary>
public abstract class AuftragUnterrichtszeitViewModel : SingleDbDataItemViewModel<AuftraegeInGeDatenUnterrichtszeiten>
{
    protected AuftragUnterrichtszeitViewModel() { }
}

public class AuftragUnterrichtszeitViewModel<TKursform> : AuftragUnterrichtszeitViewModel where TKursform : struct, Enum
{
    /// <summary>
    /// Set only by the two-argument constructor.
    /// </summary>
    private IStundenzahlChanged Parent;

    public AuftragUnterrichtszeitViewModel()
    {
    }

	public AuftragUnterrichtszeitViewModel(AuftraegeInGeDatenUnterrichtszeiten DbEntry, IStundenzahlChanged Parent)
        : this()
	{
        this.Parent = Parent;
        OriginalItem = DbEntry;
        ReadValues(OriginalItem);
    }

	public override bool SupportsTechDaten => false;
	public int ID
	{
		get
		{
			return GetValue<int>();
		}
		set
		{
			SetValue(value);
		}
	}
    public DateTime? UnterrichtszeitVon
	{
		get
		{
			return GetValue<DateTime?>();
		}
		set
		{
			SetValue(value);
		}
	}
    public DateTime? UnterrichtszeitBis
	{
		get
		{
			return GetValue<DateTime?>();
		}
		set
		{
			SetValue(value);
		}
	}
    public DateTime? PausenzeitVon
	{
		get
		{
			return GetValue<DateTime?>();
		}
		set
		{
			SetValue(value);
		}
	}
    public DateTime? PausenzeitBis
	{
		get
		{
			return GetValue<DateTime?>();
		}
		set
		{
			SetValue(value);
		}
	}

	public int? Stundenzahl
    {
		get
		{
			return GetValue<int?>();
		}
		set
		{
            // Passes OnStundenzahlChanged to SetValue, so hour edits reach the parent, including
            // the value assigned during ReadValues.
            SetValue(value, OnStundenzahlChanged);
		}
	}

    private void OnStundenzahlChanged()
    {
        Parent.WochenStundenChanged();
    }

    public WochentagEnum Wochentag {
		get => GetValue<WochentagEnum>();
		set => SetValue(value);
	}

    /// <summary>
    /// A new source is built on each access; for InGeKursform the Deaktiviert value is left out of
    /// the choices, and any other enum offers all its members under short names.
    /// </summary>
    public IEnumerable<EnumMemberInfo> KursformItems => (IEnumerable<EnumMemberInfo>)new EnumItemsSource
    {
        EnumType = typeof(TKursform),
        UseShortName = true,
        ExcludedValues = typeof(TKursform) == typeof(InGeKursform) ? [InGeKursform.Deaktiviert] : [],
    }.ProvideValue(null);

    public TKursform? Kursform
    {
        get => GetValue<TKursform?>();
        set => SetValue(value);
    }

    public override void ReadValues(AuftraegeInGeDatenUnterrichtszeiten Item)
	{
		// A null item leaves every property unchanged.
		if (Item == null) return;
        ID = Item.ID;
        UnterrichtszeitVon = Item.Unterrichtszeit.Von;
        UnterrichtszeitBis = Item.Unterrichtszeit.Bis;
        PausenzeitVon = Item.Pausenzeit.Von;
        PausenzeitBis = Item.Pausenzeit.Bis;
        Stundenzahl = Item.Stundenzahl;
        Wochentag = (WochentagEnum)Item.Wochentag;
        Kursform = EnumHelper<TKursform>.GetValue(Item.Form);
    }

    public override void WriteValues(AuftraegeInGeDatenUnterrichtszeiten Item)
	{
        WriteValue(UnterrichtszeitVon, Item.Unterrichtszeit.Von, v => Item.Unterrichtszeit.Von = v);
        WriteValue(UnterrichtszeitBis, Item.Unterrichtszeit.Bis, v => Item.Unterrichtszeit.Bis = v);
        WriteValue(PausenzeitVon, Item.Pausenzeit.Von, v => Item.Pausenzeit.Von = v);
        WriteValue(PausenzeitBis, Item.Pausenzeit.Bis, v => Item.Pausenzeit.Bis = v);
        WriteValue(Stundenzahl, Item.Stundenzahl, v => Item.Stundenzahl = v);
        WriteValue((int)Wochentag, Item.Wochentag, v => Item.Wochentag = v);
        // Form is written only for these two enum types; any other TKursform leaves Item.Form as
        // it is. A null Kursform is stored as Deaktiviert for InGeKursform and as 0 for
        // DeuFövKursformen.
        if (typeof(TKursform) == typeof(InGeKursform))
        {
            WriteValue(EnumHelper<TKursform>.GetIntValue(Kursform) ?? (int)InGeKursform.Deaktiviert, Item.Form, v => Item.Form = v);
        }
        else if (typeof(TKursform) == typeof(Raldero.bamf.inge.DeuFövKursformen))
        {
            WriteValue(EnumHelper<TKursform>.GetIntValue(Kursform) ?? 0, Item.Form, v => Item.Form = v);
        }
    }
}
