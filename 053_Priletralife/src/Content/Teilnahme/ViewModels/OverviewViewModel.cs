/*
 * Loads and shows the participation history of one person, taken from the page's navigation
 * parameter, and supplies the print setup for it. LoadData stores the person id and starts
 * LoadDataAsync. LoadDataAsync reads the participations and then their orders and stages, builds
 * one TeilnahmeModel for each participation, and hands the array to LoadDataEnded. LoadDataEnded
 * publishes the array and clears the busy state. ToggleDeletedTn flips the ShowDeletedTn flag that
 * the query reads and then reloads.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Infrastructure.Messages;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using Priletra.life.Content.Personen.Teilnahme.Models;
using Priletra.life.data;
using Priletra.life.Identity;
using Priletra.life.Printing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life.Content.Teilnahme.ViewModels
{
    public class OverviewViewModel : NavigationAwareDataViewModelBase, ISupportPrinting
    {
        public const string ViewPermissionId = "C8DF647C-1B69-41B0-9D74-BA2539E2C552";

        /// <summary>
        /// Read inside the participation query. Only ToggleDeletedTn changes it, so it keeps its
        /// value across reloads.
        /// </summary>
        private bool ShowDeletedTn;

        /// <summary>
        /// Set by LoadData before each query starts, because the async query reads this field and
        /// not the navigation parameter.
        /// </summary>
        private int CurrentPersonId;

        public PrintDocument PrintDocument { get; set; } = PrintDocument.Teilnahmen;
        public PrintDataTypes PrintDataType { get; set; } = PrintDataTypes.Person;

        public OverviewViewModel()
        {
        }

        public TeilnahmeModel[] Teilnahmen
        {
            get { return GetValue<TeilnahmeModel[]>(); }
            set { SetValue(value); }
        }

        public void ToggleDeletedTn()
        {
            // Users who are neither client admin nor support get no effect: the flag stays as it
            // is and nothing reloads.
            if (IdentityManager.User.IsClientAdmin || IdentityManager.User.IsSeltaniaSupport)
            {
                // The message is built before the flip, so it names the state being switched to.
                // For example, if ShowDeletedTn is false, the message says "aktiviert".
                SetBusy($"Supportmodus wird {(ShowDeletedTn ? "deaktiviert" : "aktiviert")}...", true);
                ShowDeletedTn = !ShowDeletedTn;
                // Passing null makes LoadData skip its own SetBusy, so the toggle message set just
                // above stays visible while the data reloads.
                LoadData(null);
            }
        }

        public override void LoadData(LoadEventMessage data)
        {
            if (data != null)
            {
                SetBusy("Teilnahmeübersicht wird erstellt...");
            }

            // Only PersonId is read from the parameter. Any parameter that is not a
            // TnPageViewModel, including null, throws before a query starts.
            var vmp = NavigationParameter as TnPageViewModel;
            if (vmp == null) throw new ArgumentException("PersonId and TnId must be set as NavigationParameter.");

            CurrentPersonId = vmp.PersonId;

            LoadDataAsync(LoadDataEnded);
        }

        async void LoadDataAsync(Action<TeilnahmeModel[]> callBack)
        {
            await using (var dc = new QlDataContext())
            {
                // The second Where compares each row's deleted flag with ShowDeletedTn, so
                // toggling that field switches which set of rows comes back.
                var teilnahmen = await dc.Teilnahmeverlauf
                    .Where(x => x.TeilnehmerID == CurrentPersonId)
                    .Where(x => x.TechDaten.Geloescht != ShowDeletedTn)
                    .ToArrayAsync();
                // Participations without an order are skipped here. Repeated order ids do no harm,
                // because the list is only used in Contains.
                var auftragIds = teilnahmen
                                    .Where(x => x.AuftragID.HasValue)
                                    .Select(x => x.AuftragID.Value)
                                    .ToArray();

                var aufträge = await dc.Auftraege
                                        .Where(x => auftragIds.Contains(x.ID))
                                        .ToArrayAsync();

                var tnIds = teilnahmen
                                    .Select(x => x.ID)
                                    .ToArray();

                var abschnitte = await dc.TeilnahmeverlaufsStufen
                                            .Where(x => tnIds.Contains(x.TeilnahmeverlaufID))
                                            .ToArrayAsync();

                // Orders and stages are matched in memory. A participation with a null AuftragID
                // matches no order and gets a null order. One with no stages gets an empty array.
                var tn = teilnahmen
                                .Select(x => new TeilnahmeModel(x,
                                                    aufträge.SingleOrDefault(a => a.ID == x.AuftragID),
                                                    abschnitte.Where(ab => ab.TeilnahmeverlaufID == x.ID).ToArray()))
                                .ToArray();

                // Runs while the context is still open. The models are built only from arrays that
                // have already been loaded.
                callBack(tn);
            }
        }

        void LoadDataEnded(TeilnahmeModel[] tn)
        {
            Teilnahmen = tn;
            ClearBusy();
        }

        public override bool LoadDataRequested(LoadEventMessage data)
        {
            // Always accepts, and SaveData below writes nothing, so this page never blocks loading
            // or saving.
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

        public int? PrintSubId { get; set; } = null;
        public bool OneTimeDefinitionRequest { get; set; } = false;
        public bool IsExport { get; set; } = false;

        /// <summary>
        /// Builds the navigation tree the report data provider walks. Its root is Teilnahmen, with
        /// a Person branch (addresses, references, nationalities) and an Auftrag branch, plus the
        /// participation's periods, extra data and stages.
        /// </summary>
        public EntityDataProvider.NavigationProperties GetPrintNavigationParameter()
        {
            var npRootTn = new EntityDataProvider.NavigationProperties("Teilnahmen");
            var npTnPers = npRootTn.Add("Person", "Sd");
            npTnPers.Add("Adressen").AddSibling("Anschrift").AddSibling("Land").AddSibling("Bundesland");
            npTnPers.Add("HA").AddSibling("Anschrift").AddSibling("Land").AddSibling("Bundesland");
            npTnPers.Add("KA").AddSibling("Anschrift").AddSibling("Land").AddSibling("Bundesland");
            npTnPers.Add("Referenznummer", "RefNr");
            npTnPers.Add("Referenznummern");
            npTnPers.Add("Staatsangehörigkeiten").AddSibling("Land");

            var npTnAuftrag = npRootTn.Add("Auftrag", "Auftrag");
            npTnAuftrag.Add("Referenznummern");
            npTnAuftrag.Add("Typ");
            npTnAuftrag.Add("Zeitraum");

            npRootTn.Add("Zeitraum");
            npRootTn.Add("Förderzeitraum");
            npRootTn.Add("Zusatzangaben", "Zusatz")
                        .AddSibling("AghDkzZeitraum")
                        .AddSibling("ArbeitserlaubnisGültigkeit")
                        .AddSibling("AghEsAdresse");

            npRootTn.Add("Abschnitte")
                        .AddSibling("Zeitraum")
                        .AddSibling("ZeitraumGeplant");

            return npRootTn;
        }

        public Dictionary<string, object> GetPrintVariables()
        {
            var pVar = new Dictionary<string, object>();

            return pVar;
        }

        public async Task<object> GetPrintDataAsync()
        {
            return null;
        }

        /// <summary>
        /// Called both before the designer opens and before printing, so both use the same master
        /// mode.
        /// </summary>
        void PreparePrinting(evrilix.Reporting.ListLabel LL)
        {
            LL.AutoMasterMode = evrilix.Reporting.LlAutoMasterMode.AsVariables;
        }

        public void BeforeDesignExecute(object sender, BeforeDesignEventArgs e)
        {
            PreparePrinting(e.ListLabel);
        }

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
    }
}
