/*
 * Edit model for one diagnosis record. On top of what the entry base class handles, it copies four
 * fields from a MedDatDiagnosen entity on read and back on write. The entity stores Erkrankungsart
 * as an int, which is cast to and from ErkrankungsartenEnum. A write assigns a field only when its
 * value differs, so unchanged fields on the entity are not assigned.
 */
using Priletra.life.Content.Doku;
using Priletra.life.Content.Doku.Interfaces;
using Priletra.life.data.EntityClasses;
using Raldero.Components.Dialogs;
using Raldero.Types.Enums;

namespace Priletra.life.Content.MedDat;

public class DiagnoseViewModel(MedDatDiagnosen Item, EntryCategories[] Categories, bool isReadOnly = false, bool isVorgängerTn = false)
    : Doku.EntryBaseDataItemViewModel<MedDatDiagnosen>(Item, Categories, isReadOnly, isVorgängerTn)
{
    public override DokuDataType DataType => DokuDataType.EntryBase;


    public string Bemerkungen
    {
        get => GetValue<string>();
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


    public ErkrankungsartenEnum Erkrankungsart
    {
        get => GetValue<ErkrankungsartenEnum>();
        set => SetValue(value);
    }


    public override void ReadValues(MedDatDiagnosen Item)
    {
        base.ReadValues(Item);
        this.Bemerkungen =  Item.Bemerkungen;
        this.Bezeichnung =  Item.Bezeichnung;
        this.Eigenschaften =  Item.Eigenschaften;
        // The cast does not check the range. An int with no matching enum member still converts
        // and keeps its number.
        this.Erkrankungsart = (ErkrankungsartenEnum)Item.Erkrankungsart;
    }

    public override void WriteValues(MedDatDiagnosen Item)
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
        // The comparison uses the int form, so the same number counts as unchanged.
        if (!object.Equals(Item.Erkrankungsart, (int)Erkrankungsart))
        {
            Item.Erkrankungsart = (int)Erkrankungsart;
        }
    }

    /// <summary>
    /// A diagnosis offers only these two dialog commands.
    /// </summary>
    public override IEnumerable<ContentUiCommand> GetDialogCommands()
    {
        return
        [
            this.HandlungsbedarfDialogCommand,
            this.MarkierungenDialogCommand,
        ];
    }
}
