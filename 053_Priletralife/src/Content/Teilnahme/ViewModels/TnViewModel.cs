/*
 * Loads one participation record for display, edits, the action menu and printing, and presents it
 * as a participant or an employment relationship depending on IstTeilnehmer. LoadData reads the id
 * from the navigation parameter, sets the busy indicator and starts a background load. That load
 * reads the row, its order and its non-deleted stages, inserts a default stage when there is none,
 * and passes the assembled TeilnahmeViewModel to LoadDataEnded. LoadDataEnded stores it in Tn,
 * refreshes the captions and action menu, and clears the busy state. Every print entry point calls
 * DiscoverPrintDocument first, so printing needs Tn to be loaded.
 */
using evrilix.Reporting;
using DevExpress.Xpf.Core;

using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.Personen.SchuleBeruf.ViewModels;
using Priletra.life.Content.Personen.Teilnahme.Models;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Pages.Teilnehmer.TnVerlauf;
using Priletra.life.Printing;
using Priletra.life.Printing.PrintModels;
using Ql;
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.MenuBands;
using Raldero.Infrastructure.Messages;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life.Content.Teilnahme.ViewModels
{
    public class TnViewModel : NavigationAwareDataViewModelBase, ISupportsActionMenu, ISupportPrinting
    {
        /// <summary>
        /// Taken from the navigation parameter in LoadData and used as the key by every query in
        /// LoadDataCoreAsync; zero means no record to load.
        /// </summary>
        private int CurrentTnId;

        public const string ViewPermissionId = "600C8679-7CB1-4784-926D-1489D15C0E74";
        public const string EditAbschnittViewPermissionId = "96214636-9D86-4BC5-AED4-148A4FDBA6F6";
        public const string DeleteAbschnittViewPermissionId = "920F07E9-2AE3-4165-9294-8384BF723B80";
        public const string ChangeAbschnittViewPermissionId = "69064429-D19B-4A60-B0C5-76A9FA9860B2";

        #region [ PublicProperties ]
        #endregion

        #region [ PrivateProperties ]

        /// <summary>
        /// Default only; DiscoverPrintDocument overwrites it from Tn before any print, variable or
        /// navigation request is answered.
        /// </summary>
        public Raldero.Types.Enums.PrintDocument PrintDocument { get; set; } = Raldero.Types.Enums.PrintDocument.Teilnahme;
        public PrintDataTypes PrintDataType { get; set; } = PrintDataTypes.Teilnahme;

        #endregion

        #region [ Constructors / Destructor ]

        public TnViewModel()
        {
            // One command serves all action items: each item passes its own lambda as the
            // parameter, and a null action is ignored.
            ProxyCommand = new RelayCommand<Action>(ProxyCommandExecuted);
        }

        private void ProxyCommandExecuted(Action action)
        {
            action?.Invoke();
        }

        public RelayCommand<Action> ProxyCommand { get; set; }

        #endregion

        #region [ RibbonProperties ]

        #endregion

        #region [ PublicMethods ]

        /// <summary>
        /// Gets or sets <see cref="Tn"/>
        /// </summary>
        public TeilnahmeViewModel Tn
        {
            get => GetValue<TeilnahmeViewModel>();
            // Passing TnChanged makes Caption and CaptionDescription, which are computed from Tn,
            // notify the view whenever a new value is assigned.
            set => SetValue(value, TnChanged);
        }

        private void TnChanged()
        {
            RaisePropertiesChanged(nameof(Caption), nameof(CaptionDescription));
        }

        public string Caption
        {
            get
            {
                // A null Tn (before the first load finishes) makes the nullable pattern hit the
                // null arm, so the view shows the loading text.
                return Tn?.IstTeilnehmer switch
                {
                    true => "Ausgewählte Teilnahme",
                    false => "Infos zum Arbeitsverhältnis",
                    null => "wird geladen...",
                };
            }
        }
        public string CaptionDescription
        {
            get
            {
                return Tn?.IstTeilnehmer switch
                {
                    true => "Hier finden Sie die Stammdaten der aktuell geöffneten Teilnahme. Im Personeninfo-Bereich des Menübands können Sie diese ändern, sofern mehrere Teilnahmen gebucht sind.",
                    false => "Hier finden Sie die Stammdaten zum aktuellen Arbeitsverhältnis.",
                    null => "wird geladen...",
                };
            }
        }

        /// <summary>
        /// Throws when the navigation parameter is not a TnPageViewModel; an id of 0 returns before
        /// the busy state is set, so no load starts and Tn keeps its previous value.
        /// </summary>
        public override void LoadData(LoadEventMessage data)
        {
            var param = NavigationParameter as TnPageViewModel;
            if (param == null)
            {
                throw new ArgumentException($"TnId must be set as {nameof(NavigationParameter)}.");
            }

            this.CurrentTnId = param.TnId;

            if (this.CurrentTnId == 0)
            {
                return;
            }

            SetBusy("Teilnahmedaten werden abgerufen...");
            // Not awaited: LoadData returns immediately and the data arrives later through
            // LoadDataEnded, which also clears the busy state set just above.
            LoadDataAsync(LoadDataEnded);
        }

        /// <summary>
        /// Runs as async void, so exceptions thrown here (deleted record, missing row) are not
        /// returned to LoadData; on an exception the busy indicator is cleared here and the
        /// exception is rethrown to the application's error handler.
        /// </summary>
        private async void LoadDataAsync(Action<TeilnahmeViewModel> callback)
        {
            try
            {
                await LoadDataCoreAsync(callback);
            }
            catch
            {
                ClearBusy();
                throw;
            }
        }

        private async Task LoadDataCoreAsync(Action<TeilnahmeViewModel> callback)
        {
            // A fresh context per load, disposed when the method ends, which is after the callback
            // and after any default stage was saved.
            await using var db = ConnectionManager.NewDataContext();

            // SingleAsync throws if no row or several rows match the id; AsNoTracking keeps these
            // entities out of the context that AddDefaultAbschnittAsync later saves through.
            var tn = await db.Teilnahmeverlauf
                    .AsNoTracking()
                    .Include(t => t.Teilnehmer)
                    .Include(t => t.Auftrag)
                    .Include(t => t.Maßnahmedaten)
                    .SingleAsync(x => x.ID == CurrentTnId);
            // A soft-deleted record stops the load here; the exception reaches LoadDataAsync,
            // which clears the busy state and rethrows it.
            if (tn.TechDaten.Geloescht)
            {
                throw new EntityDeletedException();
            }

            Auftraege? auftrag = null;
            // Stays null when the record has no order; otherwise the order is read with its
            // stages, and SingleAsync throws if that order row is missing.
            if (tn.AuftragID.HasValue)
            {
                auftrag = await db.Auftraege
                    .AsNoTracking()
                    .Include(a => a.Stufen)
                    .SingleAsync(x => x.ID == tn.AuftragID);
            }

            // Only stages whose soft-delete flag is false count, so a record whose stages are all
            // deleted also gets a default stage.
            List<TeilnahmeverlaufsStufen> tnA = await db.TeilnahmeverlaufsStufen
                .AsNoTracking()
                .Include(s => s.Auftragsstufe)
                .Where(x => x.TeilnahmeverlaufID == CurrentTnId && x.TechDaten.Geloescht == false)
                .ToListAsync();

            // Loading therefore can write to the database: it guarantees at least one stage in the
            // list handed to TeilnahmeViewModel.
            if (tnA.Count == 0)
            {
                await AddDefaultAbschnittAsync(db, tn, tnA);
            }

            // A missing TeilnehmerID is passed as 0.
            var schul = BamfAnmeldedatenPage.LoadSchuldaten(db, tn.TeilnehmerID ?? 0);
            var tnm = new TeilnahmeViewModel(tn, [.. tnA], auftrag);
            tnm.Schulisch = new SchuldatenViewModel(schul);

            callback?.Invoke(tnm);
        }

        /// <summary>
        /// Creates a stage whose planned period copies FoerderZeitraum and whose real period copies
        /// Zeitraum, with status Geplant. It links the stage to the earliest non-deleted order
        /// stage, but only if the order uses stages; otherwise it records "Teilnahme" as the reason
        /// for having no stage. For example, order stages with IDs 7 and 9, where 9 starts earlier,
        /// give ID 9; with equal start dates, ID 7 wins through ThenBy. The new row is saved at
        /// once and appended to the caller's list, so no second query is needed.
        /// </summary>
        private async Task AddDefaultAbschnittAsync(QlDataContext db, Teilnahmeverlauf tn, List<TeilnahmeverlaufsStufen> abschnitte)
        {
            var newItem = new TeilnahmeverlaufsStufen
            {
                GeplanterZeitraum = new data.ValueTypeClasses.ZeitraumType(tn.FoerderZeitraum),
                RealerZeitraum = new data.ValueTypeClasses.ZeitraumType(tn.Zeitraum),
                TeilnahmeverlaufID = tn.ID,
                Status = (int)data.ValueTypeClasses.StufenStatus.Geplant,
            };

            var auftragsStufe = await db.AuftraegeStufen
                .AsNoTracking()
                .Where(x => x.AuftraegeID == tn.AuftragID && x.Auftrag.VerwendetStufen && !x.TechDaten.Geloescht)
                .OrderBy(x => x.Zeitraum.Von)
                .ThenBy(x => x.ID)
                .FirstOrDefaultAsync();

            if (auftragsStufe != null)
            {

                newItem.AuftraegeStufenID = auftragsStufe.ID;
            }
            else
            {
                newItem.GrundKeineStufe = "Teilnahme";
            }
            // Only AuftraegeStufenID is set on the new item; its Auftragsstufe navigation is not
            // populated as it is for the stages from the Include query.
            db.TeilnahmeverlaufsStufen.Add(newItem);
            await db.SaveChangesAsync();

            abschnitte.Add(newItem);
        }

        /// <summary>
        /// Tn is assigned before the menu refresh because ActionMenuItems reads Tn.IstTeilnehmer to
        /// choose its entries.
        /// </summary>
        private void LoadDataEnded(TeilnahmeViewModel tn)
        {
            Tn = tn;
            (NavigationViewModel as ISupportsActionMenu).UpdateActionMenuItems(this);
            ClearBusy();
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
            // Delegates to the loaded view model; with nothing loaded, saving reports success.
            return Tn?.UpdateItem() ?? true;
        }
        #endregion


        #region [IBarMenuItems]

        public ActionItemBase[] ActionMenuItems
        {
            get
            {

                // With Tn still null, the participant entries are shown; the lambdas read Tn when
                // clicked, so they act on whatever record is loaded at that moment.
                if (Tn?.IstTeilnehmer ?? true)
                {
                    return new ActionItemBase[] {
                    new ActionItem("Teilnahme-Assistent starten",                   "magic-wand-small", ProxyCommand, () => Tn?.StartMnWizardCommand.Execute(null)),
                    new ActionItem("Abschnittswechsel durchführen",                 "magic-wand-small", ProxyCommand, () => Tn?.AbschnittwechselCommand.Execute(null))
                    };

                }
                else
                {
                    return new ActionItemBase[] {
                    new ActionItem("Assistent für das Arbeitsverhältnis starten",                   "magic-wand-small", ProxyCommand, () => Tn?.StartMaWizardCommand.Execute(null)),
                    };
                }

            }
        }

        public ActionItemBase[] ContextMenuItems { get; }

        public Action<ISupportsActionMenu> UpdateActionMenuItems { get; set; }

        #endregion

        #region [ Printing ]

        public int? PrintSubId { get; set; }
        public bool OneTimeDefinitionRequest { get; set; }
        public bool IsExport { get; set; }

        /// <summary>
        /// Builds the report's navigation tree. Its root entity name is "Teilnahme" or
        /// "Arbeitsverhältnis", depending on the PrintDocument just set by DiscoverPrintDocument;
        /// any other value throws ArgumentOutOfRangeException.
        /// </summary>
        public EntityDataProvider.NavigationProperties GetPrintNavigationParameter()
        {
            DiscoverPrintDocument();
            string entity = PrintDocument switch
            {
                Raldero.Types.Enums.PrintDocument.Teilnahme => "Teilnahme",
                Raldero.Types.Enums.PrintDocument.AgH => "Arbeitsverhältnis",
                _ => throw new ArgumentOutOfRangeException(),
            };
            EntityDataProvider.NavigationProperties navi = new(entity);
            // The person node is exposed under the alias "Sd"; the three address groups below it
            // each receive the same Anschrift, Land and Bundesland entries.
            var navPerson = navi.Add("Person", Alias: "Sd");
            navPerson.Add(nameof(PersonPrintModel.Adressen))
                .AddSibling(nameof(AdressePrintModel.Anschrift))
                .AddSibling(nameof(AdressePrintModel.Land))
                .AddSibling(nameof(AdressePrintModel.Bundesland));
            navPerson.Add(nameof(PersonPrintModel.HA))
                .AddSibling(nameof(AdressePrintModel.Anschrift))
                .AddSibling(nameof(AdressePrintModel.Land))
                .AddSibling(nameof(AdressePrintModel.Bundesland));
            navPerson.Add(nameof(PersonPrintModel.KA))
                .AddSibling(nameof(AdressePrintModel.Anschrift))
                .AddSibling(nameof(AdressePrintModel.Land))
                .AddSibling(nameof(AdressePrintModel.Bundesland));
            navPerson.Add(nameof(PersonPrintModel.Referenznummer), Alias: "RefNr");
            navPerson.Add(nameof(PersonPrintModel.Referenznummern));
            navPerson.Add(nameof(PersonPrintModel.Staatsangehörigkeiten))
                .AddSibling(nameof(StaatsangehoerigkeitPrintModel.Land));

            // Order data appears under the alias "Auftrag" with its reference numbers, type and
            // period.
            var navAuftrag = navi.Add(nameof(TnPrintModel.Auftrag), Alias: "Auftrag");
            navAuftrag.Add(nameof(TnPrintModel.Auftrag.Referenznummern));
            navAuftrag.Add(nameof(TnPrintModel.Auftrag.Typ));
            navAuftrag.Add(nameof(TnPrintModel.Auftrag.Zeitraum));


            navi.Add(nameof(TnPrintModel.Zeitraum));
            navi.Add("Förderzeitraum");
            // The supplementary data node is aliased "Zusatz", and its three period and address
            // fields are attached as siblings of that node.
            var navZusatzangaben = navi.Add(nameof(TnPrintModel.Zusatzangaben), Alias: "Zusatz");
            navZusatzangaben.AddSibling(nameof(TnPrintModel.Zusatzangaben.AghDkzZeitraum));
            navZusatzangaben.AddSibling(nameof(TnPrintModel.Zusatzangaben.ArbeitserlaubnisGültigkeit));
            navZusatzangaben.AddSibling(nameof(TnPrintModel.Zusatzangaben.AghEsAdresse));

            navi.Add(nameof(TnPrintModel.Abschnitte))
                .AddSibling(nameof(AuftragAbschnittPrintModel.Zeitraum))
                .AddSibling(nameof(AuftragAbschnittPrintModel.ZeitraumGeplant));
            return navi;
        }

        /// <summary>
        /// No extra report variables exist; the call still refreshes PrintDocument so the document
        /// type matches the loaded record.
        /// </summary>
        public Dictionary<string, object> GetPrintVariables()
        {
            DiscoverPrintDocument();
            return [];
        }

        /// <summary>
        /// Uses Tn.Id from the loaded view model rather than CurrentTnId. These queries are tracked
        /// by one context, so EF Core fix-up can attach the person, addresses, reference numbers
        /// and stages to the navigations of tn. This is how tn.Teilnehmer can be filled without an
        /// Include on the first query.
        /// </summary>
        public async Task<object> GetPrintDataAsync()
        {
            DiscoverPrintDocument();
            await using var db = ConnectionManager.NewDataContext();

            Teilnahmeverlauf tn = await db.Teilnahmeverlauf
                                   .Include(t => t.Auftrag)
                                   .Include(t => t.Maßnahmedaten)
                                   .SingleAsync(x => x.ID == Tn.Id);
            // SingleAsync throws when the person is soft-deleted or missing, so printing fails
            // rather than producing a report without person data.
            var person = await db.PersonenBase
                .Include(p => p.Staatsangehörigkeiten)
                .SingleAsync(x => x.TechDaten.Geloescht == false && x.ID == tn.TeilnehmerID);
            var adressen1 = await db.PersonenAdressen.Where(x => x.TechDaten.Geloescht == false && x.PersonID == tn.TeilnehmerID ).ToArrayAsync();
            var referenznummern1 = await db.Referenznummern.Where(x => x.TechDaten.Geloescht == false && x.PersonID == tn.TeilnehmerID).ToArrayAsync();
            var auftraegesstufen = await db.AuftraegeStufen.Where(x => x.TechDaten.Geloescht == false && x.AuftraegeID == tn.AuftragID).ToArrayAsync();
            var teilnahmenStufen = await db.TeilnahmeverlaufsStufen.Where(x => x.TechDaten.Geloescht == false && x.TeilnahmeverlaufID == tn.ID).ToArrayAsync();

            return new TnPrintModel(new PersonPrintModel(tn.Teilnehmer), tn);
        }

        /// <summary>
        /// Prüft ob die zu druckenden Daten einen Teilnehmer oder ein AgH beschreiben.
        /// Setzt das Attribut <see cref="PrintDocument"/> entsprechend.
        /// </summary>
        private void DiscoverPrintDocument()
        {
            // True selects the Teilnahme document and false the AgH document; this choice then
            // drives the root entity in GetPrintNavigationParameter.
            PrintDocument = Tn.IstTeilnehmer ? Raldero.Types.Enums.PrintDocument.Teilnahme : Raldero.Types.Enums.PrintDocument.AgH;
        }
        private void PreparePrinting(ListLabel LL)
        {
            DiscoverPrintDocument();
            // Exposes the master record's fields as report variables rather than as a table,
            // matching the empty dictionary from GetPrintVariables and the navigation tree built
            // above.
            LL.AutoMasterMode = LlAutoMasterMode.AsVariables;

        }

        /// <summary>
        /// Designer and print runs share PreparePrinting, so a report edited in the designer sees
        /// the same document type and master mode as the printed output.
        /// </summary>
        public void BeforeDesignExecute(object sender, BeforeDesignEventArgs e)
        {
            PreparePrinting(e.ListLabel);
        }

        /// <summary>
        /// Preparation is synchronous, so an already completed task is returned.
        /// </summary>
        public Task BeforePrintExecute(object sender, BeforePrintEventArgs e)
        {
            PreparePrinting(e.ListLabel);
            return Task.CompletedTask;
        }

        public void AfterPrintExecute(object sender, AfterPrintEventArgs e)
        {

        }

        public void PrintFinished(object sender, EventArgs e)
        {

        }

        #endregion
    }
}
