/*
 * Maps filter-field entries for addresses, contacts and persons to rows of three FILTER tables,
 * loading only rows whose object ID appears in the table parameter @IDList1. Each class reaches
 * its filter field and owning object through explicit interface properties and through public
 * properties that forward to them, so both column mappings share one stored value. Eintrag is the
 * only column marked CHANGEABLE. Save chooses insert, update or delete from the key, from
 * HasChanges and from whether Eintrag is blank. Refresh calls Reload and KeepChanges calls
 * SaveValues.
 */
using System.Collections.Generic;
using Priletra.life.data;
using Priletra.life.data;

namespace Priletra.life;


[FROM(FILTER.FilterfelderAdressen, AllowInsert = true)]
[WHERE(FILTER.FilterfelderAdressen, "AdresseID IN", " (SELECT ID FROM @IDList1) ")]
public class FilterFelderAdressenDataModel : LoadClassBase, IAdressbuchFilterFeldDataModel
{
    /// <summary>
    /// Surrogate key of the address entry; Save treats 0 as a row not yet in the table.
    /// </summary>
    [COLUMN(FILTER.FilterfelderAdressen, "ID", ID = true)]
    public int ID { get; set; }

    [COLUMN(FILTER.FilterfelderAdressen, "FilterfeldID")]
    int IAdressbuchFilterFeldDataModel.FilterFeldID { get; set; }

    /// <summary>
    /// Forwards to the explicit interface property, so FilterfeldID and the interface member always
    /// hold the same number.
    /// </summary>
    [COLUMN(FILTER.FilterfelderAdressen, "FilterfeldID")]
    public int FilterfeldID { get { return ((IAdressbuchFilterFeldDataModel)this).FilterFeldID; } set { ((IAdressbuchFilterFeldDataModel)this).FilterFeldID = value; } }


    [COLUMN(FILTER.FilterfelderAdressen, "AdresseID")]
    int IAdressbuchFilterFeldDataModel.ObjectID { get; set; }

    /// <summary>
    /// Forwards to the interface ObjectID, so AdresseID and ObjectID are one value.
    /// </summary>
    [COLUMN(FILTER.FilterfelderAdressen, "AdresseID")]
    public int AdresseID { get { return ((IAdressbuchFilterFeldDataModel)this).ObjectID; } set { ((IAdressbuchFilterFeldDataModel)this).ObjectID = value; } }


    [CHANGEABLE]
    [COLUMN(FILTER.FilterfelderAdressen, "Eintrag")]
    public string? Eintrag { get; set; }

    /// <summary>
    /// Not mapped to a column and set only through SetEintragDisplayText.
    /// </summary>
    public string? EintragDisplayText;

    public void SetEintragDisplayText(string? DisplayText) { EintragDisplayText = DisplayText; }


    public void Refresh(QlDataContext db) { this.Reload<FilterFelderAdressenDataModel>(db); }
    public void KeepChanges() { this.SaveValues<FilterFelderAdressenDataModel>(); }

    /// <summary>
    /// With ID 0, a blank Eintrag writes nothing and text inserts a row. With ID 5 and a changed
    /// Eintrag, text updates the row, while a blank or whitespace value deletes it and resets ID to
    /// 0, so a later Save with new text inserts again.
    /// </summary>
    public void Save(QlDataContext db)
    {
        if (ID == 0) { if (!string.IsNullOrWhiteSpace(Eintrag)) this.Insert<FilterFelderAdressenDataModel>(db); }
        else if (this.HasChanges<FilterFelderAdressenDataModel>())
        {
            if (!string.IsNullOrWhiteSpace(Eintrag)) this.Update<FilterFelderAdressenDataModel>(db);
            else
            {
                this.Delete<FilterFelderAdressenDataModel>(db);
                ID = 0;
            }
        }
    }
}

[FROM(FILTER.FilterfelderKontakte)]
[WHERE(FILTER.FilterfelderKontakte, "KontaktID IN", " (SELECT ID FROM @IDList1) ")]
public class FilterFelderKontakteDataModel : LoadClassBase, IAdressbuchFilterFeldDataModel
{
    /// <summary>
    /// No surrogate key: FilterfeldID and KontaktID are both flagged ID and together identify the
    /// row.
    /// </summary>
    [COLUMN(FILTER.FilterfelderKontakte, "FilterfeldID", ID = true)]
    int IAdressbuchFilterFeldDataModel.FilterFeldID { get; set; }

    [COLUMN(FILTER.FilterfelderKontakte, "FilterfeldID", ID = true)]
    public int FilterfeldID { get { return ((IAdressbuchFilterFeldDataModel)this).FilterFeldID; } set { ((IAdressbuchFilterFeldDataModel)this).FilterFeldID = value; } }


    [COLUMN(FILTER.FilterfelderKontakte, "KontaktID", ID = true)]
    int IAdressbuchFilterFeldDataModel.ObjectID { get; set; }

    /// <summary>
    /// Forwards to the interface ObjectID, so KontaktID and ObjectID are one value.
    /// </summary>
    [COLUMN(FILTER.FilterfelderKontakte, "KontaktID", ID = true)]
    public int KontaktID { get { return ((IAdressbuchFilterFeldDataModel)this).ObjectID; } set { ((IAdressbuchFilterFeldDataModel)this).ObjectID = value; } }


    [CHANGEABLE]
    [COLUMN(FILTER.FilterfelderKontakte, "Eintrag")]
    public string? Eintrag { get; set; }

    public string? EintragDisplayText;

    public void SetEintragDisplayText(string? DisplayText) { EintragDisplayText = DisplayText; }

    /// <summary>
    /// Registers both key parameters with the properties that bind them. It returns SQL that, in a
    /// serializable transaction, updates Eintrag for the key pair and inserts the row when no row
    /// was updated, so Update also creates entries that do not yet exist.
    /// </summary>
    protected override string GetUpdateQueryClient(ref CHANGEABLE.Change[] ChangedValues, Dictionary<string, System.Reflection.PropertyInfo?> UsedKeys)
    {
        UsedKeys.Add("@ID_FilterfelderKontakte_FilterfeldID", typeof(FilterFelderKontakteDataModel).GetProperty("FilterfeldID"));
        UsedKeys.Add("@ID_FilterfelderKontakte_KontaktID", typeof(FilterFelderKontakteDataModel).GetProperty("KontaktID"));
        return "SET TRANSACTION ISOLATION LEVEL SERIALIZABLE;\r\nBEGIN TRANSACTION;\r\nUPDATE FILTER.FilterfelderKontakte SET Eintrag = @Eintrag WHERE KontaktID = @ID_FilterfelderKontakte_KontaktID AND FilterfeldID = @ID_FilterfelderKontakte_FilterfeldID;\r\nIF @@ROWCOUNT = 0\r\nBEGIN\r\n  INSERT INTO FILTER.FilterfelderKontakte (FilterfeldID, KontaktID, Eintrag) VALUES (@ID_FilterfelderKontakte_FilterfeldID, @ID_FilterfelderKontakte_KontaktID, @Eintrag);\r\nEND\r\nCOMMIT TRANSACTION;";

    }

    public void Refresh(QlDataContext db) { this.Reload<FilterFelderKontakteDataModel>(db); }
    public void KeepChanges() { this.SaveValues<FilterFelderKontakteDataModel>(); }

    /// <summary>
    /// No insert branch: a changed, non-blank Eintrag goes through Update, whose query inserts when
    /// no row matches. A changed blank Eintrag deletes the row by its key pair.
    /// </summary>
    public void Save(QlDataContext db)
    {
        if (this.HasChanges<FilterFelderKontakteDataModel>())
        {
            if (!string.IsNullOrWhiteSpace(Eintrag)) this.Update<FilterFelderKontakteDataModel>(db);
            else this.Delete<FilterFelderKontakteDataModel>(db);
        }
    }
}

[FROM(FILTER.FilterfelderTn)]
[WHERE(FILTER.FilterfelderTn, "PersonID IN", " (SELECT ID FROM @IDList1) ")]
public class FilterFelderTnDataModel : LoadClassBase, IAdressbuchFilterFeldDataModel
{
    /// <summary>
    /// Surrogate key of the person entry; 0 marks a row not yet inserted.
    /// </summary>
    [COLUMN(FILTER.FilterfelderTn, "ID", ID = true)]
    public int ID { get; set; }

    [COLUMN(FILTER.FilterfelderTn, "FilterfeldID")]
    int IAdressbuchFilterFeldDataModel.FilterFeldID { get; set; }

    [COLUMN(FILTER.FilterfelderTn, "FilterfeldID")]
    public int FilterfeldID { get { return ((IAdressbuchFilterFeldDataModel)this).FilterFeldID; } set { ((IAdressbuchFilterFeldDataModel)this).FilterFeldID = value; } }


    [COLUMN(FILTER.FilterfelderTn, "PersonID")]
    int IAdressbuchFilterFeldDataModel.ObjectID { get; set; }

    /// <summary>
    /// Forwards to the interface ObjectID, so PersonID and ObjectID are one value.
    /// </summary>
    [COLUMN(FILTER.FilterfelderTn, "PersonID")]
    public int PersonID { get => ((IAdressbuchFilterFeldDataModel)this).ObjectID; set => ((IAdressbuchFilterFeldDataModel)this).ObjectID = value; }


    [CHANGEABLE]
    [COLUMN(FILTER.FilterfelderTn, "Eintrag")]
    public string? Eintrag { get; set; }

    public string? EintragDisplayText;

    public void SetEintragDisplayText(string? DisplayText) { EintragDisplayText = DisplayText; }

    public void Refresh(QlDataContext db) { this.Reload<FilterFelderTnDataModel>(db); }
    public void KeepChanges() { this.SaveValues<FilterFelderTnDataModel>(); }

    /// <summary>
    /// A zero ID with text inserts. An existing row with changes is updated when Eintrag has text
    /// and deleted when it is blank; ID keeps its value after the delete.
    /// </summary>
    public void Save(QlDataContext db)
    {
        if (ID == 0) { if (!string.IsNullOrWhiteSpace(Eintrag)) this.Insert<FilterFelderTnDataModel>(db); }
        else if (this.HasChanges<FilterFelderTnDataModel>())
        {
            if (!string.IsNullOrWhiteSpace(Eintrag)) this.Update<FilterFelderTnDataModel>(db);
            else this.Delete<FilterFelderTnDataModel>(db);
        }
    }
}
