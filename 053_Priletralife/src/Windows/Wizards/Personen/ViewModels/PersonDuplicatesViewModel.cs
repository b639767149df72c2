/*
 * Watches the first and last name of a person being edited and lists existing, non-deleted persons
 * of the same kind whose names look similar, each with its participations and assigned staff
 * member. Setting Person hooks a name-change callback, so editing either name part, or running the
 * CHECK command, starts a search. The search loads the candidate set once into Candidates and
 * scores every candidate. It keeps those scoring at least the threshold, up to the top twenty by
 * score, and fills in their participation details. The results then replace Items.
 */
using System.Windows;
using Priletra.life.data;
using Microsoft.EntityFrameworkCore;
using seltania.controlsWPF;
using Raldero.Components.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.GridControl;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using Priletra.life.Content.Stammdaten.ViewModels.Items;
using Priletra.life.Content.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;

namespace Priletra.life.Windows.Wizards.Personen.ViewModels;

public class PersonDuplicatesViewModel : ListDataItemsViewModel<PersonDuplicateItemViewModel>
{
    /// <summary>
    /// Used twice: first-name and last-name scores below it drop a candidate to zero, and final
    /// scores below it are filtered out.
    /// </summary>
    private const double ProbabilityThreshold = 65.0;
    private static readonly Levenshtein Lev = new();
    /// <summary>
    /// Only the best twenty scored candidates are shown.
    /// </summary>
    private const int MaxPersonCount = 20;
    private const string CHECK = "CHECK";

    /// <summary>
    /// Filled on the first search and reused by later searches, so the scope setting and person
    /// type are read only once per view model.
    /// </summary>
    private PersonenBase[] Candidates;


    public PersonDuplicatesViewModel(PersonenBaseViewModel person)
    {
        // Starts hidden; it is shown once a search runs with a non-empty last name.
        Visibility                         = Visibility.Collapsed;
        ActionCommand                      = new(ActionCommandExecuted, ActionCommandCanExecute);
        Person                             = person;
    }

    public PersonenBaseViewModel Person
    {
        get => GetValue<PersonenBaseViewModel>();
        private set => SetValue(value, OnPersonChanged);
    }

    private void OnPersonChanged()
    {
        // Assigning the delegate replaces any callback already set on this name object.
        Person.Name.changedDelegate = NameChanged;
    }


    private void NameChanged(string propertyName)
    {
        if (propertyName == nameof(NameTypeViewModel.Vorname) || propertyName == nameof(NameTypeViewModel.Nachname))
          StartFindSimilarPersonsAsync();
    }

    public Visibility Visibility { get => GetValue<Visibility>(); set => SetValue(value); }

    #region Commands

    public RelayCommand<string> ActionCommand { get; }

    /// <summary>
    /// Only the CHECK action is enabled; any other action name leaves the command unavailable.
    /// </summary>
    private bool ActionCommandCanExecute(string actionName)
    {
        return actionName == CHECK;
    }

    private void ActionCommandExecuted(string actionName)
    {
        if (actionName == CHECK)
        {
            StartFindSimilarPersonsAsync();
            return;
        }
        else
        {
            throw new NotImplementedException();
        }
    }

    #endregion Commands

    private async void StartFindSimilarPersonsAsync()
    {
        // A scope of Nothing turns the check off entirely, leaving visibility and Items as they
        // are.
        if(MandantDbSettings.Default.PersonSimilarityCheckMode == PersonSimilarityCheckScope.Nothing)
            return;
          
        var personName = Person.Name;
        // A null, empty or whitespace-only last name hides the panel, since the score always needs
        // a last name to compare.
        if (string.IsNullOrEmpty(personName.Nachname?.Trim()))
        {
            Visibility = Visibility.Collapsed;
            return;
        }


        Visibility = Visibility.Visible;
        SetBusy("Ähnlichkeitsprüfung wird durchgeführt...");
        await FindSimilarPersonsAsync(personName);
        ClearBusy();
    }

    public async Task FindSimilarPersonsAsync(NameTypeViewModel personName)
    {
        await using var db = ConnectionManager.NewDataContext();

        // Later name edits reuse the cached candidates and only rescore them; a fresh context is
        // still opened because LoadDetailDataAsync queries with it.
        if (Candidates == null)
            Candidates = await GetCandidatesAsync(db);

        RemoveDiacriticsFunction rdf = new();

        // Reference names get diacritics removed, lower-case and trimming, so comparisons ignore
        // accents and case.
        string refLastName = rdf.Evaluate(personName.Nachname).ToString()!.ToLower().Trim();

        string refFirstName = personName.Vorname != null? rdf.Evaluate(personName.Vorname).ToString()!.ToLower().Trim() : string.Empty;
        // A missing first name yields an empty array, which switches GetProbabilityIndex to
        // scoring the last name alone.
        var refFirstNameSplits = SplitName(refFirstName);

        var probIndexList = Candidates
          .Select(p => new
           {
               Person = p,
               Probability = GetProbabilityIndex(p, rdf, refFirstNameSplits, [refLastName])
           })
          .Where(x => x.Probability >= ProbabilityThreshold)
          .OrderByDescending(x => x.Probability)
          .Take(MaxPersonCount)
          .ToList();

        PersonDuplicateItemViewModel[] data = probIndexList.Select(x => new PersonDuplicateItemViewModel(x.Person,
                                                                                                         x.Probability))
                                                           .ToArray();

        await LoadDetailDataAsync(db, data);

        Items = new(data);
    }

    private async Task LoadDetailDataAsync(QlDataContext db, PersonDuplicateItemViewModel[] data)
    {
        IEnumerable<int> personIds = data.Select(x => x.ID);

        // Loads the participations of the chosen persons whose own record and order are both not
        // deleted; the Auftrag include lets item view models read the order.
        Teilnahmeverlauf[] teilnahmen = await db.Teilnahmeverlauf
                                                .AsNoTracking()
                                                .Include(x => x.Auftrag)
                                                .Where(x => x.TeilnehmerID.HasValue
                                                         && personIds.Contains(x.TeilnehmerID.Value)
                                                         && !x.TechDaten.Geloescht
                                                         && !x.Auftrag!.TechDaten.Geloescht)
                                                .ToArrayAsync();
        
        IEnumerable<int> tnIds = teilnahmen.Select(x => x.ID);

        // Loads responsibilities of internal kind 1 that have an assigned, non-deleted staff
        // member, for just the participations found above.
        TeilnehmerZustaendigkeiten[] zustaendigkeiten = await db.TeilnehmerZustaendigkeiten
                                                                .AsNoTracking()
                                                                .Include(x => x.Mitarbeiter)
                                                                .Where(x => tnIds.Contains(x.TeilnahmeverlaufID)
                                                                         && x.Zustaendigkeit!.InternArt == 1
                                                                         && x.MitarbeiterID.HasValue
                                                                         && !x.Mitarbeiter!.TechDaten.Geloescht
                                                                         && !x.TechDaten.Geloescht)
                                                                .ToArrayAsync();
        
        // Matching happens in memory, so the two queries above are the only database round trips
        // no matter how many items there are.
        foreach (PersonDuplicateItemViewModel item in data)
        {
            Teilnahmeverlauf[] items = teilnahmen.Where(x => x.TeilnehmerID == item.ID)
                                                 .ToArray();
            List<TnBetreuerViewModel> vms = new(items.Length);

            foreach (var itemTn in items)
            {
                // When several responsibilities match a participation, only the first staff member
                // is used; none gives null.
                Mitarbeiter? mitarbeiter = zustaendigkeiten.Where(b => b.TeilnahmeverlaufID == itemTn.ID)
                                                           .Select(b => b.Mitarbeiter)
                                                           .FirstOrDefault();

                TnBetreuerViewModel vm = new(itemTn, mitarbeiter);
                vms.Add(vm);
            }

            item.Teilnahmen = vms.ToArray();
        }
    }

    private async Task<PersonenBase[]> GetCandidatesAsync(QlDataContext db)
    {
        bool isDatabaseWide = MandantDbSettings.Default.PersonSimilarityCheckMode == PersonSimilarityCheckScope.DatabaseWide;
        // The candidate table follows the runtime type of the edited person's entity, so
        // duplicates are only searched among the same kind of person; any other type throws.
        switch (Person.OriginalItem)
        {
            case Mitarbeiter:
                // Database-wide scope includes every client's records; otherwise only the current
                // client's records are read.
                return await db.Mitarbeiter.AsNoTracking()
                               .Where(p=>!p.TechDaten.Geloescht
                                      && (isDatabaseWide || p.MandantID == IdentityManager.ClientId))
                               .ToArrayAsync();

            case Mitglieder:
                return await db.Mitglieder.AsNoTracking()
                               .Where(p=>!p.TechDaten.Geloescht
                                            && (isDatabaseWide || p.MandantID == IdentityManager.ClientId))
                               .ToArrayAsync();

            case Fälle:
                return await db.Fälle.AsNoTracking()
                               .Where(p=>!p.TechDaten.Geloescht
                                            && (isDatabaseWide || p.MandantID == IdentityManager.ClientId))
                               .ToArrayAsync();

            case Teilnehmer:
                return await db.Teilnehmer.AsNoTracking()
                               .Where(p=>!p.TechDaten.Geloescht
                                            && (isDatabaseWide || p.MandantenID == IdentityManager.ClientId))
                               .ToArrayAsync();

            default:
                throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Scores one candidate against the reference names, where 100 minus a Levenshtein value is
    /// taken as a per-name score.
    /// </summary>
    private double GetProbabilityIndex(PersonenBase candidate, RemoveDiacriticsFunction rdf, string[] refFirstNames, string[] refLastNames)
    {
        // Name des Kandidaten formatieren
        string candFirstName = candidate.Name.Vorname != null? rdf.Evaluate(candidate.Name.Vorname).ToString()!.ToLower() : string.Empty;
        string candLastName = rdf.Evaluate(candidate.Name.Nachname).ToString()!.ToLower();

        string[] candFirstNames = SplitName(candFirstName);

        // Levenshtein-Distanzen berechnen
        double firstNameProbIndex = 0;
        double lastNameProbIndex = 0;

        // Wert für Vorname pro Referenzvorname nur einmal berechnen
        if (refFirstNames.Length != 0 && candFirstNames.Length != 0)
        {
            // The first-name score is the best pairing of any reference first name with any
            // candidate first name, so name order does not matter.
            foreach (string refFirstName in refFirstNames)
            {
                foreach (string candFirstName2 in candFirstNames)
                {
                    double probability = 100.0 - Lev.ComputeDbl(refFirstName, candFirstName2);
                    if (probability > firstNameProbIndex)
                        firstNameProbIndex = probability;
                }
            }
        }

        // Only the first reference last name is compared, so the last name is not split the way
        // first names are.
        lastNameProbIndex = 100.0 - Lev.ComputeDbl(refLastNames[0], candLastName);

        double probIndex;
        if (refFirstNames.Length == 0)
        {
            probIndex = lastNameProbIndex;

        }
        else
        {
            //das ist unsere "UND-Verknüpfung": Ich brauche schon eine akzeptable 
            //Übereinstimmung für Vor- und Nachname (sonst ist alles 0)
            if (firstNameProbIndex < ProbabilityThreshold || lastNameProbIndex < ProbabilityThreshold)
                probIndex = 0; //also diesen Kandidaten für ungeeignet erklären
            else
                //Durchschnitt überdies zunächst als Wahrscheinlichkeit
                probIndex = (firstNameProbIndex + lastNameProbIndex) / 2.0;
        }

        // Penalizes candidates with more first names than the reference, e.g. reference one name,
        // candidate two: one extra, so 85 becomes 85 - 2 - 2 = 81.
        int namesNotInRef = Math.Max(0, candFirstNames.Length - refFirstNames.Length);
        if (refFirstNames.Length != 0 && namesNotInRef > 0)
        {
            probIndex -= 2;//allein die Tatsache das Vornamen im Kandidaten hinzukommen -> ab in den Abzug
            probIndex -= namesNotInRef * 2; // Je unbekanntem Zusatz-Vornamen weiter Strafpunkte
        }

        // Clamps to 2..98; a zeroed candidate becomes 2 and is then removed by the threshold
        // filter.
        return Math.Max(2, Math.Min(98, probIndex));
    }

    private string[] SplitName(string name)
    {
        // Splits on spaces and hyphens and drops empty parts, e.g. "jean-luc marie" gives three
        // names and an empty string gives none.
        return name.Split([' ', '-'], StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>
    /// Load messages do not start a search here; the request and save overrides below report
    /// success without doing any work.
    /// </summary>
    public override void LoadData(LoadEventMessage data)
    {

    }

    public override bool LoadDataRequested(LoadEventMessage data)
    {
        return true;
    }

    public override bool SaveDataRequested(SaveEventMessage data)
    {
        return true;
    }

    public override bool SaveData(SaveEventMessage data)
    {
        return true;
    }
}
