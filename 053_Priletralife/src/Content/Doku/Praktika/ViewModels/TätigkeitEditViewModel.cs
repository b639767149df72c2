/*
 * Edits one practical activity entry held in Data. The two select commands open a contact picker,
 * store the picked ID on Data, then load that contact or contact-person record from a new data
 * context without tracking and hand it to Data. Switching Art to Arbeitsgelegenheit on an entry
 * that has not been saved yet prefills BetragMaE from the participant's measure data. The list of
 * predefined goals is built once and shared by every instance. For attendance sync, the override
 * resolves the order's single attendance key that is flagged for activities.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.Options;
using Raldero.Infrastructure.Security;
using Raldero.Types.Enums;
using Microsoft.EntityFrameworkCore;
using DevExpress.Mvvm;

namespace Priletra.life.Content.Doku.Praktika.ViewModels;

public class TätigkeitEditViewModel : EntryBaseAwSyncEditViewModel<TätigkeitViewModel, data.EntityClasses.Praktika>
{
    /// <summary>
    /// Static, so the array is shared by all instances; InitializePredefinedData fills it on the
    /// first construction and PredefinedZiele exposes it.
    /// </summary>
    private static string[] predefinedZiele;

    /// <summary>
    /// Acts as the can-execute condition of SelectBetriebCommand: while it is false, the company
    /// cannot be picked.
    /// </summary>
    public bool IsContactSelectionEnabled { get; set; } = true;  

    public TätigkeitEditViewModel(BerufsfeldViewModel[] berufsfelder, 
        Auftragstyp? auftragstyp,
        TätigkeitViewModel data)
    {
        Data = data;
        Berufsfelder = berufsfelder;
        // Only the company command has a can-execute condition; the contact-person command can
        // always run.
        SelectBetriebCommand = new DelegateCommand(SelectBetrieb, () => IsContactSelectionEnabled);
        SelectAnsprechpartnerCommand = new DelegateCommand(SelectAnsprechpartner);

        InitializePredefinedData();
    }

    /// <summary>
    /// Chooses the company in the address book's contact choice (not where the overview of one
    /// company fixes it) and shows it as the controller's load does.
    /// </summary>
    public DelegateCommand SelectBetriebCommand { get; }

    /// <summary>
    /// Chooses the company's contact person in the address book's contact person choice.
    /// </summary>
    public DelegateCommand SelectAnsprechpartnerCommand { get; }

    /// <summary>
    /// The dialog returns null when nothing is chosen, and the method then leaves Data untouched.
    /// Otherwise the ID is set first and then the full record is fetched by that ID and applied.
    /// </summary>
    private async void SelectBetrieb()
    {
        if (Dialog.ShowSelectDialog<KontaktDataModel>(typeof(KontaktePage), "Betrieb auswählen", KontaktePage.ModalModus.Kontakt, false) is not { } kontakt)
            return;
        Data.BetriebId = kontakt.ID;
        await using var db = ConnectionManager.NewDataContext();
        // SingleOrDefaultAsync yields null when no contact has that ID, and that null is passed on
        // to ApplyBetrieb.
        Data.ApplyBetrieb(await db.Kontakte.AsNoTracking().SingleOrDefaultAsync(x => x.ID == kontakt.ID));
    }

    /// <summary>
    /// Same steps as SelectBetrieb, but for a contact person: store the ID, then fetch and apply
    /// the record.
    /// </summary>
    private async void SelectAnsprechpartner()
    {
        if (Dialog.ShowSelectDialog<AnsprechpartnerDataModel>(typeof(KontaktePage), "Ansprechpartner auswählen", KontaktePage.ModalModus.Ansprechpartner, false) is not { } ansprechpartner)
            return;
        Data.BetriebAnsprechpartnerId = ansprechpartner.ID;
        await using var db = ConnectionManager.NewDataContext();
        Data.ApplyBetriebAnsprechpartner(await db.KontakteAnsprechpartner.AsNoTracking().SingleOrDefaultAsync(x => x.ID == ansprechpartner.ID));
    }

    private void InitializePredefinedData()
    {
        // The null check means later constructions reuse the array that already exists.
        if (predefinedZiele == null)
        {
            predefinedZiele = new[] { "Orientierung im Berufsfeld",
                            "Qualifizierung im Ausbildungsberuf", 
                            "Integration", 
                            "Kennenlernen des Berufsbildes", 
                            "Anwendung der erworbenen Kenntnisse in der Praxis", 
                            "Einblick in die Arbeitswelt, üben von Arbeitstugenden wie z.B. Pünktlichkeit und Mitarbeit", 
                            "Aktive Mitarbeit im Betrieb", 
                            "Entscheidungshilfe für die Berufswahl/Festigung der Berufswahl" };
        }
    }

    public bool IsTnvSelectionEnabled { get; set; }

    public bool ShowTnvSelection { get; set; }

    public PraktikaArtEnum Art
    {
        get => Data.Art;
        set
        {
            Data.Art = value;
            OnArtChanged();
        }
    }

    /// <summary>
    /// Runs only for a new entry (Id 0) whose Art is now Arbeitsgelegenheit. A stored entry keeps
    /// its amount.
    /// </summary>
    private async void OnArtChanged()
    {
        if (Art == PraktikaArtEnum.Arbeitsgelegenheit && Data.Id == 0)
        {
            try
            {
                await using var db = ConnectionManager.NewDataContext();
                // OfType restricts the query to the derived entity type. SingleOrDefaultAsync
                // throws if more than one row matches the participation, and the catch below
                // swallows that.
                Data.BetragMaE =
                    (double?)await (from tnv in db.TeilnehmerMaßnahmedaten.AsNoTracking().OfType<data.EntityClasses.TeilnehmerMaßnahmedaten>()
                                    where tnv.TeilnahmeverlaufID == Data.TeilnahmeverlaufId
                                    select tnv.AghBetragMAE).SingleOrDefaultAsync();
            }
            catch (Exception)
            {
                // An ambiguous or failed lookup leaves the amount unfilled for manual entry.
            }
        }
    }

    public BerufsfeldViewModel[] Berufsfelder { get; }

    public string[] PredefinedZiele => predefinedZiele;

    protected override bool ChangeTrackingEnabled { get; } = false;

    /// <summary>
    /// The value is read from and written to App.Settings, so the last sync choice becomes the
    /// default shown next time.
    /// </summary>
    public override bool DefaultAwSyncValue
    {
        get { return App.Settings.LastPraticalAwSyncSetting; }
        set { App.Settings.LastPraticalAwSyncSetting = value; }
    }

    /// <summary>
    /// Returns null when there is no order. Otherwise it loads every key of that order marked as an
    /// activity key.
    /// </summary>
    protected override async Task<Anwesenheitsschluessel> GetAnwesenheitsschlüsselAsync(int? auftragId)
    {
        await using var db = ConnectionManager.NewDataContext();

        if (auftragId is null)
        {
            return null;
        }
        var schlüsselMassnahmen = await (from schlüssel in db.AnwesenheitsschluesselMassnahmen.AsNoTracking()
                                         where schlüssel.AuftragID == auftragId.Value && schlüssel.IstTätigkeitSchlüssel
                                         select schlüssel).ToArrayAsync();
        // Example: zero matches give null, one match gives that key, and two or more matches throw
        // with a message telling the user to fix the order's configuration.
        return schlüsselMassnahmen.Length switch
        {
            > 1 => throw new EntityNotUniqueException(
                "Der Anwesenheitsschlüssel für die Synchronisation ist nicht eindeutig. Korrigieren Sie die Konfiguration im Auftrag."),
            _ => schlüsselMassnahmen.SingleOrDefault(),
        };
    }
}
