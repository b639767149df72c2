/*
 * Edit view model for a performed lesson that drives a chain of cascading selections. Choosing a
 * category loads its templates through the supplied callback. Choosing a template applies it to
 * Data and loads its plan stages, and choosing a stage stores its id in Data and may fill in the
 * methods. InitializeSelectionsAsync restores a saved chain without reapplying the template. The
 * CALCUE command derives teaching units from the time range, and the attendance key for sync is
 * looked up per order.
 */
using System.Linq;
using System.Security;
using System.Windows;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.Doku.Interfaces;
using Priletra.life.Content.Doku.ViewModels;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers;

namespace Priletra.life.Content.Doku.Unterrichte;

public sealed class DurchgeführterUnterrichtEditViewModel : EntryBaseAwSyncEditViewModel<DurchgeführterUnterrichtViewModel, Unterrichtsdurchführung>,
    ISupportsEditLinkedLeistung
{
    /// <summary>
    /// Takes a category id (null for the prepended planned-lessons entry) and returns that
    /// category's templates.
    /// </summary>
    readonly Func<int?, Task<UnterrichtVorlageViewModel[]>> GetVorlagenCallback;

    public DurchgeführterUnterrichtEditViewModel(DurchgeführterUnterrichtViewModel data,
            IEnumerable<UnterrichtKategorieViewModel>
                kategorien,
            Func<int?, Task<UnterrichtVorlageViewModel[]>> getVorlagenAsync)
    {
        ActionCommand = new Raldero.Components.Commands.RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
        Data = data;
        // An Id of 0 marks an entry that has not been saved yet.
        var neu = Data.Id == 0;
        Unterrichtskategorien = [];
        GetVorlagenCallback = getVorlagenAsync;
        // The time range can be edited only when the entry itself is editable.
        Data.Ue.Zeitraum.IsFromReadOnly = Data.IsReadOnly;
        Data.Ue.Zeitraum.IsToReadOnly = Data.IsReadOnly;
        AblaufplanVisibility = Visibility.Collapsed;
        KursVisibility = Visibility.Collapsed;
        if (neu)
        {
            // Only new entries get this pseudo-category with a null Id, which
            // InitializePlanungSelectionAsync later looks up by that null Id.
            Unterrichtskategorien = kategorien.Prepend(new UnterrichtKategorieViewModel(null, "Geplante Unterrichte")).ToArray();
        }
        else
        {
            Unterrichtskategorien = kategorien.ToArray();
        }
    }

    public UnterrichtKategorieViewModel[] Unterrichtskategorien
    {
        get => GetValue<UnterrichtKategorieViewModel[]>();
        set => SetValue(value);
    }

    public UnterrichtVorlageViewModel[] Vorlagen
    {
        get => GetValue<UnterrichtVorlageViewModel[]>();
        set => SetValue(value);
    }

    public UnterrichtVorlageViewModel SelectedVorlage
    {
        get => GetValue<UnterrichtVorlageViewModel>();
        set => SetValue(value, OnSelectedVorlageChanged);
    }

    /// <summary>
    /// Runs from the SelectedVorlage setter, so ApplyVorlage overwrites fields in Data. The plan is
    /// shown only for non-planning templates, and stages are loaded only when the template carries
    /// an UnterrichtId.
    /// </summary>
    async void OnSelectedVorlageChanged()
    {
        if (SelectedVorlage != null)
        {
            await SelectedVorlage.ApplyVorlage(Data);
            AblaufplanVisibility = SelectedVorlage.IsPlanung ? Visibility.Collapsed : Visibility.Visible;
            if (SelectedVorlage.UnterrichtId.HasValue)
            {
                Ablaufplanstufen =
                    await UnterrichteManager.Instance.LoadKursInhalteForSelectionAsync(SelectedVorlage.UnterrichtId.Value);
            }
        }
        else
        {
            AblaufplanVisibility = Visibility.Collapsed;
        }
    }

    /// <summary>
    /// Restores saved selections in the order category, templates, template, stage, because each
    /// step needs the previous one's list. Setting SelectedKategorie also starts its handler, but
    /// Vorlagen is awaited here so the template can be matched. Nothing happens when
    /// unterrichtskategorienId is null.
    /// </summary>
    public async Task InitializeSelectionsAsync(int? unterrichtskategorienId, int? vorlagenId, int? inhaltId)
    {
        if (unterrichtskategorienId != null)
        {
            SelectedKategorie = Unterrichtskategorien.FirstOrDefault(k => k.Id == unterrichtskategorienId);
            KursVisibility = SelectedKategorie != null ? Visibility.Visible : Visibility.Collapsed;
            Vorlagen = await GetVorlagenCallback(unterrichtskategorienId);
            if (vorlagenId != null)
            {
                // If no template matches vorlagenId, SelectedVorlage is null and no stages are
                // loaded. It is stored without OnSelectedVorlageChanged, so the template does not
                // overwrite the saved lesson.
                SetValue(Vorlagen.FirstOrDefault(v => v.UnterrichtId == vorlagenId), nameof(SelectedVorlage));
                // A missing template or a planning template both keep the plan collapsed.
                AblaufplanVisibility =
                    SelectedVorlage == null || SelectedVorlage.IsPlanung ? Visibility.Collapsed : Visibility.Visible;
                var unterrichtId = SelectedVorlage?.UnterrichtId;
                if (unterrichtId != null)
                {
                    Ablaufplanstufen =
                        await UnterrichteManager.Instance.LoadKursInhalteForSelectionAsync(unterrichtId.Value);
                    if (inhaltId != null)
                    {
                        // The setter runs OnSelectedAblaufplanStufeChanged, which writes the stage
                        // id back to Data.
                        SelectedAblaufplanStufe = Ablaufplanstufen.FirstOrDefault(a => a.Id == inhaltId);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Picks the null-Id category, which exists only for new entries; otherwise SelectedKategorie
    /// stays null. The template is matched by planung id through the normal setter, so it is
    /// applied to Data.
    /// </summary>
    public async Task InitializePlanungSelectionAsync(long planungId)
    {
        SelectedKategorie = Unterrichtskategorien.FirstOrDefault(k => k.Id == null);
        KursVisibility = SelectedKategorie != null ? Visibility.Visible : Visibility.Collapsed;
        Vorlagen = await GetVorlagenCallback(null);
        SelectedVorlage = Vorlagen.FirstOrDefault(v => v.PlanungId == planungId);
    }

    /// <summary>
    /// When the category is cleared, Vorlagen keeps its previous list and only the course area is
    /// hidden.
    /// </summary>
    async void OnSelectedKategorieChanged()
    {
        if (SelectedKategorie != null)
        {
            Vorlagen = await GetVorlagenCallback(SelectedKategorie.Id);
        }

        KursVisibility = SelectedKategorie != null ? Visibility.Visible : Visibility.Collapsed;
    }

    public UnterrichtKategorieViewModel SelectedKategorie
    {
        get => GetValue<UnterrichtKategorieViewModel>();
        set => SetValue(value, OnSelectedKategorieChanged);
    }

    public Visibility AblaufplanVisibility
    {
        get => GetValue<Visibility>();
        set => SetValue(value);
    }

    public UnterrichteInhalteSelectionModel[] Ablaufplanstufen
    {
        get => GetValue<UnterrichteInhalteSelectionModel[]>();

        set => SetValue(value);
    }

    public UnterrichteInhalteSelectionModel SelectedAblaufplanStufe
    {
        get => GetValue<UnterrichteInhalteSelectionModel>();
        set => SetValue(value, OnSelectedAblaufplanStufeChanged);
    }

    /// <summary>
    /// Methods are copied from the stage only when Data.Methoden is empty or whitespace, so text
    /// the user typed is kept. Example: Methoden "" and a stage method of "Gruppenarbeit" gives
    /// Methoden "Gruppenarbeit".
    /// </summary>
    void OnSelectedAblaufplanStufeChanged()
    {
        if (SelectedAblaufplanStufe == null)
        {
            Data.UnterrichteInhaltId = null;
        }
        else
        {
            Data.UnterrichteInhaltId = SelectedAblaufplanStufe.Id;
            if (string.IsNullOrWhiteSpace(Data.Methoden))
            {
                Data.Methoden = SelectedAblaufplanStufe.Methode;
            }
        }
    }

    public Visibility KursVisibility
    {
        get => GetValue<Visibility>();
        set => SetValue(value);
    }


    public Raldero.Components.Commands.RelayCommand<string> ActionCommand { get; }


    /// <summary>
    /// CALCUE is enabled only for editable entries that have both a start and an end time. Every
    /// other argument is disabled.
    /// </summary>
    bool ActionCommandCanExecute(string arg)
    {
        switch (arg)
        {
            case "CALCUE":
                return !Data.IsReadOnly && Data.Ue.Zeitraum.Von != null && Data.Ue.Zeitraum.Bis != null;
            default:
                return false;
        }
    }

    void ActionCommandExecuted(string parameter)
    {
        if (parameter == "CALCUE")
        {
            StartCalculateUe();
        }
    }

    /// <summary>
    /// Divides the minutes between the two times of day by the factor for the participation
    /// history. Example: 08:30 to 10:00 is 90 minutes, and with a factor of 45 that gives Ue 2. The
    /// date parts are ignored.
    /// </summary>
    void StartCalculateUe()
    {
        var von = Data.Ue.Zeitraum.Von;
        var bis = Data.Ue.Zeitraum.Bis;
        // Execute can be invoked without a prior CanExecute check, so the nulls are tested again
        // here.
        if (von == null || bis == null)
        {
            return;
        }

        var timespan = bis.Value.TimeOfDay - von.Value.TimeOfDay;
        var ue = timespan.TotalMinutes;
        Data.Ue.UeBasis = (double)MerkmaleManager.GetUeFaktorTnv(Data.TeilnahmeverlaufId);
        Data.Ue.Ue = ue / Data.Ue.UeBasis;
        // Marks the value as calculated rather than typed in.
        Data.Ue.IstBerechnet = true;
    }

    protected override bool ChangeTrackingEnabled => false;

    /// <inheritdoc />
    public LinkLeistungEditViewModel? LinkedLeistungData
    {
        get => GetValue<LinkLeistungEditViewModel?>();
        set => SetValue(value);
    }

    public override bool DefaultAwSyncValue
    {
        // The setting is stored in the app settings, so the last choice becomes the default for
        // the next lesson.
        get => App.Settings.LastCourseAwSyncSetting;
        set => App.Settings.LastCourseAwSyncSetting = value;
    }

    /// <inheritdoc />
    protected override async Task<Anwesenheitsschluessel> GetAnwesenheitsschlüsselAsync(int? auftragId)
    {
        await using var db = ConnectionManager.NewDataContext("GetAnwesenheitsschlüsselAsync");
        if (auftragId is null) return null;
        var found = await db.AnwesenheitsschluesselMassnahmen.AsNoTracking().Where(x => x.AuftragID == auftragId.Value && x.IstUnterrichtSchlüssel).ToArrayAsync();
        // Zero matches returns null and one match returns that key. More than one throws, because
        // sync needs a single unique key for the order.
        return found.Length switch
        {
            <= 1 => found.SingleOrDefault(),
            _ => throw new EntityNotUniqueException("Der Anwesenheitsschlüssel für die Synchronisation ist nicht eindeutig. Korrigieren Sie die Konfiguration im Auftrag.")
        };
    }
}
