/*
 * Provides the grid list of performance entries (Leistungen) for one participation or for all
 * participations of an order, and transfers LBR entries to the Deutsche Rentenversicherung.
 * LoadDataAsync resolves the load parameters and period bounds, queries the entries with their
 * related data and passes them to DisplayLeistungen. DisplayLeistungen wraps each entry in an item
 * view model, builds one negative-Id node per participation, and fills Groups and Items. The
 * success callbacks keep group children in step after edits and deletions, and
 * AfterChangeItemsProcess rebuilds the provider list from Items. The send action runs
 * StartSendDialog, which builds an LbrSendViewModel through CreateSendViewModel and, after
 * confirmation, loops in StartSendToDrv; the printing members turn the current Items into print
 * models.
 */
#pragma warning disable DevExpress1000 // use EntityServerModeSource when possible
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm;
using DevExpress.Xpf.Printing;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Priletra.life.Content.Doku.Leistungserfassung.LBR;
using Priletra.life.Content.SdKontakt.Models.Printing.ValueTypes;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using static Priletra.life.Extra.LbrService;
using Priletra.life.Managers;
using Priletra.life.Navigation;
using Raldero.Components.ActionMenu;
using Raldero.Components.Commands;
using Raldero.Components.Converters;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Infrastructure.Extensions;
using Raldero.Reporting.Designer;
using Raldero.Reporting.Engine;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using Priletra.life.Tasks;
using DevExpress.Mvvm.DataAnnotations;
using Raldero.Components.Dialogs.Services;
using Raldero.Components.GridControl;
using Priletra.life.Components;
using Priletra.life.Content.Stammdaten.ViewModels.Items;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Priletra.life.Printing;
using Priletra.life.Printing.PrintModels;
using Priletra.life.Reporting;
using Priletra.life.Reporting.Elements;
using Priletra.life.Reporting.Planning.TableKonzept;
using Raldero.Components.ProgressInfo;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Reporting.Engine.DataProviders;
using Priletra.life.data;
using static Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider;

namespace Priletra.life.Content.Doku.Leistungserfassung
{
    /// <summary>
    ///     ViewModel für die Grid-Liste Leistungserfassung/Lbr:Leistungen Person
    ///     Ausprägungsformen:
    ///     a) nur Leistungen eines Tn
    ///     b) Leistungen aller Tn eines Auftrag
    ///     Die Abfrage bei der Leistungserfassung, ob eine Alle Tn oder nur die Aktuelle Tn Leistungen erfasst
    ///     wird daher nur ermöglicht, wenn Tn den status 'Neuer Tn' hat. bzw. 'Laufender Tn' und sein Startdatum
    ///     nicht in der vergangenheit liegt.
    /// </summary>
    public class LbrLeistungenPersonViewModel : LeistungenBaseViewModel<LbrLeistungPersonViewModel
        , LbrLeistungPersonEditViewModel, LbrLeistungGroupViewModel>, ISupportsActionMenu, ISupportPrinting, ISupportsGridLayoutSettings
    {
        /// <summary>
        /// Maps the parent page mode to the print data type once: participation entries print as
        /// Teilnahme, both order modes as Auftrag, and person entries as Mandant. Any other page
        /// mode throws ArgumentOutOfRangeException, so a new LeistungenPageMode needs a case here
        /// before this list can be created.
        /// </summary>
        public LbrLeistungenPersonViewModel(LeistungenPageViewModel parent) : base(parent)
        {
            PrintDataType = Parent.PageMode switch
            {
                LeistungenPageMode.TeilnahmeLeistung => PrintDataTypes.Teilnahme,
                LeistungenPageMode.AuftragLeistung => PrintDataTypes.Auftrag,
                LeistungenPageMode.PersonLeistung => PrintDataTypes.Mandant,
                LeistungenPageMode.AuftragPersonLeistungen => PrintDataTypes.Auftrag,
                _ => throw new ArgumentOutOfRangeException()
            };
        }

        public override string PageTitle => "Leistungen";

        #region Callbacks

        /// <summary>
        /// Removes each deleted item from the children of the group whose Id equals the item's
        /// GruppeId, refreshes that group, and only then lets the base class finish. Items whose
        /// group is not in Groups are skipped, and SingleOrDefault throws if two groups share that
        /// Id.
        /// </summary>
        internal override void SuccessfulDeletionCallback(LbrLeistungPersonViewModel[] items)
        {
            foreach (LbrLeistungPersonViewModel item in items)
            {
                LbrLeistungGroupViewModel? group = Groups.SingleOrDefault(x => x.Id == item.GruppeId);

                if (group != null)
                {
                    if (group.Children.Any(x => x.Id == item.Id))
                    {
                        // The check by Id only decides whether to rebuild; the removal itself goes
                        // through Except, which compares by the item's equality, and Children is
                        // reassigned with a new array.
                        group.Children = group.Children.Except(new[] { item }).ToArray();
                    }

                    // Recomputed even when the item was not among the children, so the group's
                    // figures are current after any deletion that names it.
                    group.RefreshCalculatedProperties();
                }
            }

            base.SuccessfulDeletionCallback(items);
        }

        /// <summary>
        /// Keeps an added or edited item in exactly one group. It is appended to the group named by
        /// its GruppeId when no child with its Id is there yet, and it is removed from every other
        /// group, which covers moving an item to a different group. If no group matches GruppeId,
        /// the children stay as they are and only the base callback runs.
        /// </summary>
        internal override void SuccessfulUpdateCallback(LbrLeistungPersonViewModel item, bool isAdding)
        {
            LbrLeistungGroupViewModel? group = Groups.SingleOrDefault(x => x.Id == item.GruppeId);

            if (group != null)
            {
                // A group without any children yet gets a one-element array.
                if (group.Children == null)
                {
                    group.Children = new[] { item };
                }
                else if (!group.Children.Any(x => x.Id == item.Id))
                {
                    group.Children = group.Children.Append(item).ToArray();
                }

                //Die Leistung aus allen anderen Gruppen entfernen
                foreach (LbrLeistungGroupViewModel otherGroup in Groups.Except(new[] { group }))
                {
                    if (otherGroup.Children?.Any(x => x.Id == item.Id) == true)
                    {
                        otherGroup.Children = otherGroup.Children.Except(new[] { item }).ToArray();
                    }
                }

                // Only the target group's calculated properties are refreshed here.
                group.RefreshCalculatedProperties();
            }

            base.SuccessfulUpdateCallback(item, isAdding);
        }

        #endregion

        #region Daten Laden

        /// <summary>
        /// Order of steps: resolve LoadParameters, derive the optional period bounds, then query
        /// and display with one data context. Each call replaces Items completely, and Groups as
        /// well when no group filter is active.
        /// </summary>
        public override async Task LoadDataAsync(Raldero.Infrastructure.Messages.LoadEventMessage Data)
        {
            // Builds the untracked query for the list; tnIds limits it to the given
            // participations, and when a bound is null each row falls back to its own
            // participation's Von or Bis.
            IQueryable<Leistungen> GetLeistungenQuery(QlDataContext db, int[] tnIds, DateTime? overriddenStart, DateTime? overriddenEnd)
            {
                IQueryable<Leistungen> query;

                // AsSplitQuery loads the person's reference numbers and their types in separate
                // SQL statements instead of one wide join.
                query = db.Leistungen.AsNoTracking()
                    .Include(x => x.Person).ThenInclude(x => x!.Referenznummern).ThenInclude(x => x.Art).AsSplitQuery()
                    .Include(x => x.Teilnahmeverlauf).ThenInclude(x => x!.Auftrag);

                var person = LoadParameters.Tn?.Teilnehmer;
                IQueryable<Leistungen> query_;

                // When LoadParameters.Tn is null this id is null as well, so the first branch of
                // the filter below keeps only entries that have neither a participation nor a
                // person.
                var leistungsempfängerId = person?.ID;
                // With a Tn, PersonLeistung mode asks for entries without a participation and the
                // other modes for entries with one; both branches also require the participation
                // Id to be in tnIds.
                query_ = query
                    .Where(a => LoadParameters.Tn == null
                                    ? a.TeilnahmeverlaufID == null && (a.PersonID == null || a.PersonID == leistungsempfängerId)
                                    : (Parent.PageMode == LeistungenPageMode.PersonLeistung
                                          ? a.TeilnahmeverlaufID == null
                                          : a.TeilnahmeverlaufID != null) && tnIds.Contains(a.Teilnahmeverlauf!.ID));
                    // (products of LBR type 104 stay in: the data layer keeps no LBR product type)

                if (IsMultipleTnMode)
                {
                    //Verwendung der Leistungen bzw. des Zeitraums angepasst (22.03.2018)
                    //Übersicht über alle Leistungen des Tn soll innerhalb des Zeitraums der Tn sein bzw. eine Leistung von der gar nicht erbracht wurde in der Überlappung der Zeiträume
                    // --> Leistungen in der der der startdatum des Tn Leistung innerhalb des Tn Zeitraums liegt
                    // --> Leistungen der Tn nicht innerhalb aber außerhalb des Tn Zeitraums liegt.
                    query_ = query_
                        .Where(a => a.Zeitraum.Von != null
                                        && (a.Zeitraum.Von >= (overriddenStart == null ? a.Teilnahmeverlauf!.Zeitraum.Von : overriddenStart)
                                            && a.Zeitraum.Von <= (overriddenEnd == null ? a.Teilnahmeverlauf!.Zeitraum.Bis : overriddenEnd)
                                            || a.Zeitraum.Von <= (overriddenStart == null ? a.Teilnahmeverlauf!.Zeitraum.Von : overriddenStart)
                                            && a.Zeitraum.Bis >= (overriddenEnd == null ? a.Teilnahmeverlauf!.Zeitraum.Bis : overriddenEnd)
                                        )
                        );
                }
                else
                {
                    // Keeps entries with a start date that either begin inside the bounds or span
                    // the whole bounds. Example with bounds day 1 to day 30: an entry from day 5
                    // stays, one from day -3 to day 40 stays, and one from day -3 to day 10 is
                    // dropped because it starts before the bounds and ends inside them. Both modes
                    // apply this same predicate.
                    query_ = query_
                        .Where(a => a.Zeitraum.Von != null
                                       && (a.Zeitraum.Von >= (overriddenStart == null ? a.Teilnahmeverlauf!.Zeitraum.Von : overriddenStart)
                                           && a.Zeitraum.Von <= (overriddenEnd == null ? a.Teilnahmeverlauf!.Zeitraum.Bis : overriddenEnd)
                                           || a.Zeitraum.Von <= (overriddenStart == null ? a.Teilnahmeverlauf!.Zeitraum.Von : overriddenStart)
                                           && a.Zeitraum.Bis >= (overriddenEnd == null ? a.Teilnahmeverlauf!.Zeitraum.Bis : overriddenEnd)
                                       )
                        );
                }

                return query_;
            }

            // Ladeparameter übernehmen
            {
                // The parameters of a typed load message win; a message without them keeps the
                // previous LoadParameters, and a first call without any parameters throws.
                LoadParameters = (Data as Raldero.Infrastructure.Messages.LoadEventMessage<LeistungenLoadParameters>)?.Parameters ?? LoadParameters
                    ?? throw new ArgumentNullException(nameof(LoadParameters), "Die Parameter müssen mindestens einmal gesetzt werden.");
            }

            DateTime? overriddenStart = null;
            DateTime? overriddenEnd = null;

            // A start of DateTime.MinValue means no lower bound, so overriddenStart stays null and
            // each row falls back to its participation's start.
            if (Period is { Start: var x } && x != DateTime.MinValue)
            {
                overriddenStart = Period.Start;
            }

            if (Period is { End: var x2 } && x2 != DateTime.MaxValue)
            {
                // The end is widened to the last second of its day, e.g. an end on day D at 14:00
                // becomes D 23:59:59, so entries starting later that day still match. Skipping
                // DateTime.MaxValue keeps the end open and avoids adding a day past the largest
                // date.
                overriddenEnd = Period.End.Date.AddDays(1).AddSeconds(-1);
            }

            // An explicit period overrides the filter completely. A missing bound becomes
            // default(DateTime) or DateTime.MaxValue instead of null, so the participation's own
            // period is then no longer used for that side.
            if (LoadParameters.OverrideZeitraum != null)
            {
                // default(DateTime) equals DateTime.MinValue, so an open start of the override
                // admits every start date.
                overriddenStart = LoadParameters.OverrideZeitraum.Von ?? default;
                overriddenEnd = LoadParameters.OverrideZeitraum.Bis ?? DateTime.MaxValue;
            }

            // LBR-Leistungen laden
            {
                // The context lives until the end of this block, so all loads below share it and
                // it is disposed before the method returns.
                await using QlDataContext db = ConnectionManager.NewDataContext(nameof(LoadDataAsync));

                // Materialised first, because every helper below works on this array rather than
                // on the query.
                Leistungen[] Leistungen = await GetLeistungenQuery(db, LoadParameters.TnIds, overriddenStart, overriddenEnd).ToArrayAsync();

                // Project settings, products, persons, orders and the frozen subset are all
                // derived from the loaded entries and passed on to DisplayLeistungen.
                await LoadProjectSettingsAsync(Leistungen);
                Produkte[] products = await LoadProductsAsync(db, Leistungen);
                Priletra.life.data.EntityClasses.PersonenBase[] Persons = await LoadReferencePersonsAsync(db, Leistungen);
                var aufträge = await LoadAufträgeAsync(db, Leistungen);
                // Entries returned here are marked IsFrozen while the view models are built.
                var readOnlyLeistungen = await LeistungenManager.Instance.GetFrozenTnItemsAsync(Leistungen);

                DisplayLeistungen(Leistungen, Persons, products, aufträge, readOnlyLeistungen);
            }
        }

        /// <summary>
        /// Entries are grouped by participation; each participation gets a synthetic node with a
        /// negative Id (-1, -2, ...) and GruppeId 0, which marks it as participation level. In
        /// multi-Tn mode these nodes become rows of their own. Entries without a GruppeId are
        /// attached to their participation's node, and newItems collects the rows of all
        /// participations.
        /// </summary>
        private void DisplayLeistungen(Leistungen[] leistungen, PersonenBase[] persons, Produkte[] products
            , ILookup<int, Auftraege> aufträge, Leistungen[] readOnlyLeistungen)
        {
            var newItems = new List<LbrLeistungPersonViewModel>();

            IEnumerable<IGrouping<int?, Leistungen>> csTnGruppen = leistungen.GroupBy(x => x.TeilnahmeverlaufID);
            // Counts down, so synthetic node Ids stay negative and apart from database Ids, which
            // are positive.
            var virtualGroupId = -1;
            foreach (var csTnGruppe in csTnGruppen)
            {
                var groupNode = new LbrLeistungGroupViewModel
                {
                    Id = virtualGroupId,
                    GruppeId = 0,
                    Teilnahme = csTnGruppe.First().Teilnahmeverlauf, // Für Gruppierung nicht erheblich. Für NewLeistung aber schon, da im ItemClass die Id der Tn in the Gruppe dafür verwendet wird.
                    Zeitraum = new ZeitraumType(csTnGruppe.First().Teilnahmeverlauf.Zeitraum) // Für Gruppierung nicht erheblich. Für NewLeistung aber schon, von wegen ForAllTn usw
                };

                virtualGroupId--;

                // Only multi-Tn mode shows the participation nodes as rows; in single mode they
                // are still built because the children logic below uses them.
                if (IsMultipleTnMode)
                {
                    newItems.Add(groupNode);
                }

                LbrLeistungPersonViewModel? TnVm = null;

                foreach (Leistungen Item in csTnGruppe)
                {
                    if (Item.Teilnahmeverlauf!.Teilnehmer == null)
                    {
                        // The participant is filled in from the preloaded persons; Single throws
                        // if that person is missing from the array or occurs twice.
                        Item.Teilnahmeverlauf.Teilnehmer = persons.Single(x => x.ID == Item.Teilnahmeverlauf.TeilnehmerID);
                    }

                    // Only collective entries (Sammel) pass their own PersonID as the third
                    // argument; planning entries pass null there.
                    LeistungParameters Parameters = GetLeistungVmParameters(persons, Item.Teilnahmeverlauf!.AuftragID, Item.Art == (int)Leistungsart.Sammel ? Item.PersonID : null, Item.Teilnahmeverlauf.TeilnehmerID);

                    var Art = (Leistungsart)Item.Art;

                    // Planning entries become plain item view models and collective entries become
                    // group view models; any other Art throws, so the whole load fails on an
                    // unsupported type.
                    LbrLeistungPersonViewModel newItem = Art switch
                    {
                        Leistungsart.IndividuellePlanung or Leistungsart.GruppenPlanung => new LbrLeistungPersonViewModel(Item, Parameters),
                        Leistungsart.Sammel => new LbrLeistungGroupViewModel(Item, Parameters),
                        _ => throw new NotSupportedException($"LeistungenPersonViewModel::DisplayLeistungen - type {Item.Art} is not supported!")
                    };

                    newItem.Teilnahme = groupNode.Teilnahme;
                    // The provider is looked up among the same preloaded persons; an unknown id
                    // leaves it null.
                    newItem.Leistungserbringer = persons.FirstOrDefault(x => x.ID == (int?)newItem.PersonId);

                    if (newItem.GruppeId == null)
                    {
                        // Entries not assigned to a real group fall under the synthetic
                        // participation node.
                        newItem.GruppeId = groupNode.Id;
                    }

                    //Produkt anwenden, sofern Id nicht null ist

                    if (newItem.ProduktId != null && products.Any(x => x.ID == newItem.ProduktId.Value))
                    {
                        // The product is applied only when it is among the loaded products;
                        // entries with unknown product ids keep no product data.
                        newItem.ApplyProduct(products.Single(x => x.ID == newItem.ProduktId.Value));
                    }

                    //Auftrag zuordnen, sofern Id nicht null ist
                    if (newItem.Teilnahme.AuftragID != null)
                    {
                        // An ILookup returns an empty sequence for an unknown key, so
                        // FirstOrDefault yields null instead of throwing.
                        newItem.Auftrag = aufträge[(int)newItem.Teilnahme.AuftragID!].FirstOrDefault();
                    }

                    //Tn || SollTn können nicht mehr erfasst, geändert, gelöscht werden, sobald er abgerechnet wurde,
                    newItem.IsFrozen = Array.IndexOf(readOnlyLeistungen, Item) >= 0;

                    newItems.Add(newItem);

                    // The first entry of the participation supplies the recipient, person and
                    // order shown on the node.
                    if (TnVm == null)
                    {
                        TnVm = newItem;
                    }
                }

                // TnVm is set at this point, because GroupBy never yields an empty group and the
                // loop above assigns it on the first entry.
                groupNode.Bezeichnung =
                    TnVm.Leistungsempfänger.ToName(NameType.NameFormat
                        .NachnameVorname);
                groupNode.Leistungsempfänger = TnVm.Leistungsempfänger;
                groupNode.PersonId = TnVm.PersonId;
                groupNode.AuftragId = TnVm.AuftragId;

                if (groupNode.Teilnahme.AuftragID != null)
                {
                    groupNode.Auftrag = aufträge[(int)groupNode.Teilnahme.AuftragID!].FirstOrDefault();
                }

                //Nur die Leistungen der Tn aufnehmen, die keine Gruppenknoten sind
                groupNode.SetChildren(newItems.Where(x => x.Teilnahme == groupNode.Teilnahme && x.GruppeId != 0).ToArray());
            }

            // Groups is only rebuilt when no group filter is active; otherwise the existing
            // collection stays in place.
            if (SelectedGroupId == null)
            {
                LbrLeistungGroupViewModel[] filteredVms = EnsureExpandAllNodes(newItems);

                Groups = new ObservableCollection<LbrLeistungGroupViewModel>(filteredVms);
            }

            // BuildGroups runs after Groups is set and before Items is replaced, so every group
            // already has its children when the sorted list is shown.
            BuildGroups(newItems);
            Items = new ObservableCollection<LbrLeistungPersonViewModel>(SortRootGroups(newItems)); // ACHTUNG: Paging ist nicht mehr möglich!

            AfterChangeItemsProcess(persons);
        }


        /// <summary>
        /// Gives every group in Groups the full list of non-virtual entries and lets SetChildren
        /// pick the ones that belong to it. The first pass covers participation nodes (GruppeId 0
        /// in multi-Tn mode, negative GruppeId otherwise), the second pass every remaining group.
        /// </summary>
        private void BuildGroups(List<LbrLeistungPersonViewModel> items)
        {
            //Einlesen der Leistungen - Leistungen, die auf Tn-Ebene (Id<0) gekennzeichnet wurden, werden den entsprechenden Tn Gruppen hinzugefügt

            var groupNodes = IsMultipleTnMode
                ? Groups.Where(x => x.GruppeId == 0).ToArray()
                : Groups.Where(x => x.GruppeId < 0).ToArray();
            foreach (LbrLeistungGroupViewModel groupNode in groupNodes)
            {
                //Leistungen, deren Zuordnung zum Tn oder zum LBR-Empfänger besteht, werden innerhalb der Funktion berücksichtigt.
                groupNode.SetChildren(items.Where(x => x is { IsVirtualGruppe: false }).ToArray());
            }

            IEnumerable<LbrLeistungGroupViewModel> groupNodes1 = Groups.Except(groupNodes);

            foreach (LbrLeistungGroupViewModel groupNode in groupNodes1)
            {
                groupNode.SetChildren(items.Where(x => x is { IsVirtualGruppe: false }).ToArray());
            }
        }

        #endregion

        /// <summary>
        /// Rebuilds Providers from the current Items: the main provider of each entry plus each
        /// additional provider that refers to a person with a positive id, sorted by name. When no
        /// persons are passed in, they are loaded from the database first.
        /// </summary>
        public override void AfterChangeItemsProcess(PersonenBase[]? Persons)
        {
            PersonenBase[] persons = Persons ?? GetRelatedPersons(Items!);

            // Distinct compares the person entities themselves, so the same person object appears
            // once.
            PersonenBaseViewModel[] TnPersonViewModels = Items!.Where(x => x.Leistungserbringer != null).Select(x => x.Leistungserbringer!).Distinct().Select(x => new PersonenBaseViewModel(x, null)).ToArray();

            // Each referenced id must occur exactly once in persons, otherwise Single throws.
            PersonenBaseViewModel[] ProviderPersonViewModels = Items!
                .Where(x => x.AdditionalLeistungserbringer != null)
                .SelectMany(x => x.AdditionalLeistungserbringer!)
                .Where(x => x.Quelle == EintragGespächspartnerArt.Person && x.QuelleId > 0)
                .Select(x => x.QuelleId)
                .Distinct()
                .Select(x => persons.Single(p => p.ID == x))
                .Select(x => new PersonenBaseViewModel(x, null))
                .ToArray();

            Providers = new ObservableCollection<PersonenBaseViewModel>(TnPersonViewModels.Concat(ProviderPersonViewModels).OrderBy(x => x.OriginalItem.Name));
        }

        /// <summary>
        /// Collects the person ids of the entries and of their additional providers of kind Person,
        /// and loads those persons in one synchronous query. Duplicate ids do no harm, because they
        /// only feed a Contains filter.
        /// </summary>
        private PersonenBase[] GetRelatedPersons(IEnumerable<LbrLeistungPersonViewModel> items)
        {
            var tnPersonIds = items.Where(x => x.OriginalItem?.PersonID != null).Select(x => x.OriginalItem!.PersonID!.Value).Distinct();
            IEnumerable<int> providerPersonIds = items
                .Where(x => x.AdditionalLeistungserbringer != null)
                .SelectMany(x => x.AdditionalLeistungserbringer!)
                .Where(x => x.Quelle == EintragGespächspartnerArt.Person)
                .Select(x => x.QuelleId);
            IEnumerable<int> PersonIds = tnPersonIds.Concat(providerPersonIds);

            using QlDataContext db = ConnectionManager.NewDataContext(nameof(GetRelatedPersons));
            return db.PersonenBase.Where(x => PersonIds.Contains(x.ID)).ToArray();
        }

        #region Zeiträume

        /// <summary>
        /// The period filter is shown in every mode.
        /// </summary>
        public Visibility ZeitraumFilterVisibility => true.ToVisibility();

        #endregion

        #region Gruppen Filter

        /// <summary>
        /// The group filter is offered only for a single participation; multi-Tn mode shows the
        /// employee filter instead.
        /// </summary>
        public Visibility GruppenFilterVisibility => (!IsMultipleTnMode).ToVisibility();

        #endregion

        #region Ma Filter

        public Visibility MaFilterVisibility => (IsMultipleTnMode).ToVisibility();

        #endregion

        #region Filter

        /// <summary>
        /// Adds no rule of its own; the base predicate decides.
        /// </summary>
        public override bool FilterPredicate(LbrLeistungPersonViewModel data)
        {
            return base.FilterPredicate(data);
        }

        #endregion

        #region ActionMenu

        /// <summary>
        /// Built on first access and then reused, so the action menu and the context menu share the
        /// same item instances.
        /// </summary>
        private ActionItemBase[]? ActionItems;

        private ActionItemBase[] GetActionMenu()
        {
            if (ActionItems is { } x0)
            {
                return x0;
            }

            // Each command parameter string is handled in ActionCommandCanExecute and
            // ActionCommandExecuted, here or in the base class; only the transaction log entry
            // carries its own command.
            ActionItems = new ActionItemBase[]
            {
                new ActionItem("Leistung erfassen...", "symbol-add-small", ActionCommand, CommandParameter: "ADD"),
                new ActionItem("Leistungsgruppe hinzufügen...", "symbol-add-small", ActionCommand, CommandParameter: "ADDGROUP"),
                new ActionItem("Eintrag duplizieren...", "clipboard-copy-add-filled-small", ActionCommand, CommandParameter: "DUPLICATE"),
                new ActionItem("Eintrag bearbeiten...", "tool-pencil-small", ActionCommand, CommandParameter: "EDIT"),
                new ActionSeparatorItem(),
                new ActionItem("Auswahl löschen...", "trash-small", ActionCommand, CommandParameter: "DEL"),
                new ActionSeparatorItem(),
                new ActionItem("Ansicht auf diese Gruppe beschränken", "filter-small", ActionCommand, CommandParameter: "FILTERGROUP"),
                new ActionHeaderItem("Übernahme-Aktionen"),
                new ActionItem("Auswahl in andere Dokumentation übergeben...", "clipboard-copy-add-filled-small", ActionCommand, CommandParameter: "COPYTOTN"),
                new ActionHeaderItem("LBR-Aktionen"),
                new ActionItem("Leistungsdokumentation senden...", "send-small", ActionCommand, CommandParameter: "OpenSendDialog"),
                new ActionItem("Transaktionslogbuch öffnen", "link-arrow-right-2-small", new RelayCommand(_ => NavigationProvider.NavigateToPage<LbrTransaktionenPage>("LBR-Transaktionen")))
            };

            return ActionItems;
        }

        public ActionItemBase[] ActionMenuItems => GetActionMenu();

        public ActionItemBase[] ContextMenuItems => ActionMenuItems;

        /// <summary>
        /// Reads the parent's callback; assigning a new one throws NotSupportedException.
        /// </summary>
        public Action<ISupportsActionMenu> UpdateActionMenuItems
        {
            get => Parent.UpdateActionMenuItems;
            set => throw new NotSupportedException();
        }

        public bool OneTimeDefinitionRequest { get; set; }

        /// <summary>
        /// Group filtering needs a group row to be selected, sending is always enabled, and the
        /// base class decides every other parameter.
        /// </summary>
        internal override bool ActionCommandCanExecute(string Parameter) => Parameter switch
        {
            "FILTERGROUP" => SelectedItem is LbrLeistungGroupViewModel,
            "OpenSendDialog" => true,
            _ => base.ActionCommandCanExecute(Parameter)
        };

        internal override void ActionCommandExecuted(string Parameter)
        {
            switch (Parameter)
            {
                case "FILTERGROUP":
                    // SelectedItem is a group here, because CanExecute allows this command only in
                    // that case.
                    SelectedGroupId = SelectedItem!.Id;
                    break;

                case "OpenSendDialog":
                    // The task is discarded, so the command returns at once while the send dialog
                    // runs asynchronously.
                    _ = StartSendDialog();
                    break;

                default:
                    base.ActionCommandExecuted(Parameter);
                    break;
            }
        }

        #endregion

        #region CreateNewLeistungVm/GetGetLeistungVm

        /// <summary>
        /// Creates a new entry for the given participation, or for the loaded one when none is
        /// given. The initialiser marks it as recorded and links it by the participation id;
        /// without a template it also sets the duration unit to days, so a template's unit is kept.
        /// The current user's id goes where DisplayLeistungen passes a collective entry's PersonID,
        /// and the Art picks the view model class in the same way.
        /// </summary>
        public override LbrLeistungPersonViewModel CreateNewLeistungViewModel(Teilnahmeverlauf? Tn, Leistungsart type, LeistungParameters Parameter,
            Leistungen? template = null)
        {
            Teilnahmeverlauf? CurrentTn = Tn ?? LoadParameters.Tn;

            Leistungen original = LeistungenManager.Instance.CreateLeistung(type, template, Item =>
            {
                Item.EnhancedProps.Status = LeistungserfassungStatus.Erfasst;
                Item.TeilnahmeverlaufID = CurrentTn?.ID; //Die ID zählt und nicht die ID im Objekt (Der ILeistungserfasssung-VM hat da mehr priorität)

                if (template == null) //sollte eine Dauereinheit vererbt werden, wird dies für den Fall auskommentiert, dass es eine Sammelleistung ist.
                {
                    Item.Dauer.Einheit = (int)LbrDauerEnum.Tage;
                }
            });
            LeistungParameters ItemParameters = GetLeistungVmParameters(null, CurrentTn?.AuftragID, IdentityManager.User.UserId, CurrentTn?.TeilnehmerID);

            switch (type)
            {
                case Leistungsart.IndividuellePlanung:
                case Leistungsart.GruppenPlanung:
                    return new LbrLeistungPersonViewModel(original, ItemParameters) { Teilnahme = CurrentTn, Leistungsempfänger = CurrentTn?.Teilnehmer };

                case Leistungsart.Sammel:
                    return new LbrLeistungGroupViewModel(original, ItemParameters!) { Teilnahme = CurrentTn, Leistungsempfänger = CurrentTn?.Teilnehmer };

                default:
                    throw new NotSupportedException($"LeistungenPersonViewModel::CreateNewLeistungViewModel - type {type} is not supported!");
            }
        }

        /// <summary>
        /// Always binds the view model to the loaded participation and its participant, whatever
        /// participation the entry itself has.
        /// </summary>
        public override LbrLeistungPersonViewModel GetLeistungViewModel(Leistungen OriginalItem, LeistungParameters Parameter) => new(OriginalItem, Parameter)
            { Teilnahme = LoadParameters.Tn, Leistungsempfänger = LoadParameters.Tn?.Teilnehmer };

        #endregion

        #region CreateNewEditViewModel

        /// <summary>
        /// Builds the editor for an item together with the groups it may be placed in: groups with
        /// the same recipient that are real groups, and in multi-Tn mode also the synthetic
        /// participation nodes (negative Id). A recipient id from the parameters is used only when
        /// the item has none.
        /// </summary>
        public override LbrLeistungPersonEditViewModel CreateNewEditViewModel(LbrLeistungPersonViewModel item, object parameter)
        {
            int? empfId = item.Leistungsempfänger?.ID;
            if (parameter is LeistungParameters p)
            {
                item.Parameters = p;

                //Ich schätze die Id der ParentVm nicht so wichtige ist wie die Id eines Leistungsempfängers einer Sammelposition
                empfId ??= p.LeistungsempfängerPersonId;
            }

            LbrLeistungGroupViewModel[] relatedGroups = Groups
                .Where(x => x.Leistungsempfänger?.ID == empfId && (!x.IsVirtualGruppe || (IsMultipleTnMode && x.Id < 0))).ToArray();

            if (item is LbrLeistungGroupViewModel groupItem)
            {
                return new LbrLeistungGroupEditViewModel(groupItem, new ObservableCollection<LbrLeistungGroupViewModel>(relatedGroups));
            }

            return new LbrLeistungPersonEditViewModel(item, new ObservableCollection<LbrLeistungGroupViewModel>(relatedGroups), IsMultipleTnMode);
        }

        #endregion

        /// <summary>
        /// Not anchored, so Match returns the first address-shaped part of a longer text; the
        /// e-mail lookup for the contact person relies on that. Case is ignored, and the last label
        /// must have two to four letters.
        /// </summary>
        public static Regex LBREMailREgEx = new Regex(@"[_a-z0-9-]+(\.[_a-z0-9-]+)*@[a-z0-9-]+(\.[a-z0-9-]+)*(\.[a-z]{2,4})", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        #region ISupportPrinting

        /// <summary>
        /// The report used by default for this list.
        /// </summary>
        public PrintDocument PrintDocument { get; set; } = PrintDocument.DocLbrPerson;

        public PrintDataTypes PrintDataType { get; set; }

        public int? PrintSubId { get; set; }

        public bool IsExport { get; set; }
       
        /// <summary>
        /// Describes the field tree offered to the report designer: Leistungsempfänger under the
        /// root Daten node, with its periods, additional data, person, order and entries, and below
        /// the entries their product and provider.
        /// </summary>
        public NavigationProperties GetPrintNavigationParameter()
        {
            var printNavigation = new NavigationProperties("Daten", "", null);
            NavigationProperties leistungsempfänger = printNavigation.Add("Leistungsempfänger", "Leistungsempfänger", null, false); 

            leistungsempfänger.Add("Zeitraum");
            leistungsempfänger.Add("Förderzeitraum");

            leistungsempfänger.Add("Zusatzangaben", "", "Zusatzangaben.", false);
            NavigationProperties person = leistungsempfänger.Add("Person", "", "Person.", false);
            person.Add("Referenznummer", "", "Person.Referenznummer.", false);
            person.Add("HA", "", "Person.HA.", false);
            person.Add("KA", "", "Person.KA.", false);

            NavigationProperties auftrag = leistungsempfänger.Add("Auftrag", "", "Auftrag.", false);
            auftrag.Add("Typ", "", "Auftrag.Typ.", false);
            auftrag.Add("Zeitraum");
            auftrag.Add("Produkt", "", "Auftrag.Produkt.", false);

            NavigationProperties leistungen = leistungsempfänger.Add("Leistungen", "", "Leistungen.", false);
            leistungen.Add("Zeitraum");
            leistungen.Add("Produkt", "", "Produkt.", false);

            NavigationProperties provider = leistungen.Add("Leistungserbringer", "", "Leistungserbringer.", false);
            provider.Add("Referenznummer", "", "Leistungserbringer.Referenznummer.", false);
            provider.Add("HA", "", "Leistungserbringer.HA.", false);
            provider.Add("KA", "", "Leistungserbringer.KA.", false);

            return printNavigation;
        }

        /// <summary>
        /// Passes the active filter state (period, selected group, selected provider) to the report
        /// as a single Filter variable.
        /// </summary>
        public Dictionary<string, object> GetPrintVariables()
        {
            var variables = new Dictionary<string, object>
            {
                {"Filter", new LeistungenFilterPrintModel(new ZeitraumTypePrintModel(Period.Start, Period.End), new LeistungPrintModel(SelectedGroup), new PersonPrintModel(SelectedProvider))}
            };
            return variables;
        }

        /// <summary>
        /// Loads the participations of the displayed entries with participant, non-deleted
        /// reference numbers and addresses, and order, then gives each only its planning entries
        /// with a non-zero total duration; collective entries are not printed.
        /// </summary>
        public async Task<object?> GetPrintDataAsync()
        {
            //Rohdaten laden
            var tnIds = Items.Where(x => x.Teilnahme is not null).Select(x => x.Teilnahme.ID).Distinct().ToList();

            IEnumerable<TnPrintModel> printings;
            {
                await using QlDataContext db = ConnectionManager.NewDataContext(nameof(GetPrintDataAsync));

                var query = db.Teilnahmeverlauf.Include(x => x.Teilnehmer)
                     .ThenInclude(x => x!.Referenznummern.Where(r => r.TechDaten.Geloescht == false))
                    .ThenInclude(x => x.Art)
                    .AsSplitQuery()
                    .AsNoTracking()
                    .Include(x => x.Teilnehmer)
                    .ThenInclude(x => x!.Adressen.Where(r => r.TechDaten.Geloescht == false))
                    .Include(x => x.Auftrag)
                    .Where(x => tnIds.Contains(x.ID));

                // The rows are fetched first and converted to print models after the query
                // completes.
                TnPrintModel[] Tns = (await query.ToArrayAsync())
                    .Select(x => new TnPrintModel(x))
                    .ToArray();

                printings = Tns;
                foreach (TnPrintModel? item in printings)
                {
                    item.Leistungen = Items
                        .Where(x => x.Teilnahme?.ID == item.Id && (x.Art is Leistungsart.IndividuellePlanung or Leistungsart.GruppenPlanung) && x.GesamtDauerMinuten != 0).Select(x => new LeistungPrintModel(x))
                        .ToArray();
                }
            }

            //2015-11-24 Die Liste soll nur auf Teilnahmen beschränkt werden, die Leistungen enthalten
            printings = printings
                .Where(x => x.Leistungen.Any())
                .OrderBy(x => x.Person.NachnameVorname)
                .ThenBy(x => x.Id)
                .ThenBy(x => x.Zeitraum.Von)
                .ToArray();

            // Participations without printable entries are dropped, and the rest are ordered by
            // participant name, then Id, then start, so several participations of one participant
            // stay together.
            return new LeistungenPrintModel(printings.ToArray());
        }

        #endregion

        #region ISupportPrinting - Event Handler

        /// <summary>
        /// The printing hooks do nothing; the discards only use the arguments.
        /// </summary>
        public void BeforeDesignExecute(object sender, BeforeDesignEventArgs e) => _ = e;

        public Task BeforePrintExecute(object sender, BeforePrintEventArgs e) => Task.CompletedTask;

        public void AfterPrintExecute(object sender, AfterPrintEventArgs e) => _ = e;

        public void PrintFinished(object sender, EventArgs e) => _ = e;

        #endregion

        #region Transfer an DRV

        /// <summary>
        /// The page is busy while the send model is built, and a null model means
        /// CreateSendViewModel has already told the user why it stopped. Data are sent only when
        /// the dialog closes with OK, ValidateToSendLbr returns true and the user answers Yes to
        /// the final question.
        /// </summary>
        private async Task StartSendDialog()
        {
            IDialogService Dialog = GetDialogService("SendDialog");

            SetBusy("Daten werden vorbereitet...");

            LbrSendViewModel? viewModel = await CreateSendViewModel();

            ClearBusy();

            if (viewModel == null)
            {
                return;
            }

            if (!viewModel.CombinedLeistungen.Any())
            {
                Msg.Show("DRV-Schnittstelle", "Keine Daten über Übermittlung", "Es stehen keine Leistungen zur Verfügung, die gesendet werden können.<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Info);
                
                return;
            }

            switch (Dialog.ShowDialog(MessageButton.OKCancel, "Leistungen senden", viewModel))
            {
                case MessageResult.OK:
                    var hasWarnings = viewModel.ValidateToSendLbr();
                    
                    if (hasWarnings && Msg.Show("DRV-Schnittstelle", "Daten an DRV senden", "Möchten Sie, dass die Leistungen jetzt an die Deutsche Rentenversicherung gesendet werden?<br/><br/>Beachten Sie, dass eine erfolgreiche Übermittlung nicht rückgängig gemacht und auch nicht auf elektronischem Wege korrigiert werden kann.<br/>Es müssen alle in der Maßnahme erbrachten Leistungen enthalten sein. Eine zusätzliche Datenübermittlung ist nicht vorgesehen.", MsgButtons.YesNo, MsgIcons.Question) == MsgResult.Yes)
                    {
                        await StartSendToDrv(viewModel);
                    }

                    break;

                case MessageResult.Cancel:
                    return;
            }
        }

        private async Task StartSendToDrv(LbrSendViewModel SendViewModel)
        {
            // The loop repeats only on Retry. Success, a code-less error, Abort and Ignore end it.
            while (true)
            {
                SetBusy("Datenübermittelung wird ausgeführt...");
                LBRResponse? drvResult = await SendViewModel.SendLbrAsync(this);
                ClearBusy();

                if (drvResult == null) // Wird wohl nie passieren, da ein Fehler immer beschrieben ist
                {
                    break;
                }

                // E00 is success; KeinCode shows the error text and exception with no retry; every
                // other code adds the code's description and offers Abort, Retry or Ignore, with
                // Abort as the default answer.
                switch (drvResult.ReturnCode)
                {
                    case LBRReturnCodes.E00:
                        Msg.Show("LBR-Datenübermittlung", "Datenübertragung beendet"
                            , "Die Leistungen wurden erfolgreich an die Deutsche Rentenversicherung übermittelt.<br/><br/>Ein Protokoll hierfür finden Sie in den Transaktionen über das Aktionsmenü.", MsgButtons.OK, MsgIcons.WinLogo);
                        return;

                    case LBRReturnCodes.KeinCode:
                        Msg.Show("LBR-Datenübermittlung", "Übermittlungsfehler",
                            drvResult.ErrorText + "<br /><br />Wenden Sie ggfs. an den Support.", MsgButtons.OK, MsgIcons.Exclamation, MsgResult.Ok, drvResult.Exception);
                        return;

                    case LBRReturnCodes.Unbekannt:
                    case LBRReturnCodes.E84:
                    case LBRReturnCodes.E99:
                    default:
                        var RetVal = Msg.Show("LBR-Datenübermittlung", "Übermittlungsfehler"
                            , drvResult.ErrorText + "<br /><br />" + EnumFunctions.GetEnumDescription(drvResult.ReturnCode, true) + "<br/><br/>Sie können die Übermittlung nochmal versuchen. Ansonsten wird der Vorgang abgebrochen. Wenden Sie ggfs. an den Support.", MsgButtons.AbortRetryIgnore
                            , MsgIcons.Error, MsgResult.Abort, drvResult.Exception);

                        if (RetVal == MsgResult.Abort)
                        {
                            return;
                        }
                        else if (RetVal == MsgResult.Retry)
                        {
                            continue;
                        }
                        return;
                }
            }
        }

        /// <summary>
        /// Keeps only the digits and turns a German country prefix into a leading 0, then applies
        /// TrimString(40). Example: "+49 (30) 1234" gives digits 49301234 and so "0301234"; "0049
        /// 30 1234" gives the same. A null or digit-free input yields an empty string.
        /// </summary>
        private static string CreateValidNumber(string orgNumber)
        {
            var number = new string(orgNumber?.Where(Char.IsDigit).ToArray());
            string LStrName;

            if (String.IsNullOrEmpty(number))
            {
                LStrName = String.Empty;
            }
            else if (number!.StartsWith("0049"))
            {
                LStrName = "0" + number.Substring(4);
            }
            else if (number.StartsWith("49"))
            {
                LStrName = "0" + number.Substring(2);
            }
            else
            {
                LStrName = number;
            }

            return LStrName.TrimString(40);
        }

        /// <summary>
        /// Checks each precondition for an LBR transfer and collects the data; every failed check
        /// shows a message and returns null, so the caller can stop without further notice. The
        /// checks run in this order: selection, identifier, contact person, participant data, then
        /// the per-entry codes. The first incomplete entry aborts the whole transfer, so nothing is
        /// sent in part.
        /// </summary>
        public async Task<LbrSendViewModel?> CreateSendViewModel()
        {
            // Entries already sent (and not Soll) only trigger a warning; No is the default
            // answer, and anything but Yes stops.
            if (Items.Any(x => x.LbrÜbermittlungStatus.GetValueOrDefault() == LbrStatus.Übermittelt && !x.IsSoll))
            {
                if (Msg.Show("DRV-Schnittstelle", "Mehrfache Datenübertragung", "Es wurden bereits Leistungen für diesen Tn übermittelt.<br />Dieser Vorgang soll laut dem Handbuch zur LBR-Datenübermittlung nur einmal zum Ende der Maßnahme durchgeführt werden. Eine erneute elektronische Übermittlung ist, auch für Korrekturen, <u>nicht</u> vorgesehen.<br/><br/>Möchten Sie die Leistungen dennoch senden?", MsgButtons.YesNo, MsgIcons.Exclamation, MsgResult.No) != MsgResult.Yes)
                {
                    return null;
                }
            }

            // Only actual (not Soll) individual planning entries are sent, including ones already
            // transmitted when the user chose to send again.
            LbrLeistungPersonViewModel[] dfStudiumItems = Items.Where(x => x is { Art: Leistungsart.IndividuellePlanung, IsSoll: false }).ToArray();

            // All entries must belong to one participation, because the transfer data below are
            // loaded for the first entry's participation only.
            if (dfStudiumItems.Select(x => x.Teilnahme.ID).Distinct().Count() > 1)
            {
                Msg.Show("DRV-Schnittstelle", "Fehlerhafte Auswahl", "In der Liste der Leistungen sind die verschiedener Tn. Leistungen können immer nur zu einem Tn gesendet werden.<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Exclamation);
                return null;
            }

            if (!dfStudiumItems.Any())
            {
                Msg.Show("DRV-Schnittstelle", "LBR-Übermittlung", "Es gibt keine Leistungen, die nicht bereits gesendet worden sind.<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Info);
                return null;
            }

            // Institutionskennzeichen ermitteln

            string? Instituionskennzeichen = await DetermineInstitutionskennzeichenAsync();

            // The identifier must be at most nine characters and parse as int; it is then padded
            // to nine digits, e.g. 1234567 becomes 001234567.
            if (string.IsNullOrWhiteSpace(Instituionskennzeichen) || Instituionskennzeichen.Length > 9 || !int.TryParse(Instituionskennzeichen, out var institutionskennzeichen))
            {
                Msg.Show("DRV-Schnittstelle", "Fehlendes Institutionskennzeichen", "Es wurde keine gültiges Institutionskennzeichen hinterlegt.<br/><br/>Speichern Sie das Institutionskennzeichen (9 Ziffern) in den Stammdaten des aktuellen Mandanten, wenn Sie ein Institutionskennzeichen haben. Wenn Sie mehrere Institutionskennzeichen haben, dann hinterlegen Sie das Kennzeichen im zugrundeliegenden Auftrag oder im Standort des zugrundeliegenden Auftrags.<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Exclamation);
                return null;
            }

            Instituionskennzeichen = institutionskennzeichen.ToString("D9");

            #region Daten aus Ver.net laden

            await using QlDataContext db = ConnectionManager.NewDataContext(nameof(CreateSendViewModel));

            // Loading by the first entry is enough, since the check above keeps all entries in one
            // participation.
            LoadLbrDatenClass TnDaten = LoadLbrDatenClass.LoadSafe(db, dfStudiumItems.First().Teilnahme.ID);

            // Administrator ermitteln

            DateTime ToDay = DateTime.Now.Date;
            // Tomorrow is the exclusive upper limit, so an assignment that starts at any time
            // today counts as current.
            DateTime Tomorrow = ToDay.AddDays(1);

            // Takes the first employee assigned to the order as Ansprechpartner whose assignment
            // is not deleted, has a Status other than 1 and covers today, with open ends allowed.
            // Without such a person the transfer stops.
            Mitarbeiter? Administrator = db.Mitarbeiter
                .Join(db.AuftraegeZustaendigkeiten, m => (int?)m.ID, a => a.MitarbeiterID,
                    (m, a) =>
                        new
                        {
                            m,
                            a
                        })
                .Where(x => x.a.AuftragID == TnDaten.AuftragID.Value
                            && x.a.Zustaendigkeit!.InternArt == (int)Zuständigkeitsarten.Ansprechpartner
                            && x.a.TechDaten.Geloescht == false
                            && x.a.Status != 1
                            && (x.a.Zeitraum.Von == null || x.a.Zeitraum.Von.Value < Tomorrow)
                            && (x.a.Zeitraum.Bis == null || x.a.Zeitraum.Bis >= ToDay))
                .Select(x => new
                    {
                        x.m,
                        Adressen = x.m.Adressen.Where(r => r.TechDaten.Geloescht == false)
                    }
                ).FirstOrDefault()?.m;

            if (Administrator == null)
            {
                Msg.Show("DRV-Schnittstelle", "Fehlender Ansprechpartner", "Es wurde kein gültiger Ansprechpartner hinterlegt.<br/><br/>Stellen sie den bei der Anmeldung zum LBR-Verfahren angegebenen Administrator als zuständigen Ansprechpartner beim Auftrag bzw. der Maßnahme ein.<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Exclamation);
                return null;
            }

            #endregion Daten aus Ver.net laden

            //Telefonnummer (Priorität = (1) Telefon1, (2) Telefon2, (3) Mobil1)
            PersonenAdressen? AnsprechPartnerAdresse = Administrator.Adressen.Where(x => x.TechDaten.Geloescht == false).Where(x => x.Kommunikation.Telefon1 != null || x.Kommunikation.Telefon2 != null || x.Kommunikation.Mobil1 != null || x.Kommunikation.Mobil2 != null).OrderBy(x => x.IstHauptanschrift ? 1 : x.IstKorrespondenzanschrift ? 2 : 3).FirstOrDefault();
            // Addresses rank main first, then correspondence, then any other; of the best one, the
            // first filled number among Telefon1, Telefon2, Mobil1 and Mobil2 is normalised.
            var ApTelefon = CreateValidNumber(AnsprechPartnerAdresse?.Kommunikation.Telefon1 ?? AnsprechPartnerAdresse?.Kommunikation.Telefon2 ?? AnsprechPartnerAdresse?.Kommunikation.Mobil1 ?? AnsprechPartnerAdresse?.Kommunikation.Mobil2);

            //Telefaxnummer (Priorität = (1) Haupt, (2) Korrespondenz, (3) Sonstige)
            AnsprechPartnerAdresse = Administrator.Adressen.Where(x => x.TechDaten.Geloescht == false).Where(x => x.Kommunikation.Telefax != null).OrderBy(x => x.IstHauptanschrift ? 1 : x.IstKorrespondenzanschrift ? 2 : 3).FirstOrDefault();
            // CreateValidNumber turns a missing fax number into an empty string, so the fax is
            // optional.
            var ApFax = CreateValidNumber(AnsprechPartnerAdresse?.Kommunikation.Telefax);


            // Only the part matched by LBREMailREgEx is used, and only when it has at most 320
            // characters; within the best-ranked address EMail1 wins over EMail2.
            var ApEmail = Administrator.Adressen.Where(x => x.TechDaten.Geloescht == false).Where(x =>
                    x.Kommunikation.EMail1 != null && LBREMailREgEx.IsMatch(x.Kommunikation.EMail1)  && LBREMailREgEx.Match(x.Kommunikation.EMail1!).Value.Length <= 320 || // Fix für Alert-Nev-Script
                    x.Kommunikation.EMail2 != null && LBREMailREgEx.IsMatch(x.Kommunikation.EMail2) && LBREMailREgEx.Match(x.Kommunikation.EMail2!).Value.Length <= 320)
                .OrderBy(x => x.IstHauptanschrift ? 1 : x.IstKorrespondenzanschrift ? 2 : 3)
                .Select(x => new
                {
                    EMail1 = x.Kommunikation.EMail1 != null && LBREMailREgEx.Match(x.Kommunikation.EMail1).Value.Length <= 320 ? LBREMailREgEx.Match(x.Kommunikation.EMail1).Value : null, // Fix für Alert-Nev-Script
                    EMail2 = x.Kommunikation.EMail2 != null && LBREMailREgEx.Match(x.Kommunikation.EMail2).Value.Length <= 320 ? LBREMailREgEx.Match(x.Kommunikation.EMail2).Value : null // Fix für Alert-Nev-Script
                })
                .Select(x => string.IsNullOrWhiteSpace(x.EMail1) ? x.EMail2 : x.EMail1)
                .FirstOrDefault();

            // APName is the surname only, passed through TrimString(50).
            LbrSendViewModel vm = new LbrSendViewModel
            {
                Institution = Instituionskennzeichen,
                APID = Administrator.ID,
                APName = Administrator.Name.Nachname?.TrimString(50),

                // 2021-07-09: Vorschlag der DRV: Telefon-/Fax-Nr.
                APTelefon = ApTelefon,
                APFax = ApFax
            };

            if (!string.IsNullOrWhiteSpace(ApEmail)) { vm.APEMail = ApEmail; }
            else
            {
                Msg.Show("DRV-Schnittstelle", "Fehlende E-Mail-Adresse", @$"Die E-Mail-Adresse für den Ansprechpartner ""{Administrator.Name.ToString(NameType.NameFormat.VornameNachname)}"" fehlt oder ist ungültig.<br/><br/>Tragen Sie beim zuständigen Ansprechpartner unter ""Allgemeine Stammdaten""→""Adressen"" eine gültige E-Mail-Adresse ein.<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Exclamation, MsgResult.Ok);
                return null;
            }

            // Geschlecht 0 gives Herr; every other value gives Frau.
            vm.APAnrede = Administrator.Geschlecht == 0 ? "Herr" : "Frau";

            if (String.IsNullOrWhiteSpace(TnDaten.Rentenversicherungsnummer))
            {
                Msg.Show("DRV-Schnittstelle", "Fehlende RV-Nummer", @"Die Rentenversicherungsnummer (RV-Nr.) für den Tn fehlt.<br/><br/>Tragen Sie diese beim Tn unter ""Weitere Informationen""→""Sozialversicherung"" ein.<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Exclamation, MsgResult.Ok);
                return null;
            }

            // RVNummerRegEx splits the number into named groups, and TnVersNr joins them again
            // with the birth-name letter in upper case.
            Match RegexResult = LbrSendViewModel.RVNummerRegEx.Match(TnDaten.Rentenversicherungsnummer);

            if (!RegexResult.Success)
            {
                Msg.Show("DRV-Schnittstelle", "Ungültige RV-Nummer", @"Die hinterlegte Rentenversicherungsnummer ist gemäß dem Prüfverfahren ungültig.<br/><br/>Geben Sie eine gültige Rentenversicherungsnummer beim Tn unter ""Weitere Informationen""→""Sozialversicherung"" ein.<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Exclamation, MsgResult.Ok);
                return null;
            }

            vm.TnVersNr = RegexResult.Groups["BRNRAD"].Value + RegexResult.Groups["Geburtsdatum"].Value + RegexResult.Groups["AnfangGeburtsname"].Value?.ToUpper() + RegexResult.Groups["Seriennummer"].Value + RegexResult.Groups["Pruefziffer"].Value;

            // Without a stored area number, the BRNRAD group of the pension number is used.
            if (string.IsNullOrWhiteSpace(TnDaten.RvBereichsnummer))
            {
                TnDaten.RvBereichsnummer = RegexResult.Groups["BRNRAD"].Value;
            }

            // int.Parse throws for non-numeric text; a number that is not a defined RV_Träger
            // member is turned away with a message.
            vm.RVTräger = (LbrSendViewModel.RV_Träger)int.Parse(TnDaten.RvBereichsnummer);
            if (!vm.RVTräger.HasValue || !Enum.GetValues(typeof(LbrSendViewModel.RV_Träger)).OfType<LbrSendViewModel.RV_Träger>().Contains(vm.RVTräger.Value))
            {
                Msg.Show("DRV-Schnittstelle", "Ungültige RV-Nummer", @$"Die hinterlegte Rentenversicherungsnummer besitzt eine nicht registrierte Bereichsnummer.<br/><br/>Geben Sie eine gültige Rentenversicherungsnummer beim Tn unter ""Weitere Informationen""→""Sozialversicherung"" ein.<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Exclamation, MsgResult.Ok);
                return null;
            }

            if (String.IsNullOrWhiteSpace(TnDaten.RvDF))
            {
                Msg.Show("DRV-Schnittstelle", "Fehlende Durchführungsart", @"Die Angabe zur Durchführungsart der Leistung fehlt.<br/><br/>Geben Sie diese beim Tn unter ""Weitere Informationen""→""Sozialversicherung"" ein.<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Exclamation, MsgResult.Ok);
                return null;
            }

            // The stored text is parsed as int and cast straight to the enum.
            vm.DF = (LbrSendViewModel.Leistungsdurchführung)int.Parse(TnDaten.RvDF);

            if (String.IsNullOrWhiteSpace(TnDaten.RvEW))
            {
                Msg.Show("DRV-Schnittstelle", "Fehlendes Ergebnis", @"Das Ergebnis der Leistung fehlt.<br/><br/>Erfassen Sie dieses beim Tn unter ""Qualifizierung""→""Ergebnisse"".<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Exclamation, MsgResult.Ok);
                return null;
            }

            vm.EW = (LbrSendViewModel.ErgebnisLeistung)int.Parse(TnDaten.RvEW);

            if (String.IsNullOrWhiteSpace(TnDaten.RvATAD))
            {
                Msg.Show("DRV-Schnittstelle", "Fehlende Arbeitsgruppe", @"Die Arbeitsgruppe (ATAD) fehlt.<br/><br/>Erfassen Sie diese als Kennzeichen beim Tn unter ""Weitere Informationen""→""Sozialversicherung"".<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Exclamation, MsgResult.Ok);
                return null;
            }

            // ATAD must have at most four characters that parse as int and is padded to four
            // digits, e.g. 12 becomes 0012.
            if (TnDaten.RvATAD.Length > 4 || !int.TryParse(TnDaten.RvATAD, out var rvAtad))
            {
                Msg.Show("DRV-Schnittstelle", "Fehlerhafte Angabe", @"Die Arbeitsgruppe (ATAD) ist nicht im richtigen Format (4-Ziffern).<br/><br/>Erfassen Sie diese beim Tn unter ""Weitere Informationen""→""Sozialversicherung"".<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Exclamation, MsgResult.Ok);
                return null;
            }

            vm.ATAD = rvAtad.ToString("D4");

            if (String.IsNullOrWhiteSpace(TnDaten.RvMSATNR))
            {
                Msg.Show("DRV-Schnittstelle", "Fehlende Angaben", @"Die Maßnahmeart/-nummer (MSAT/NR) fehlt.<br/><br/>Erfassen Sie diese beim Tn unter ""Weitere Informationen""→""Sozialversicherung"".<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Exclamation, MsgResult.Ok);
                return null;
            }

            vm.MSNR = TnDaten.RvMSATNR;

            // MSSC is always 00, and the transfer date is today.
            vm.MSSC = "00";
            vm.Datum = DateTime.Now.Date;
            vm.TnID = LoadParameters.Tn.ID;
            vm.TnName = TnDaten.Nachname;
            vm.TnVorname = TnDaten.Vorname;

            // The first non-deleted job data row of the participant supplies the current activity,
            // whose key is required.
            Berufsdaten? Berufsdaten = db.Berufsdaten.FirstOrDefault(x => x.TeilnehmerID == LoadParameters.Tn.TeilnehmerID && x.TechDaten.Geloescht == false);
            vm.Tätigkeit = Berufsdaten?.AktTätigkeit;
            
            if (String.IsNullOrWhiteSpace(vm.Tätigkeit?.Schlüssel))
            {
                Msg.Show("DRV-Schnittstelle", "Fehlender Tätigkeitsschlüssel", @"Der aktuelle Tätigkeitsschlüssel fehlt.<br/><br/>Erfassen Sie diesen beim Tn unter ""Schule und Beruf""→""Allgemeine Angaben"".<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Exclamation, MsgResult.Ok);
                return null;
            }

            vm.TnVersNr = RegexResult.Groups["BRNRAD"].Value + RegexResult.Groups["Geburtsdatum"].Value + RegexResult.Groups["AnfangGeburtsname"].Value?.ToUpper() + RegexResult.Groups["Seriennummer"].Value + RegexResult.Groups["Pruefziffer"].Value;
            vm.Zeitraum = new ZeitraumType(TnDaten.Eintritt, TnDaten.Austritt);

            // Both the entry date and the exit date are required.
            if (TnDaten.Eintritt == null || TnDaten.Austritt == null)
            {
                Msg.Show("DRV-Schnittstelle", "Fehlender Tn-Zeitraum", "Der Teilnahmezeitraum ist nicht vollständig.<br/><br/>Öffnen gehen Sie in die Maßnahmedaten des Tn, und kontrollieren Sie die Zeitraumangaben.<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Exclamation);
                return null;
            }

            // A future exit date only warns; Abort is the default answer, and Ignore continues.
            if (TnDaten.Austritt.Value.Date > DateTime.Now.Date)
            {
                if (Msg.Show("DRV-Schnittstelle", "LBR-Datenübermittlung", "Der Tn ist laut Teilnahmezeitraum noch in der Maßnahme aktiv. Die Leistungen dürfen erst am Ende einer Maßnahme vollständig an die DRV übertragen werden. Sie können diese Meldung ignorieren. Ggfs. können dann aber keine weiteren Leistungen an die DRV gesendet werden.", MsgButtons.AbortIgnore, MsgIcons.Exclamation, MsgResult.Abort) == MsgResult.Abort)
                {
                    return null;
                }
            }

            // Both lists are emptied, so the model holds only what this run adds.
            vm.CombinedLeistungen.Clear();
            vm.Leistungen.Clear();

            // One open bucket per base code pattern; full buckets move on to CombinedLeistungen.
            var combineDictionary = new Dictionary<string, LbrCombinedLeistungViewModel>();

            foreach (LbrLeistungPersonViewModel? vmItem in dfStudiumItems)
            {
                string?
                    combinePattern = vmItem.CombineLbrCodePattern; // Keinesfalls ein Duration-Code mit anhängen, nur der Grund-Code gemäß der Übermittlungshilfe

                // An entry without a pattern or a full code aborts the whole transfer, and the
                // message lists every missing field found for that entry.
                if (null == combinePattern || string.IsNullOrWhiteSpace(vmItem.FullLbrCode))
                {
                    var errors = new List<string>();

                    if (string.IsNullOrWhiteSpace(vmItem.LbrCode))
                    {
                        errors.Add("Der LBR-Grundcode fehlt.");
                    }

                    if (vmItem.LbrDauer == null)
                    {
                        errors.Add("Die LBR-Dauer fehlt.");
                    }

                    if (vmItem.LbrAnzahl == null)
                    {
                        errors.Add("Die Anzahl fehlt.");
                    }
                    else if (vmItem.LbrAnzahl == 0d)
                    {
                        errors.Add("Die Anzahl ist 0.");
                    }

                    if (vmItem.LbrArt == null)
                    {
                        errors.Add("Die LBR-Art fehlt.");
                    }

                    if (string.IsNullOrWhiteSpace(vmItem.FullLbrCode))
                    {
                        errors.Add("Der vollständige LBR-Code fehlt.");
                    }

                    // Name and period are HTML-encoded because the message text is HTML.
                    string itemBezeichnung = WebUtility.HtmlEncode(vmItem.Bezeichnung);
                    string itemZeitraum = WebUtility.HtmlEncode(vmItem.ZeitraumAnzeige);

                    Msg.Show("DRV-Schnittstelle", "Unvollständige LBR-Angaben", $"Die Leistung \"{itemBezeichnung}\" (ID: {vmItem.Id}, Zeitraum: {itemZeitraum}) kann nicht übermittelt werden.<br/><br/>" + string.Join("<br/>", errors) + "<br/><br/>Bitte korrigieren Sie die Angaben in der Leistungserfassung und starten Sie die Übermittlung erneut.<br/><br/>Der Vorgang wird abgebrochen. Es werden keine Leistungen übermittelt.", MsgButtons.OK, MsgIcons.Exclamation, MsgResult.Ok);
                    return null;
                }

                vm.Leistungen.Add(vmItem);

                if (!combineDictionary.ContainsKey(combinePattern))
                {
                    combineDictionary.Add(combinePattern, new LbrCombinedLeistungViewModel());
                }

                // A bucket holds at most 999 units: when adding the entry would go past that, the
                // open bucket is stored and a new one is started. Example for one pattern with
                // counts 600, 300 and 200: 600 and 300 share a bucket (900), 200 would make 1100,
                // so the 900 bucket is stored and 200 opens a new one.
                var actanzahl = combineDictionary[combinePattern]!.LbrAnzahl;
                if (actanzahl + vmItem.LbrAnzahl > 999) //Neuer CombinedVm muss erstellt werden, da der alte voll ist.
                {
                    vm.CombinedLeistungen.Add(combineDictionary[combinePattern]);
                    combineDictionary[combinePattern] = new LbrCombinedLeistungViewModel();
                }

                combineDictionary[combinePattern].Add(vmItem);
            }

            // The buckets still open are appended after the full ones.
            foreach (var item in combineDictionary.Values)
            {
                vm.CombinedLeistungen.Add(item);
            }

            combineDictionary.Clear();

            return vm;
        }

        /// <summary>
        /// Looks up a non-deleted, non-blank Institutionskennzeichen reference number in three
        /// places and stops at the first hit: the participation's order (Id 0 when there is none),
        /// that order's current location address, then the current client firm. Returns null when
        /// none is found.
        /// </summary>
        private async Task<string> DetermineInstitutionskennzeichenAsync()
        {
            await using QlDataContext? db = ConnectionManager.NewDataContext(nameof(DetermineInstitutionskennzeichenAsync));

            int ActAuftragId = LoadParameters.Tn.AuftragID ?? 0;

            IQueryable<Referenznummern> BaseQuery = db.Referenznummern.Where(x => x.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.Institutionskennzeichen /* ReferenzArtEnum.LBR_Instituionskennzeichen */ && x.TechDaten.Geloescht == false && x.Wert != null && x.Wert.Trim() != String.Empty);
            var ReturnValue = await BaseQuery.Where(x => x.AuftragID.HasValue && x.AuftragID.Value == ActAuftragId).Select(x => x.Wert).FirstOrDefaultAsync();

            if (String.IsNullOrEmpty(ReturnValue))
            {
                int? AuftragStandortId = await AufträgeManager.GetCurrentStandortAddressId(ActAuftragId);

                if (AuftragStandortId != null)
                {
                    ReturnValue = await BaseQuery.Where(x => x.AdresseID.HasValue && x.AdresseID.Value == AuftragStandortId.Value).Select(x => x.Wert).FirstOrDefaultAsync();
                }
            }

            if (String.IsNullOrEmpty(ReturnValue))
            {
                ReturnValue = await BaseQuery.Where(x => x.FirmaID.HasValue && x.FirmaID.Value == IdentityManager.ClientId).Select(x => x.Wert).FirstOrDefaultAsync();
            }

            return ReturnValue;
        }

        #endregion Transfer an DRV

        #region Grid Layout Id

        /// <summary>
        /// Keeps separate grid layouts for single and multi participation mode, since only multi
        /// mode shows the participation rows.
        /// </summary>
        public string GridSettingsName => "leistungenPage[person,LBR," + (IsMultipleTnMode ? "MultiTn" : "SingleTn") + "]";

        #endregion

        /// <summary>
        /// Shows the allowed LBR kinds of an LbrLeistung: its own groups, with Andere_Leistung_MN
        /// in front when other groups are allowed, or only Systemfehler_KA_EB when the value is
        /// null or lists no groups.
        /// </summary>
        public static Raldero.Components.Converters.OneWayValueConverter LbrGruppenConverter = new OneWayValueConverter((value, parameter) =>
        {
            var gruppen = value != null && ((LbrLeistung)value).Gruppen.Any()
                ? ((LbrLeistung)value).AllowOtherGroups
                    ? new[] { LbrArten.Andere_Leistung_MN }.Concat(((LbrLeistung)value).Gruppen)
                    : ((LbrLeistung)value).Gruppen
                : new[] { LbrArten.Systemfehler_KA_EB }.Concat(Enumerable.Empty<LbrArten>());

            // Each kind is shown by the Name of its Display2Attribute, taken by index, so every
            // listed LbrArten member needs that attribute. The names are joined with line breaks,
            // e.g. two kinds give two lines.
            return gruppen.Select(x => (((Display2Attribute)typeof(LbrArten).GetField(x.ToString())?.GetCustomAttributes(typeof(Display2Attribute), false)[0])!).Name)
                .Aggregate(new StringBuilder(), (sb, s) =>
                {
                    if (sb.Length > 0)
                    {
                        sb.AppendLine();
                    }

                    sb.Append(s);
                    return sb;
                }, sb => sb.ToString());
        });
    }
}
