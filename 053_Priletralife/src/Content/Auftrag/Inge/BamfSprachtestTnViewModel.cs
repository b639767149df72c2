/*
 * View model for one participant's row in a BAMF language test list. ReadValues copies data from a
 * Teilnahmeverlauf, its Teilnehmer, Referenznummern and Maßnahmedaten into bindable properties,
 * and WriteValues copies the editable ones back. Selection changes made through IsSelected are
 * reported to the parent TestTnViewModel. SaveData opens a new data context, reloads the
 * Teilnahmeverlauf by id, loads the related rows into that context, applies WriteValues, saves,
 * and keeps the reloaded entity as OriginalItem.
 */
using DevExpress.Mvvm.POCO;

using Microsoft.EntityFrameworkCore;

using Priletra.life.Content.Auftrag.InGe.Managers;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Extensions.ValueTypes;

using Raldero.Components.BaseClasses;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Auftrag.InGe;

internal class BamfSprachtestTnViewModel : SingleDbDataItemViewModel<Teilnahmeverlauf>
{
    /// <summary>
    /// ArtID of the Referenznummern rows that hold the participant's Aktenzeichen; reading, writing
    /// and the save query all filter on it.
    /// </summary>
    private const int ReferenznummerArtAktenzeichen = 3;

    #region Constructor

    /// <summary>
    /// Receives SelectionChanged when IsSelected is set through its setter.
    /// </summary>
    private readonly TestTnViewModel Parent;
    public BamfSprachtestTnViewModel(Teilnahmeverlauf dbItem, TestTnViewModel parent) : base(dbItem)
    {
        Parent = parent;
    }
    #endregion

    public bool IsSelected {
        get { return GetValue<bool>(); }
        // The callback form makes every setter assignment call IsSelectedChanged, and so
        // Parent.SelectionChanged.
        set { SetValue(value, IsSelectedChanged); }
    }
    public DateTime? DtzTestdatum {
        get { return GetValue<DateTime?>(); }
        set { SetValue(value); }
    }
    public DateTime? DtzAnmeldedatum {
        get { return GetValue<DateTime?>(); }
        set { SetValue(value); }
    }
    public string? DtzBogennummer {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }
    public BamfDtzAnmeldungStatus? DtzStatus {
        get { return GetValue<BamfDtzAnmeldungStatus?>(); }
        set { SetValue(value); }
    }
    #region Infos TN

    public int TeilnehmerId {
        get { return GetValue<int>(); }
        set { SetValue(value); }
    }
    public string Teilnehmername {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }
    public DateTime? Geburtsdatum {
        get { return GetValue<DateTime?>(); }
        set { SetValue(value); }
    }

    public string? Ausweisnummer {
        get { return GetValue<string?>(); }
        set { SetValue(value); }
    }
    public BamfZulassungsstatus? Zulassungsstatus {
        get { return GetValue<BamfZulassungsstatus?>(); }
        set { SetValue(value); }
    }
    public string? Aktenzeichen {
        get { return GetValue<string?>(); }
        set { SetValue(value); }
    }
    public string? AktenzeichenHerkunft {
        get { return GetValue<string?>(); }
        set { SetValue(value); }
    }
    #endregion Infos TN

    #region Info Auftrag
    public int TeilnahmeverlaufId {
        get { return GetValue<int>(); }
        set { SetValue(value); }
    }
    public int AuftragId {
        get { return GetValue<int>(); }
        set { SetValue(value); }
    }
    #endregion Info Auftrag

    #region Biz Functions

    private void IsSelectedChanged()
    {
        Parent.SelectionChanged();
    }
    public void ChangeSelection(bool newValue)
    {
        // Sets the value by property name without the callback, so Parent.SelectionChanged is not
        // called; RaisePropertyChanged then makes sure bindings refresh.
        SetValue(newValue, nameof(IsSelected));
        RaisePropertyChanged(nameof(IsSelected));
    }

    /// <summary>
    /// The caller cannot await this method; it returns at the first await inside SaveDataAsync.
    /// </summary>
    public async void SaveData() => await SaveDataAsync();
    private async Task SaveDataAsync()
    {
        await using QlDataContext db = ConnectionManager.NewDataContext();
        var dbItem = await db.Teilnahmeverlauf.Include(tnv => tnv.Teilnehmer).SingleAsync(tnv => tnv.ID == TeilnahmeverlaufId);
        // The result is discarded: the query only loads the Auftrag's and the participant's
        // undeleted Aktenzeichen rows into the change tracker, so Teilnehmer.Referenznummern is
        // filled when WriteAktenzeichen searches it.
        await db.Referenznummern.Where(x => (x.AuftragID.HasValue && x.AuftragID == AuftragId) ||
                                            (x.PersonID.HasValue && TeilnehmerId == x.PersonID.Value && x.ArtID == ReferenznummerArtAktenzeichen && !x.TechDaten.Geloescht)).ToArrayAsync();
        // Likewise loads this participation's TeilnehmerMaßnahmedaten rows into the context before
        // WriteValues runs.
        await db.TeilnehmerMaßnahmedaten.Where(x => TeilnahmeverlaufId == x.TeilnahmeverlaufID).ToArrayAsync();
        WriteValues(dbItem);
        await db.SaveChangesAsync();
        // The freshly saved entity becomes the new baseline.
        OriginalItem = dbItem;
    }

    public bool ValidateBogennummer()
    {
        return BamfSprachtestManager.ValidateBogennummer(DtzBogennummer);
    }

    #endregion


    #region Abstract Functions

    public override void ReadValues(Teilnahmeverlauf Item)
    {
        // Like WriteAktenzeichen, this skips deleted rows; it takes the first undeleted row of that
        // type, and it shows "" when none exists.
        Aktenzeichen = Item.Teilnehmer.Referenznummern.Any(x => x.ArtID == ReferenznummerArtAktenzeichen && !x.TechDaten.Geloescht) ? Item.Teilnehmer.Referenznummern.First(x => x.ArtID == ReferenznummerArtAktenzeichen && !x.TechDaten.Geloescht).Wert : "";
        // Fixed text, independent of the loaded data.
        AktenzeichenHerkunft = "BAMF";
        // A participant without Schuldaten gets a null status.
        Zulassungsstatus = (BamfZulassungsstatus?)Item.Teilnehmer.Schuldaten?.BamfZulassungsstatus;

        Geburtsdatum = Item.Teilnehmer.Geburtsdatum;
        Ausweisnummer = Item.Teilnehmer.Ausweisnummer;
        DtzAnmeldedatum = Item.Maßnahmedaten.DtzAnmeldedatum;
        DtzBogennummer = Item.Maßnahmedaten.DtzBogennummer;
        DtzStatus = (BamfDtzAnmeldungStatus?)Item.Maßnahmedaten.DtzStatus;
        DtzTestdatum = Item.Maßnahmedaten.DtzTestdatum;
        TeilnehmerId = Item.Teilnehmer.ID;
        Teilnehmername = Item.Teilnehmer.Name.ToString(NameType.NameFormat.VornameNachname);

        TeilnahmeverlaufId = Item.ID;
        // A Teilnahmeverlauf without AuftragID throws InvalidOperationException here.
        AuftragId = Item.AuftragID!.Value;
    }

    /// <summary>
    /// Only editable fields are written; Zulassungsstatus, Aktenzeichen origin and DtzAnmeldedatum
    /// are not.
    /// </summary>
    public override void WriteValues(Teilnahmeverlauf Item)
    {
        Item.Maßnahmedaten.DtzBogennummer = DtzBogennummer;
        Item.Maßnahmedaten.DtzTestdatum = DtzTestdatum;
        WriteAktenzeichen(Item);
        Item.Teilnehmer.Ausweisnummer = Ausweisnummer;
        Item.Teilnehmer.Geburtsdatum = Geburtsdatum;
        Item.Maßnahmedaten.DtzStatus = (int?)DtzStatus;
    }
    private void WriteAktenzeichen(Teilnahmeverlauf Item)
    {
        // SingleOrDefault throws if the participant has more than one undeleted Aktenzeichen row.
        var AktenzeichenEntity = Item.Teilnehmer.Referenznummern.SingleOrDefault(x => x.ArtID == ReferenznummerArtAktenzeichen && !x.TechDaten.Geloescht);
        // Emptied value with an existing row: the row is soft-deleted rather than removed, e.g.
        // row "A1" and Aktenzeichen "" ends with "A1" marked deleted.
        if (AktenzeichenEntity != null && string.IsNullOrEmpty(Aktenzeichen))
        {
            AktenzeichenEntity.TechDaten.DeletedNow();
        }
        else if (AktenzeichenEntity != null && !AktenzeichenEntity.Wert.Equals(Aktenzeichen))
        {
            AktenzeichenEntity.Wert = Aktenzeichen;
        }
        else if (AktenzeichenEntity == null && !string.IsNullOrEmpty(Aktenzeichen))
        {
            Item.Teilnehmer.Referenznummern.Add(new Referenznummern { ArtID = ReferenznummerArtAktenzeichen, Wert = Aktenzeichen });
        }
    }
    /// <summary>
    /// Separate overload that writes only status and registration date to a TeilnehmerMaßnahmedaten
    /// row.
    /// </summary>
    public void WriteValues(TeilnehmerMaßnahmedaten dbItem)
    {
        dbItem.DtzStatus = (int?)DtzStatus;
        dbItem.DtzAnmeldedatum = DtzAnmeldedatum;
    }
    public override bool SupportsTechDaten => true;
    #endregion
}
