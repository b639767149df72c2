/*
 * Edit model for one vaccination record. It copies six fields between a MedDatImpfungen entity and
 * bindable properties, on top of the entry base class. Two visibility flags follow Bemerkungen and
 * SchutzBis: setter callbacks recompute them on each change, and they are recomputed once more
 * after every read. A write assigns a field only when its value differs.
 */
using System.Windows;

using Priletra.life.Content.Doku;
using Priletra.life.Content.Doku.Interfaces;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;

using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.MedDat;

public class ImpfungViewModel (
    MedDatImpfungen Item, EntryCategories[] Categories, bool isReadOnly = false, bool isVorgängerTn = false)
    : Doku.EntryBaseDataItemViewModel<MedDatImpfungen>(Item, Categories, isReadOnly, isVorgängerTn)
{
    public override DokuDataType DataType => DokuDataType.EntryBase;

    public string Bemerkungen
    {
        get => GetValue<string>();
        // The change callback keeps BemerkungenDisplayTextVisibility in step with the text.
        set => SetValue(value, OnBemerkungenChanged);
    }

    public Visibility BemerkungenDisplayTextVisibility
    {
        get => GetValue<Visibility>();
        set => SetValue(value);
    }

    public string Bezeichnung
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public string Eigenschaften
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public int? MitarbeiterID
    {
        get => GetValue<int?>();
        set => SetValue(value);
    }

    public DateTime? SchutzBis
    {
        get => GetValue<DateTime?>();
        // The change callback keeps SchutzBisDisplayTextVisibility in step with whether a date is
        // set.
        set => SetValue(value, OnSchutzBisChanged);
    }

    public Visibility SchutzBisDisplayTextVisibility
    {
        get => GetValue<Visibility>();
        set => SetValue(value);
    }
    public DateTime VerabreichtAm
    {
        get => GetValue<DateTime>();
        set => SetValue(value);
    }

    private void SetDefaultVisibilities()
    {
        // Recomputes both flags from the values just read, so they match the record without
        // relying on the setter callbacks.
        OnSchutzBisChanged();
        OnBemerkungenChanged();
    }

    public override void ReadValues(MedDatImpfungen Item)
    {
        base.ReadValues(Item);

        this.Bemerkungen = Item.Bemerkungen;
        this.Bezeichnung = Item.Bezeichnung;
        this.Eigenschaften = Item.Eigenschaften;
        this.MitarbeiterID = Item.MitarbeiterID;
        this.SchutzBis = Item.SchutzBis;
        // GetValueOrDefault turns a null date into DateTime.MinValue, because this property is not
        // nullable.
        this.VerabreichtAm = Item.VerabreichtAm.GetValueOrDefault();

        SetDefaultVisibilities();
    }

    public override void WriteValues(MedDatImpfungen Item)
    {
        base.WriteValues(Item);

        if (!object.Equals(Item.Bemerkungen, Bemerkungen))
        {
            Item.Bemerkungen = Bemerkungen;
        }
        if (!object.Equals(Item.Bezeichnung, Bezeichnung))
        {
            Item.Bezeichnung = Bezeichnung;
        }
        if (!object.Equals(Item.Eigenschaften, Eigenschaften))
        {
            Item.Eigenschaften = Eigenschaften;
        }
        if (!object.Equals(Item.MitarbeiterID, MitarbeiterID))
        {
            Item.MitarbeiterID = MitarbeiterID;
        }
        if (!object.Equals(Item.SchutzBis, SchutzBis))
        {
            Item.SchutzBis = SchutzBis;
        }
        // A null date on the entity never equals the non-null value here. A record read with a
        // null date therefore gets DateTime.MinValue written back.
        if (!object.Equals(Item.VerabreichtAm, VerabreichtAm))
        {
            Item.VerabreichtAm = VerabreichtAm;
        }
    }

    private void OnBemerkungenChanged()
    {
        // The flag is derived from whether the text is blank, through the Raldero ToVisibility
        // extension.
        BemerkungenDisplayTextVisibility = string.IsNullOrWhiteSpace(Bemerkungen).ToVisibility();
    }

    private void OnSchutzBisChanged()
    {
        // This uses the reverse mapping on HasValue, so the flag is the opposite of what
        // ToVisibility would give for the same bool.
        SchutzBisDisplayTextVisibility = SchutzBis.HasValue.ToVisibilityReverse();
    }

    public override IEnumerable<ContentUiCommand> GetDialogCommands()
    {
        return
        [
            this.HandlungsbedarfDialogCommand,
            this.MarkierungenDialogCommand,
        ];
    }
}
