/*
 * Lists process records for a WPF page, filtered by a filter mode and a selected category, and
 * lets the user add, edit or search them. The constructor fills the category, filter-mode and
 * status lookups from a shared cache, building and storing each one on first use, and then sets
 * IsInitialized so that later property changes can trigger reloads. Every reload runs LoadData or
 * UserIdChanging into StartLoadDataAsync, which shows a busy message and assigns Items from
 * LoadDataAsync. LoadDataAsync builds an EF Core query from the mode's expression and the
 * category, projects each row and sorts newest first. If the search term is the ID of an existing
 * process, it can open the edit page instead of listing.
 */
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.Seltania.Vorgänge.Cache;
using Priletra.life.data.EntityClasses;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.Extensions;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Priletra.life.Managers.Vorgänge;

namespace Priletra.life.Content.Seltania.Vorgänge.ViewModels;
using Vorgänge = Priletra.life.data.EntityClasses.Vorgänge;
#pragma warning disable CA1416
internal class VorgängePageViewModel : ListDataItemsViewModel<VorgangRowViewModel>
{
    /// <summary>
    /// Stays false until the end of the constructor. Setters that run earlier, such as FilterMode,
    /// SelectedCategory and UserId, store their value but skip loading, so no query runs during
    /// construction.
    /// </summary>
    private readonly bool IsInitialized;
    /// <summary>
    /// Status IDs that count as finished. Both are excluded by the "active" filter expressions
    /// below.
    /// </summary>
    public const int StatusErledigt = 4;
    public const int StatusAbgebrochen = 3;
    /// <summary>
    /// Category ID meaning "all categories". With it selected, the category filter in LoadDataAsync
    /// is skipped, and AddCommandExecuted picks the first other category.
    /// </summary>
    public const int AlleVorgängeCategoryID = 0;

    public VorgängePageViewModel()
    {
        ActionCommand = new RelayCommand<string>(ActionCommandExecuted);
        // Runs while IsInitialized is false, so UserIdChanging only stores the value here.
        UserId = MainModule.ActUser.UserId;
        FilterMode = VorgängeFilterModes.User;
        SearchTerm = string.Empty;
        // Eigentlich könnte das auch in den XAML-Resourcen landen, die Queries hängen aber von irgendeine ID ab
        Categories ??= InitializeCategories();
        FilterModeValues ??= InitializeFilterModeValues();
        ProcessStates ??= InitializeProcessStates();
        // Needs at least one category, and InitializeCategories always puts "Alle Vorgänge" first.
        // The setter runs CategoryChanged, which sets GridSettings, but its UpdateView returns
        // early at this point.
        SelectedCategory = Categories.First();
        IsInitialized = true;
    }

    public VorgängeFilterModes FilterMode
    {
        get => GetValue<VorgängeFilterModes>(nameof(FilterMode));
        set => SetValue(value, UpdateView, nameof(FilterMode));
    }

    public int UserId
    {
        get => GetValue<int>(nameof(UserId));
        set => UserIdChanging(value);
    }

    /// <summary>
    /// Does nothing for an unchanged ID. After construction a new ID reloads directly through
    /// StartLoadDataAsync rather than through UpdateView.
    /// </summary>
    private void UserIdChanging(int value)
    {
        if (UserId == value)
        {
            return;
        }

        SetValue(value, nameof(UserId));
        if (!IsInitialized)
        {
            return;
        }

        StartLoadDataAsync();
    }

    public VorgangsFilterViewModel SelectedCategory
    {
        get => GetValue<VorgangsFilterViewModel>(nameof(SelectedCategory));
        set => SetValue(value, CategoryChanged, nameof(SelectedCategory));
    }

    public string GridSettings
    {
        get => GetValue<string>(nameof(GridSettings));
        set => SetValue(value, nameof(GridSettings));
    }

    public List<VorgangsFilterViewModel> Categories
    {
        get => GetValue<List<VorgangsFilterViewModel>>(nameof(Categories));
        set => SetValue(value, nameof(Categories));
    }

    public IDictionary<string, object> FilterModeValues
    {
        get => GetValue<IDictionary<string, object>>(nameof(FilterModeValues));
        set => SetValue(value, nameof(FilterModeValues));
    }

    public string SearchTerm
    {
        get => GetValue<string>(nameof(SearchTerm));
        set => SetValue(value, nameof(SearchTerm));
    }

    public ObservableCollection<VorgangRowViewModel> VisibleItems
    {
        get => GetValue<ObservableCollection<VorgangRowViewModel>>(nameof(VisibleItems));
        set => SetValue(value, nameof(VisibleItems));
    }

    public Dictionary<int, VorgängeStatus> ProcessStates { get; set; }

    public ICommand ActionCommand { get; }

    /// <summary>
    /// Any action string other than the three handled here is ignored.
    /// </summary>
    private void ActionCommandExecuted(string action)
    {
        switch (action)
        {
            case "ADD":
                AddCommandExecuted();
                return;
            case "EDIT":
                EditCommandExecuted();
                return;
            case "SEARCH":
                SearchCommandExecuted();
                return;
        }
    }

    private void AddCommandExecuted()
    {
        // A new record under "all categories" goes into the first real category, and First throws
        // if there is none. A null number means nothing was created, so no edit page opens.
        var nr = VorgangManager.CreateNewVorgang(SelectedCategory.Id == AlleVorgängeCategoryID
            ? Categories.First(x => x.Id != AlleVorgängeCategoryID).Id
            : SelectedCategory.Id);
        if (nr is null)
        {
            return;
        }
        StartEdit(nr.Value);
    }

    private void EditCommandExecuted()
    {
        StartEdit(SelectedItem.Id);
    }

    /// <summary>
    /// The ID is padded to five digits in the tab title: 42 becomes "Vorgang #NST00042 bearbeiten".
    /// </summary>
    private void StartEdit(int id) => MainModule.NavigateTo(typeof(VorgangBearbeitenPage), [id], $"Vorgang #NST{id:00000} bearbeiten");

    /// <summary>
    /// Already in UserDefined mode, this reloads directly instead of relying on the FilterMode
    /// setter. Otherwise, switching the mode reloads through the setter's UpdateView callback.
    /// </summary>
    private void SearchCommandExecuted()
    {
        if (FilterMode == VorgängeFilterModes.UserDefined)
        {
            UpdateView();
            return;
        }

        FilterMode = VorgängeFilterModes.UserDefined;
    }

    private void CategoryChanged()
    {
        // Each category keeps its own grid layout key, for example "VorgaengeGrid-Alle Vorgänge".
        GridSettings = "VorgaengeGrid-" + SelectedCategory.Bezeichnung;
        UpdateView();
    }

    private void UpdateView()
    {
        if (!IsInitialized)
        {
            return;
        }
        LoadData(null);
    }

    private List<VorgangsFilterViewModel> InitializeCategories()
    {
        var cache = VorgangsCache.GetInstance();
        if (cache.HasCachedData(VorgangsCacheType.Vorgangsfilter))
        {
            return cache.FromCache<List<VorgangsFilterViewModel>>(VorgangsCacheType.Vorgangsfilter);
        }

        // The synthetic "all" entry comes first, then the configured categories. The combined list
        // is cached so later page instances skip rebuilding it.
        List<VorgangsFilterViewModel> values =
        [
            new(new Vorgangsfilter
            {
                Bezeichnung = "Alle Vorgänge",
                Schriftfarbe = "#FFFFFFFF",
                Farbe = "#FF000000",
                IstStandard = false
            })
        ];
        values.AddRange(Listings.VorgängeKategorien.Select(x => new VorgangsFilterViewModel(x)));
        cache.ToCache(VorgangsCacheType.Vorgangsfilter, values);
        return values;
    }

    private IDictionary<string, object> InitializeFilterModeValues()
    {
        var cache = VorgangsCache.GetInstance();
        if (cache.HasCachedData(VorgangsCacheType.FilterModeValues))
        {
            return cache.FromCache<IDictionary<string, object>>(VorgangsCacheType.FilterModeValues);
        }
        var values = EnumFunctions.GetDict(typeof(VorgängeFilterModes));
        cache.ToCache(VorgangsCacheType.FilterModeValues, values);
        return values;
    }

    private Dictionary<int, VorgängeStatus> InitializeProcessStates()
    {
        var cache = VorgangsCache.GetInstance();
        // The context is opened before the cache check and disposed when the method returns, on
        // both the cached and the queried path.
        using var ctx = ConnectionManager.NewDataContext(nameof(InitializeProcessStates));
        if (cache.HasCachedData(VorgangsCacheType.Vorgangsstatus))
        {
            return cache.FromCache<Dictionary<int, VorgängeStatus>>(VorgangsCacheType.Vorgangsstatus);
        }
        // Statuses are limited to the current client and keyed by their ID for lookup.
        var values = ctx.VorgängeStatus.AsNoTracking().Where(x => x.MandantID == IdentityManager.ClientId).ToDictionary(x => x.ID, x => x);
        cache.ToCache(VorgangsCacheType.Vorgangsstatus, values);
        return values;
    }

    public override void LoadData(LoadEventMessage data)
    {
        StartLoadDataAsync();
    }

    /// <summary>
    /// Callers do not await this method. The finally block clears the busy indicator even when
    /// loading throws.
    /// </summary>
    private async void StartLoadDataAsync()
    {
        SetBusy("Vorgänge werden abgerufen...");
        try
        {
            Items = await LoadDataAsync();
        }
        finally
        {
            ClearBusy();
        }
    }

    private async Task<ObservableCollection<VorgangRowViewModel>> LoadDataAsync()
    {
        await using var ctx = ConnectionManager.NewDataContext(nameof(LoadDataAsync));
        var hasSearchTerm = !string.IsNullOrEmpty(SearchTerm);
        // True only when the term is non-empty, parses as an int and a process with that ID
        // exists. For example, "123" matches process 123.
        var nummerGefunden = hasSearchTerm && int.TryParse(SearchTerm, out var id) && await VorgangManager.AnyAsync(x => x.ID == id);
        // Checks for a non-deleted reference number equal to the whole term, so the same text can
        // also be a customer reference.
        var referenzGefunden = await ctx.Referenznummern.AnyAsync(x => x.TechDaten.Geloescht == false && x.Wert == SearchTerm);
        // A matching ID opens directly if no reference matches. If both match, the user chooses:
        // OK opens the process, and the other button ("Weitersuchen") falls through to the normal
        // list query.
        if (nummerGefunden && (!referenzGefunden ||
            Msg.Show("Suchen", "Vorgang suchen", "Es wurde ein Vorgang mit der Nummmer #NST" +
                            SearchTerm + " gefunden, jedoch auch eine andere Referenznummer. Möchten Sie den " +
                            "Vorgang öffnen oder weitersuchen?",
                new MsgCustomButtons
                {
                    MsgButtons = MsgButtons.OKCancel,
                    Button1Content = "Vorgang öffnen",
                    Button2Content = "Weitersuchen"
                },
                MsgIcons.Question, MsgResult.None, null) == MsgResult.OK))
        {
            // Navigation is marshalled to the UI thread through the dispatcher.
            await App.Dispatcher.InvokeAsync(() =>
            {
                MainModule.NavigateTo(
                    typeof(VorgangBearbeitenPage), [int.Parse(SearchTerm)],
                    $"Vorgang #NST{int.Parse(SearchTerm):00000} bearbeiten");
            });

            // The search is reset to the default user mode. The FilterMode setter's callback can
            // start another load, and this load returns an empty collection.
            SearchTerm = string.Empty;
            FilterMode = VorgängeFilterModes.User;
            return [];
        }

        // The filter mode picks the base predicate: None matches everything, and an unknown value
        // throws.
        var queryable = ctx.Vorgänge.Where(FilterMode switch
                {
                    VorgängeFilterModes.UserDefined => GetBySearchTerm(),
                    VorgängeFilterModes.ActiveOnly => GetAllActiveExpression(),
                    VorgängeFilterModes.User => GetAllActiveForUser(),
                    VorgängeFilterModes.None => _ => true,
                    _ => throw new SwitchExpressionException(FilterMode)
                })
            .Where(x => SelectedCategory.Id == AlleVorgängeCategoryID || SelectedCategory.ShowAllProcesses ||
                        x.VorgangsfilterReg.Any(y => y.VorgangsfilterID == SelectedCategory.Id))
            .AsNoTracking()
            .WhereNotDeleted();
        // Builds the grid rows in the query. Kategorie falls back to "Nicht Kategorisiert" when
        // the process has no category link. LetzteÄnderung is the creation date of the most
        // recently changed work step, or the process's own creation date when it has no steps.
        // Wiedervorlage is the first non-blank entry of one filter field parsed as a date, or
        // null.
        var selectResult = queryable.Select(x => new VorgangRowViewModel
        {
            Ansprechpartner = x.KundeAnsprechpartnerID.HasValue
                ? x.KundeAnsprechpartner.ToName(NameType.NameFormat.Nachname) : x.Ansprechpartner,
            Datenbank = x.PriletraDatenbank.Bezeichnung,
            ErstellDatum = x.TechDaten.ErstelltDatum,
            Zuständig = x.Zuständigkeit.ToName(NameType.NameFormat.VornameNachname),
            Titel = x.Titel,
            Kundenreferenz = x.EnhancedProps.Kundenreferenz,
            WechselGrund = x.Statuswechselgrund.Grund,
            Kategorie = x.VorgangsfilterReg.Select(r => r.Vorgangsfilter.Bezeichnung).FirstOrDefault() ?? "Nicht Kategorisiert",
            TechDaten = x.TechDaten,
            ASCount = x.Arbeitsschritte.Count,
            ASCountWIdOne = x.Arbeitsschritte.Count(d => d.StatusID == 1),
            ASCountWIdTwo = x.Arbeitsschritte.Count(d => d.StatusID == 2),
            Status = x.Status.Bezeichnung,
            StatusID = x.StatusID,
            Id = x.ID,
            Kontaktart = x.Kontaktart.Bezeichnung,
            Kunde = x.KundeID != 0 ? x.Kunde.Anzeigename : "",
            Nr = x.KundeID != 0 ? x.Kunde.Referenznummern
                .Where(d => d.ArtID == 2 || d.ArtID == 10).Select(x => x.Wert).FirstOrDefault() : "",
            Priorität = (VorgangsPrioritäten)x.Priorität,
            LetzterArbeitsschrittTitel = x.Arbeitsschritte.OrderByDescending(d => d.TechDaten.GeaendertDatum)
                .Select(x => x.Titel).FirstOrDefault(),
            Standort = x.KundenadresseID.HasValue ? x.Kundenadresse.Anzeigename : "",
            LetzteÄnderung = x.Arbeitsschritte.Any()
                ? x.Arbeitsschritte.OrderByDescending(d => d.TechDaten.GeaendertDatum).Select(d => d.TechDaten.ErstelltDatum).FirstOrDefault()
                : x.TechDaten.ErstelltDatum,
            Wiedervorlage = x.FilterfelderVorgänge.Any(d => d.FilterfeldID == 75 && !string.IsNullOrWhiteSpace(d.Eintrag))
                ? x.FilterfelderVorgänge.Where(d => d.FilterfeldID == 75 && !string.IsNullOrWhiteSpace(d.Eintrag))
                    .Select(d => DateTime.Parse(d.Eintrag)).FirstOrDefault() : new DateTime?()
        });
        // The rows are materialised first and then sorted in memory by creation date, newest
        // first, into the collection bound to the grid.
        var result = await selectResult.ToArrayAsync();
        ObservableCollection<VorgangRowViewModel> items = [];
        foreach (var item in from v in result
                             orderby v.TechDaten.ErstelltDatum descending
                             select v)
        {
            items.Add(item);
        }
        return items;
    }

    /// <summary>
    /// Loading is always allowed, and saving reports success without writing anything.
    /// </summary>
    public override bool LoadDataRequested(LoadEventMessage data) => true;

    public override bool SaveDataRequested(SaveEventMessage data) => true;

    public override bool SaveData(SaveEventMessage data) => true;

    /// <summary>
    /// Active means any status other than Erledigt (4) or Abgebrochen (3).
    /// </summary>
    public Expression<Func<Vorgänge, bool>> GetAllActiveExpression()
    {
        return x => x.StatusID != StatusErledigt && x.StatusID != StatusAbgebrochen;
    }

    /// <summary>
    /// A process is active for the user if it is active and the user either owns it or owns at
    /// least one non-deleted work step that is itself active. UserId is read from this instance
    /// when the query runs.
    /// </summary>
    public Expression<Func<Vorgänge, bool>> GetAllActiveForUser()
    {
        return x => x.StatusID != StatusErledigt && x.StatusID != StatusAbgebrochen && (x.ZuständigkeitID == UserId || x.Arbeitsschritte.Any(
            y => y.TechDaten.Geloescht == false && y.ZuständigkeitID == UserId && y.StatusID != StatusErledigt && y.StatusID != StatusAbgebrochen));
    }

    /// <summary>
    /// An empty term matches everything. Matching ignores case through ToLower. Customer reference
    /// numbers and the process ID must match exactly, while customer names, contact names and the
    /// title match as substrings, so "mai" finds the title "Email".
    /// </summary>
    public Expression<Func<Vorgänge, bool>> GetBySearchTerm()
    {
        return x => string.IsNullOrEmpty(SearchTerm) || (x.KundeID != 0 && ((x.Kunde.Referenznummern != null && x.Kunde.Referenznummern.Any(y =>
            y.Wert.ToLower() == SearchTerm.ToLower())) || x.Kunde.Firmenname.Name1.ToLower().Contains(SearchTerm.ToLower()) || x.Kunde.Anzeigename.ToLower().Contains(SearchTerm.ToLower())))
            || (x.KundeAnsprechpartnerID.HasValue && (x.KundeAnsprechpartner.Name.Nachname.ToLower().Contains(SearchTerm.ToLower()) ||
            x.KundeAnsprechpartner.Name.Vorname.ToLower().Contains(SearchTerm.ToLower()))) || x.Titel.ToLower().Contains(SearchTerm.ToLower())
            || x.ID.ToString() == SearchTerm;
    }
}
#pragma warning restore CA1416
