/*
 * Drives the medication list of the active registration. On the first load, LoadData creates
 * MedikationenDataViewModel with a controller for that registration. On later loads it only
 * switches the existing controller to the current registration, then lets Data load. Add, edit and
 * delete reach Data through one string-keyed RelayCommand, which both menus share. For printing,
 * the class supplies a navigation-property tree, accommodation variables per participant, and list
 * rows whose doctor names and addresses come from one batched query on company addresses. The
 * static helpers need no instance, so callers can build the same tree, variables and stored-entity
 * rows without this view.
 */
using Microsoft.EntityFrameworkCore;
using Qlife.Infrastructure;
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Infrastructure.Messages;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using Priletra.life.Content.Doku.ViewModels;
using Priletra.life.Content.Personen.Medikation.Controller;
using Priletra.life.Content.Personen.Medikation.Models;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Printing;
using System.Collections;
using System.Linq;
using Raldero.Infrastructure.ActionMenu;
using static Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider;

namespace Priletra.life.Content.Personen.Medikation.ViewModels
{

    public class MedikationenViewModel : NavigationAwareDataViewModelBase, ISupportsActionMenu, ISupportPrinting, ISupportsTagsList
    {
        public PrintDocument PrintDocument { get; set; } = PrintDocument.Medikation;

        public PrintDataTypes PrintDataType { get; set; } = PrintDataTypes.Person;

        /// <summary>
        /// Filled on the first menu request and then reused, so both menus share the same item
        /// objects.
        /// </summary>
        private ActionItemBase[]? ActionItems;

        public MedikationenViewModel()
        {
            ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
        }

        public MedikationenDataViewModel Data
        {
            get { return GetValue<MedikationenDataViewModel>(); }
            set { SetValue(value); }
        }

        public IEnumerable FilteredItems
        {
            get { return GetValue<IEnumerable>(); }
            set { SetValue(value); }
        }

        public RelayCommand<string> ActionCommand { get; }
        /// <summary>
        /// Parameters are the strings bound in GetActionItems. Any other value throws, although
        /// CanExecute already returns false for it, which keeps the command disabled.
        /// </summary>
        private void ActionCommandExecuted(string? actionName)
        {
            switch (actionName)
            {
                case "ADD":
                    Data.StartAdd();
                    break;

                case "EDIT":
                    Data.StartEdit();
                    break;

                case "DELETE":
                    Data.StartDelete();
                    break;

                default:
                    throw new ArgumentException($"Parameter '{actionName}' not supported!");
            }
        }
        /// <summary>
        /// EDIT needs one current item, while DELETE works on the whole multi-selection. For
        /// example, three selected rows enable DELETE but leave EDIT depending on SelectedItem.
        /// </summary>
        private bool ActionCommandCanExecute(string? actionName)
        {
            switch (actionName)
            {
                case "ADD": return true;
                case "EDIT": return Data.SelectedItem is not null;
                case "DELETE": return Data.SelectedItems.Any();

                default: return false;
            }
        }


        public override void LoadData(LoadEventMessage data)
        {
            SetBusy("Ansicht wird vorbereitet...");

            // Read on every load, so switching participants makes the list follow the current
            // registration.
            var trn = MainModule.TeilnehmerOperations.GetActiveRegistration();
            if (Data is null)
            {
                // DialogService is passed as a lambda, so the controller reads the current value
                // each time it needs it, not the value present at construction.
                Data = new MedikationenDataViewModel(this, new MedikationenDataController(trn, () => DialogService));
            }
            else
            {
                // Keeps the same Data instance and its bindings; only the participant behind the
                // controller changes.
                Data.Controller.ActivateTn(trn);
            }

            Data.LoadData(data);
        }
        public override bool LoadDataRequested(LoadEventMessage data) => true;
        public override bool SaveDataRequested(SaveEventMessage data) => true;
        /// <summary>
        /// Saving is delegated entirely to Data, and its result is returned.
        /// </summary>
        public override bool SaveData(SaveEventMessage data) => Data.SaveData(data);

        /// <summary>
        /// Uses the null-coalescing assignment idiom: the first call builds and stores the array,
        /// and later calls return that same array.
        /// </summary>
        private ActionItemBase[] GetActionItems() => ActionItems ?? (
            ActionItems =
            [
                new ActionItem("Medikation hinzufügen...", ActionIcons.AddIcon, ActionCommand, "ADD"),
                new ActionItem("Medikation bearbeiten...", ActionIcons.Edit, ActionCommand, "EDIT"),
                new ActionSeparatorItem(),
                new ActionItem("Medikationen löschen...", ActionIcons.Delete, ActionCommand, "DELETE")
            ]);

        public ActionItemBase[]? ActionMenuItems => GetActionItems();
        public ActionItemBase[]? ContextMenuItems => GetContextMenu();

        /// <summary>
        /// Prepend yields a new sequence, so the cached action array stays without a header. The
        /// context menu gets a fresh array with the default header first on every call.
        /// </summary>
        private ActionItemBase[]? GetContextMenu() => GetActionItems().Prepend(ActionHeaderItem.CreateDefaultHeader()).ToArray();

        public Action<ISupportsActionMenu> UpdateActionMenuItems
        {
            // Forwards to the navigation view model's delegate. The cast throws if that view model
            // does not implement ISupportsActionMenu.
            get { return ((ISupportsActionMenu)NavigationViewModel).UpdateActionMenuItems; }
            set { throw new NotSupportedException("Setter isn't supported!"); }
        }

        public int? PrintSubId { get; set; }

        public bool OneTimeDefinitionRequest { get; set; }
        public bool IsExport { get; set; }

        public NavigationProperties GetPrintNavigationParameter() => GetMedikationPrintNavigationParameter();
        /// <summary>
        /// Both doctor branches get the same nodes: Adresse, with Anschrift added as its sibling
        /// and Kommunikation added to that, plus Name and Firmenname. These names match the nested
        /// objects of the rows built in GetPrintDataAsync.
        /// </summary>
        public static NavigationProperties GetMedikationPrintNavigationParameter()
        {
            NavigationProperties retval = new NavigationProperties("Medikation", "", null);
            NavigationProperties anprVerordnungArzt = retval.Add("VerordnungArzt");
            anprVerordnungArzt.Add("Adresse").AddSibling("Anschrift").Add("Kommunikation");
            anprVerordnungArzt.Add("Name");
            anprVerordnungArzt.Add("Firmenname");

            NavigationProperties anprAbsetzungArzt = retval.Add("AbsetzungArzt");
            anprAbsetzungArzt.Add("Adresse").AddSibling("Anschrift").Add("Kommunikation");
            anprAbsetzungArzt.Add("Name");
            anprAbsetzungArzt.Add("Firmenname");

            return retval;
        }

        /// <summary>
        /// Print rows for stored medication entries (the info page's Medikationsblatt). The doctors'
        /// address IDs name company addresses: the address and its company's names are loaded in
        /// one query; a doctor whose address is not found stays empty.
        /// </summary>
        public static List<MedikamentPrintModel> GetMedikationPrintModelsFromDbItems(IEnumerable<Priletra.life.data.EntityClasses.MedDatMedikation> items)
        {
            // Materialised once, because the sequence is read three times below.
            var meds = items.ToArray();
            // Collects ids from both roles, drops nulls and removes duplicates. For example,
            // prescribing ids [5, null] and withdrawal ids [5, 7] give [5, 7].
            var adressIds = meds.Select(m => m.VerordnungArztAdressID).Concat(meds.Select(m => m.AbsetzungArztAdressID)).OfType<int>().Distinct().ToArray();
            using var dbContext = ConnectionManager.NewDataContext(nameof(GetMedikationPrintModelsFromDbItems));
            // AsNoTracking keeps the read-only lookup out of change tracking. Contains on the id
            // array becomes a single IN query, so all doctors load in one round trip.
            var aerzte = dbContext.FirmenAdressen.AsNoTracking().Where(a => adressIds.Contains(a.ID))
                .Select(a => new { a.ID, a.Firma.Name, a.Firma.Firmenname, a.Anschrift, a.Kommunikation }).ToDictionary(a => a.ID);
            // Returns null both for a missing id and for an id whose address was not found.
            ArztPrintModel? Arzt(int? id) => id is int i && aerzte.TryGetValue(i, out var a) ? new ArztPrintModel(a.Name, a.Firmenname, a.Anschrift, a.Kommunikation) : null;

            // Bedarfsmedikation prints "Ja" or stays empty. IstAbgesetzt compares only the date
            // part, so a withdrawal at 14:00 today counts as withdrawn, because the date equals
            // today.
            return meds.Select(m => new MedikamentPrintModel
            {
                ID = m.ID,
                Medikament = m.Medikament,
                Depotpraeparat = m.Depotpraeparat,
                Darreichungsform = m.Darreichungsform,
                VerordnetAm = m.VerordnetAm,
                VerordnungArzt = Arzt(m.VerordnungArztAdressID),
                DosisF = m.DosisF,
                DosisM = m.DosisM,
                DosisA = m.DosisA,
                DosisN = m.DosisN,
                Bemerkungen = m.Bemerkungen,
                Bedarfsmedikation = m.Bedarfsmedikation ? "Ja" : null,
                AbsetzungAm = m.AbsetzungAm,
                AbsetzungArzt = Arzt(m.AbsetzungArztAdressID),
                IstAbgesetzt = m.AbsetzungAm.HasValue && m.AbsetzungAm.Value.Date <= DateTime.Today,
                PZN = m.PZN
            }).ToList();
        }

        /// <summary>
        /// Uses the participant currently set on the controller, so the variables follow the last
        /// ActivateTn or construction.
        /// </summary>
        public Dictionary<string, object?> GetPrintVariables() => GetMedikationPrintVariables(Data.Controller.Tn.TeilnehmerID);
        /// <summary>
        /// Always returns the same five keys. Real values come from the participant's info row, and
        /// empty strings are used when there is no id or no row, so a template never finds a key
        /// missing.
        /// </summary>
        public static Dictionary<string, object?> GetMedikationPrintVariables(int? teilnehmerId)
        {
            Dictionary<string, object?> myVariables = new Dictionary<string, object?>();

            if (teilnehmerId is not null)
            {
                using (var dbContext = ConnectionManager.NewDataContext(nameof(GetMedikationPrintVariables)))
                {
                    // SingleOrDefault returns null when no row matches and throws when the
                    // participant has more than one info row.
                    var unterbringungInfos = dbContext.TeilnehmerInfos.AsNoTracking()
                            .Where(x => x.TeilnehmerID == teilnehmerId)
                            .Select(x => new { x.UnterbringungEinheit, x.UnterbringungGruppenleiter, x.UnterbringungHaus, x.Unterbringungseinrichtung.Anzeigename, x.Unterbringungsform, x.UnterbringungZimmer })
                            .SingleOrDefault();

                    if (unterbringungInfos is not null)
                    {
                        myVariables.Add("Unterbringung.Einheit", unterbringungInfos.UnterbringungEinheit);
                        myVariables.Add("Unterbringung.Gruppenleiter", unterbringungInfos.UnterbringungGruppenleiter);
                        myVariables.Add("Unterbringung.Haus", unterbringungInfos.UnterbringungHaus);
                        myVariables.Add("Unterbringung.Einrichtung", unterbringungInfos.Anzeigename);
                        myVariables.Add("Unterbringung.Zimmer", unterbringungInfos.UnterbringungZimmer);

                        // Returns early with the loaded values, which may themselves be null, and
                        // skips the empty defaults below.
                        return myVariables;
                    }
                }
            }

            myVariables.Add("Unterbringung.Einheit", "");
            myVariables.Add("Unterbringung.Gruppenleiter", "");
            myVariables.Add("Unterbringung.Haus", "");
            myVariables.Add("Unterbringung.Einrichtung", "");
            myVariables.Add("Unterbringung.Zimmer", "");

            return myVariables;
        }

        /// <summary>
        /// Returns a deferred projection of anonymous objects. It is evaluated whenever the printer
        /// enumerates it, after the context is already disposed. This works because it reads only
        /// meds and the materialised dictionary. Each enumeration builds new AdressenPrintModel
        /// objects. PZN sits inside VerordnungArzt, not at the row's top level.
        /// </summary>
        public async Task<object?> GetPrintDataAsync()
        {
            // Every entry of the list is printed once, with or without a doctor.
            var meds = Data.Items.ToArray();

            // Doctor ids from both roles, without duplicates, used to load names and addresses in
            // one query instead of one per entry. They are keys of the doctors' addresses.
            var arztIds = meds.SelectNotNullTyped(i => i.VerordnungArztAdressId!).Concat(meds.SelectNotNullTyped(i => i.AbsetzungArztAdressId!)).Distinct().ToArray();

            // Disposed asynchronously when the method returns. ToDictionaryAsync has already
            // loaded everything the result needs.
            await using var dbContext = ConnectionManager.NewDataContext();
            

            // The name is the company's whose address was chosen.
            var Arztinfos = await dbContext.FirmenAdressen.AsNoTracking().Where(i => arztIds.Contains(i.ID))
                .Select(i => new { i.ID, i.Firma.Name, i.Firma.Firmenname, i.Anschrift, i.Kommunikation })
                .ToDictionaryAsync(i => i.ID);

            // Each doctor lookup first checks arztIds; -1 stands for a missing id so Contains
            // fails and no name and an empty address are used. The dictionary indexers still
            // throw if a listed address no longer exists.
            return meds.Select(med => new
            {
                med.AbsetzungAm,
                med.AbsetzungArztAdressId,
                med.Bedarfsmedikation,
                med.Darreichungsform,
                med.Depotpräparat,
                med.DosisAbends,
                med.DosisFrüh,
                med.DosisMittags,
                med.DosisNachts,
                med.Medikament,
                med.VerordnetAm,
                med.VerordnungArztAdressId,
                VerordnungArzt = new
                {
                    PZN = med.PZN,
                    Anzeigename = med.VerordnungArztAnzeigename,
                    Name = arztIds.Contains(med.VerordnungArztAdressId ?? -1) ? Arztinfos[med.VerordnungArztAdressId!.Value].Name : null,
                    Firmenname = arztIds.Contains((med.VerordnungArztAdressId ?? -1)) ? Arztinfos[med.VerordnungArztAdressId!.Value].Firmenname : null,
                    Adresse = new AdressenPrintModel((arztIds.Contains((med.VerordnungArztAdressId ?? -1))) ? Arztinfos[med.VerordnungArztAdressId!.Value].Anschrift : new AdressenType(), arztIds.Contains((med.VerordnungArztAdressId ?? -1)) ? Arztinfos[med.VerordnungArztAdressId!.Value].Kommunikation : new KommunikationType())
                },
                AbsetzungArzt = new
                {
                    Anzeigename = med.AbsetzungArztAnzeigename,
                    Name = arztIds.Contains(med.AbsetzungArztAdressId ?? -1) ? Arztinfos[med.AbsetzungArztAdressId!.Value].Name : null,
                    Firmenname = arztIds.Contains((med.AbsetzungArztAdressId ?? -1)) ? Arztinfos[med.AbsetzungArztAdressId!.Value].Firmenname : null,
                    Adresse = new AdressenPrintModel((arztIds.Contains((med.AbsetzungArztAdressId ?? -1))) ? Arztinfos[med.AbsetzungArztAdressId!.Value].Anschrift : new AdressenType(), arztIds.Contains((med.AbsetzungArztAdressId ?? -1)) ? Arztinfos[med.AbsetzungArztAdressId!.Value].Kommunikation : new KommunikationType())
                }
            });
        }

        public void BeforeDesignExecute(object? sender, BeforeDesignEventArgs e) { }
        /// <summary>
        /// No work is needed before printing, so an already completed task is returned.
        /// </summary>
        public Task BeforePrintExecute(object? sender, BeforePrintEventArgs e) => Task.CompletedTask;
        public void AfterPrintExecute(object? sender, AfterPrintEventArgs e) { }
        public void PrintFinished(object? sender, EventArgs e) { }

        #region ISupportsTagsList Interface

        /// <summary>
        /// The getter tolerates a missing Data and then returns null. The setter needs Data, which
        /// exists only after the first LoadData.
        /// </summary>
        public CategoryDisplayViewModel[] AvailableTags
        {
            get { return Data?.AvailableTags; }
            set { Data.AvailableTags = value; }
        }
        #endregion ISupportsTagsList Interface
    }
}
