/*
 * Holds one medication entry of a person for editing. ReadValues copies the stored
 * MedDatMedikation columns into observable properties, which the UI then edits. WriteValues passes
 * each property, the entity's current value and a setter to WriteValue. The base calls in both
 * methods handle the fields shared with other documentation entries. The two doctor display names
 * are not read or written here; only the doctors' address ids map to entity columns.
 */
using Qlife.Infrastructure;
using Raldero.Components.Dialogs;
using Priletra.life.Content.Doku;
using Priletra.life.Content.Doku.Interfaces;
using Priletra.life.Content.Doku.ViewModels;
using Priletra.life.data.EntityClasses;
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.Content.Personen.Medikation.ViewModels;

public class MedikationViewModel : Doku.EntryBaseDataItemViewModel<MedDatMedikation>
{
    public override DokuDataType DataType => DokuDataType.EntryBase;

    public DateTime? VerordnetAm
    {
        get { return GetValue<DateTime?>(); }
        set { SetValue(value); }
    }

    public DateTime? AbsetzungAm
    {
        get { return GetValue<DateTime?>(); }
        // IstAbgesetzt has no storage of its own, so changing the withdrawal date must raise its
        // change notification here, or bound views keep showing the old state.
        set { SetValue(value, () => Changed(nameof(IstAbgesetzt))); }
    }
    /// <summary>
    /// Compares the full stored value with today's date at midnight. With today at 00:00 the result
    /// is true, and with tomorrow it is false. With today at 14:00 the result is also false,
    /// because 14:00 is later than midnight. A null date always gives false.
    /// </summary>
    public bool IstAbgesetzt => AbsetzungAm.HasValue ? AbsetzungAm.Value <= DateTime.Now.Date : false;

    public bool Bedarfsmedikation
    {
        get { return GetValue<bool>(); }
        set { SetValue(value); }
    }

    /// <summary>
    /// Validation limits the drug name to 255 characters.
    /// </summary>
    [MaxLength(255)]
    public string Medikament
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }

    /// <summary>
    /// Validation requires the PZN to be exactly eight characters long.
    /// </summary>
    [Length(8, 8)]
    public string PZN
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }

    public string Darreichungsform
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }

    public string DosisFrüh
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }

    public string DosisMittags
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }

    public string DosisAbends
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }

    public string DosisNachts
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }

    public bool Depotpräparat
    {
        get { return GetValue<bool>(); }
        set { SetValue(value); }
    }

    public int? AbsetzungArztAdressId
    {
        get { return GetValue<int?>(); }
        set { SetValue(value); }
    }

    /// <summary>
    /// Display text only; ReadValues and WriteValues never touch it, so it is not persisted through
    /// this class.
    /// </summary>
    public string AbsetzungArztAnzeigename
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }

    public int? VerordnungArztAdressId
    {
        get { return GetValue<int?>(); }
        set { SetValue(value); }
    }

    public string VerordnungArztAnzeigename
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }

    public string Bemerkungen
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }

    public int MedDatTeilnehmerId
    {
        get { return GetValue<int>(); }
        set { SetValue(value); }
    }


    public MedikationViewModel(MedDatMedikation dbItem, EntryCategories[]? categories, bool isReadOnly = false, bool isVorgängerTn = false) : base(dbItem, categories, isReadOnly, isVorgängerTn)
    {
    }

    /// <summary>
    /// Runs the base first, then copies the columns whose names differ from the properties (DosisF
    /// to DosisFrüh, Depotpraeparat to Depotpräparat). Assigning AbsetzungAm here also refreshes
    /// IstAbgesetzt.
    /// </summary>
    public override void ReadValues(MedDatMedikation item)
    {
        base.ReadValues(item);
        AbsetzungAm = item.AbsetzungAm;
        AbsetzungArztAdressId = item.AbsetzungArztAdressID;
        Bedarfsmedikation = item.Bedarfsmedikation;
        Darreichungsform = item.Darreichungsform;
        Depotpräparat = item.Depotpraeparat;
        DosisAbends = item.DosisA;
        DosisFrüh = item.DosisF;
        DosisMittags = item.DosisM;
        DosisNachts = item.DosisN;
        Medikament = item.Medikament;
        PZN = item.PZN;
        VerordnetAm = item.VerordnetAm;
        VerordnungArztAdressId = item.VerordnungArztAdressID;
        Bemerkungen = item.Bemerkungen;
        MedDatTeilnehmerId = item.MedDatTeilnehmerID;
    }

    /// <summary>
    /// Covers the same columns as ReadValues, in a different order. The two Anzeigename properties
    /// have no column, so edits to them are not written back.
    /// </summary>
    public override void WriteValues(MedDatMedikation item)
    {
        base.WriteValues(item);
        WriteValue(AbsetzungAm, item.AbsetzungAm, v => item.AbsetzungAm = v);
        WriteValue(AbsetzungArztAdressId, item.AbsetzungArztAdressID, v => item.AbsetzungArztAdressID = v);
        WriteValue(Bedarfsmedikation, item.Bedarfsmedikation, v => item.Bedarfsmedikation = v);
        WriteValue(Darreichungsform, item.Darreichungsform, v => item.Darreichungsform = v);
        WriteValue(Depotpräparat, item.Depotpraeparat, v => item.Depotpraeparat = v);
        WriteValue(DosisAbends, item.DosisA, v => item.DosisA = v);
        WriteValue(DosisFrüh, item.DosisF, v => item.DosisF = v);
        WriteValue(DosisMittags, item.DosisM, v => item.DosisM = v);
        WriteValue(DosisNachts, item.DosisN, v => item.DosisN = v);
        WriteValue(Medikament, item.Medikament, v => item.Medikament = v);
        WriteValue(VerordnetAm, item.VerordnetAm, v => item.VerordnetAm = v);
        WriteValue(VerordnungArztAdressId, item.VerordnungArztAdressID, v => item.VerordnungArztAdressID = v);
        WriteValue(Bemerkungen, item.Bemerkungen, v => item.Bemerkungen = v);
        WriteValue(MedDatTeilnehmerId, item.MedDatTeilnehmerID, v => item.MedDatTeilnehmerID = v);
        WriteValue(PZN, item.PZN, v => item.PZN = v);
    }

    /// <summary>
    /// Offers only the Handlungsbedarf and Markierungen dialogs for a medication entry.
    /// </summary>
    public override IEnumerable<ContentUiCommand> GetDialogCommands() => [HandlungsbedarfDialogCommand, MarkierungenDialogCommand];
}
