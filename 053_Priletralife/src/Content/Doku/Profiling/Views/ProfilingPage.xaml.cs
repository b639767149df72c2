/*
 * Hosts the strengths/weaknesses analysis page. It creates its view model and forwards load, save,
 * refresh and navigation events to it and to the sub view model currently shown. Printing runs in
 * two stages. Print saves pending changes, keeps the preview/design flags and the form selection
 * in fields, and starts an asynchronous reload of the analysis; SelectedAnalysisLoaded then
 * rebuilds the analysis view model, restores the selection and calls PrintCore. For the average
 * view, InjectAverageValues and GetAverageDisplayValue compute rounded point averages per
 * competency, per form and per base competency, and CreateAveragePrintDataSet flattens the
 * displayed average rows into a two-table DataSet.
 */
using System.ComponentModel;
using System.Data;
using System.Windows.Controls;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Dialogs;
using Raldero.Components.HamburgerMenu;
using Raldero.Infrastructure.Attributes;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Messages;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using Priletra.life.Content.Doku.Profiling.Models;
using Priletra.life.Content.Doku.Profiling.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.Printing;
using Priletra.life.Resources;
using System;
using System.Collections.Generic;
using Priletra.Navigator;
using System.Linq;

namespace Priletra.life.Content.Doku.Profiling.Views;

/// <summary>
/// Nutzeroberfläche für die Stärken-/Schwächenanalyse
/// </summary>
[PermissionAttribute("StärkenSchwächenanalysePage")]
public partial class ProfilingPage : BasePage
{
        /// <summary>
        /// Das ViewModel der Seite
        /// </summary>
        private readonly ProfilingPageViewModel ViewModel;


        /// <summary>
        /// Print stores these flags here because the analysis reload it starts is asynchronous, and
        /// SelectedAnalysisLoaded reads them back when the load finishes.
        /// </summary>
        private bool preview = false;
        private bool design = false;
        /// <summary>
        /// Ids of the forms that were selected when Print started; they are reapplied to the
        /// freshly loaded analysis. The field is null until Print has run once.
        /// </summary>
        private long[] selectedForms;

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="ProfilingPage"/> Klasse.
        /// </summary>
        public ProfilingPage()
        {
                InitializeComponent();
                // The page's DataContext and the ViewModel field refer to the same instance, so
                // bindings and code-behind share one state.
                DataContext = ViewModel = new ProfilingPageViewModel();
        }

        #region Overrides of BasePage

        /// <summary>
        /// Gibt den anzuzeigenden Titel zurück
        /// </summary>
        /// <param name="Params">Die übergebenen Parameter</param>
        /// <returns>Der anzuzeigende Titel</returns>
        public static string getTitle(params object[] Params)
        {
                // The parameters are ignored; the title is fixed.
                return "Stärken-/Schwächenanalyse";
        }

		protected override void ActivateActionMenu()
		{
			// The action menu holds a single entry, which is wired to the close-and-save handler.
			AddMenuItem(CloseAndSaveActionMenu, "Schließen", Priletra.Navigator.BasePageCore.Icons.Close);
		}

		/// <summary>
		/// Druckt den über einen Report definierten Inhalt.
		/// </summary>
		/// <param name="Preview">True, falls eine Druckvorschau angezeigt werden soll, ansonsten false</param>
		/// <param name="Design">True, falls das Druckreport-Layout entworfen werden soll, ansonsten false</param>
		public override void Print(bool Preview, bool Design)
        {
			// These must be assigned before the asynchronous load below, because the completion
			// callback takes them from the fields, not from parameters.
			preview = Preview;
			design = Design;

            // Zwischenspeichern
            if (ViewModel.CurrentViewModel is NavigationAwareDataViewModelBase)
            {
                // Pending edits in the current sub view are saved before printing. Printing is
                // aborted only when a save was requested and then failed; if no save is requested,
                // printing goes on.
                NavigationAwareDataViewModelBase navigationawastue = (NavigationAwareDataViewModelBase)ViewModel.CurrentViewModel;
                SaveEventMessage message = SaveEventMessage.DefaultSelfRequest(this);
                if (navigationawastue.SaveDataRequested(message))
                    if (!navigationawastue.SaveData(message))
                        return;

            }

            // The overview has no print document. Returning here also keeps the overview out of
            // PrintCore, whose switch throws for unmatched view model types.
            if (ViewModel.CurrentViewModel is OverviewViewModel)
            {
                Msg.Show("Profiling", Strings.TopDruckenNichtMöglich, "Um etwas drucken zu können, starten Sie eine Analyse oder setzen Sie eine fort. Die Übersichtseite kann nicht gedruckt werden.", MsgButtons.OK);
                return;
            }

            // The busy state set here is cleared in SelectedAnalysisLoaded, just before the actual
            // print call.
            ViewModel.SetBusy("Analyse wird geladen...");

            // For the average view, the selection comes only from that view's own SelectedForms.
            // Otherwise the page's multi-selection and its single SelectedForm are merged, nulls
            // are dropped and duplicate ids removed. For example, selected forms 3 and 5 plus
            // current form 5 give ids {3, 5}.
            AverageViewModel averageviewmodell = ViewModel.CurrentViewModel as AverageViewModel;
            // if print type is average, then the form print option is multiple print, and a multiple select is possible,
            // therefore selected form need to be inheirted when re-constructing selected full analysis  
            if (averageviewmodell != null)
                selectedForms = averageviewmodell.SelectedForms.Select(x => x.Id).ToArray();
            else
                selectedForms = ViewModel.SelectedForms.Concat(new[] { ViewModel.SelectedForm }).Where(x => x != null).Select(x => x.Id).Distinct().ToArray();

                // When no analysis is selected, the id of the already loaded full analysis is used
                // instead. The result arrives in SelectedAnalysisLoaded.
                OverviewViewModel.LoadAnalysisCore(ViewModel.SelectedAnalysis?.TnProfileId ?? ViewModel.SelectedFullAnalysis.Id, SelectedAnalysisLoaded);
        }

        private void SelectedAnalysisLoaded(ProfilingTn LoadedData)
        {
            // Replaces the full analysis with one built from the freshly loaded data, so printing
            // works on current values rather than the state held before the save above.
            ViewModel.SelectedFullAnalysis = new AnalysisViewModel(LoadedData, ViewModel.Categories);

            // select previously selected forms in CurrentPageViewModel
            foreach (var form in ViewModel.SelectedFullAnalysis.Formulare)
                form.IsSelected = selectedForms.Contains(form.Id);

            // The average view is reloaded so that its display rows match the new analysis before
            // PrintCore reads DisplayRows.
            if (ViewModel.CurrentViewModel is AverageViewModel vm)
                vm.LoadData(new LoadEventMessage(this, LoadReasons.Load, ViewModel.SelectedAnalysis));

            ViewModel.ClearBusy();
            PrintCore(ViewModel.SelectedFullAnalysis, preview, design);
        }

        private void PrintCore(AnalysisViewModel analysis, bool Preview, bool Design)
        {
			// Maps the visible sub view to its report. Any view model type not listed throws
			// ArgumentOutOfRangeException, so a new printable sub view needs its own case here.
			var documentType = ViewModel.CurrentViewModel switch
            {
                FormsViewModel => PrintDocument.TeilnehmerSchwächenStärkenanalyseFormulardetails,
                NotesViewModel => PrintDocument.TeilnehmerSchwächenStärkenanalyseNotizen,
                AverageViewModel => PrintDocument.TeilnehmerSchwächenStärkenanalyseDurchschnitt,
                NotesSumViewModel => PrintDocument.TeilnehmerSchwächenStärkenanalyseNotizenInsgesamt,
                _ => throw new ArgumentOutOfRangeException()
            };

			// Left empty, so no additional filter values reach the report.
			Dictionary<string, object> AdditionalFilterValues = new Dictionary<string, object> //MUST be the key of a value in the PrintDocument Extended Property "DetailedValues"
			{
			};

            SsaPrintModel model = new SsaPrintModel(analysis);
            // Collects the navigation properties of the print model under the root name
            // "Analysedaten", the same name CreateAveragePrintDataSet gives its DataSet.
            var nav = Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider.NavigationProperties.GetAllProperties("Analysedaten", model.GetType());

            if (ViewModel.CurrentViewModel is AverageViewModel avm)
            {
                // Marks for printing each form whose internal number matches the Id of a form in
                // analysis.SelectedForms.
                foreach (SsaPrintFormModel form in model.Formulare)
                    form.FormularDrucken = analysis.SelectedForms.Any(f => f.Id == form.InterneFormularNr);

                // Both the display rows and the injected averages go onto the model, and the same
                // rows also feed the ADO data set. The average report therefore gets two data
                // providers, while the other reports get the entity model alone.
                model.Durchschnittswerte = avm.DisplayRows;
                InjectAverageValues(model, analysis);
                var provider = new evrilix.Reporting.DataProviders.DataProviderCollection
				{
					new evrilix.Reporting.DataProviders.AdoDataProvider(CreateAveragePrintDataSet(avm)),
					new Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider(model, nav)
				};
				Print(documentType, provider, AdditionalFilterValues, Preview, Design);
			}
			else
            {
                // Same form flagging as the average branch, because every report honours
                // FormularDrucken.
                foreach (SsaPrintFormModel form in model.Formulare)
                    form.FormularDrucken = analysis.SelectedForms.Any(f => f.Id == form.InterneFormularNr);

                base.Print(documentType, model, nav, AdditionalFilterValues, Preview, Design);
            }
		}

        private void InjectAverageValues(SsaPrintModel data, AnalysisViewModel analysis)
        {
            // GetAverageDisplayValue runs as a side effect inside the Select. The ToArray forces
            // it to run for every competency before the base-level values are read below.
            foreach (var baseItem in data.Basiskompetenzen)
            {
                baseItem.Durschnittswerte = baseItem.Competencies.Select(x =>
                {
                    GetAverageDisplayValue(x, analysis);
                    return new SsaPrintAveragevalueModel(x)
                    {
                        Kalkulationswert = x.Durchschnitt,
                        Name = x.Bezeichnung,
                        Wert = x.DurchschnittAkronym,
                        Wertbeschreibung = x.DurchschnittText
                    };
                }).ToArray();

                // Only base items that have at least one competency get base averages. First
                // throws if none of those competencies points to a base competency with this
                // item's InterneId.
                if (baseItem.Durschnittswerte.Any())
                {
                    // GetAverageDisplayValue recomputes the base competency average on each call,
                    // so reading it here, after all competencies of the item have run, gives the
                    // value based on their latest averages.
                    var basis = baseItem.Competencies.First(x => x.Basiskompetenz.Id == baseItem.InterneId).Basiskompetenz;
                    baseItem.Durchschnittswert = basis.DurchschnittAkronym;
                    baseItem.Durchschnittswertbeschreibung = basis.DurchschnittText;
                    baseItem.Durchschnittskalkulationswert = basis.Durchschnitt;
                }
            }
        }

        #region Average calculations

        // Temporary method to calculate average display values for profiling forms even if the data has not been saved yet
        internal static void GetAverageDisplayValue(ProfileCompetencyViewModel Competency, AnalysisViewModel analysis)
        {
            // Point values are averaged by rank, not by stored value. Points are ordered by
            // Reihenfolge and reversed when Aufrunden is set, and each point's 1-based position in
            // that list is its rank.
            var ProfileForm = analysis.Profilvorlage;
            List<ProfilePointsViewModel> SortedPoints = ProfileForm.Punkte.OrderBy(x => x.Reihenfolge).ToList();
            if (ProfileForm.Aufrunden) // reverse sorted points, if round up is selected
                SortedPoints.Reverse();
            // Collects the values of the selected forms that carry a point and whose IndikatorId
            // belongs to one of this competency's indicators. The inner check also requires the
            // selected forms' templates to contain at least one indicator.
            var values = analysis.SelectedForms.SelectMany(x => x.Werte).Where(y => y.Value.PunkteId.HasValue && analysis.SelectedForms.SelectMany(x => x.Vorlage.Indikatoren).Any(i => Competency.Indikatoren.Any(ci => ci.Id == y.Value.IndikatorId))).ToArray();
            // Maps point Id to rank. With Reihenfolge A=1, B=2, C=3, D=4 this gives A→1 … D→4, and
            // with Aufrunden it gives D→1, C→2, B→3, A→4.
            var points = SortedPoints.Select(y => new KeyValuePair<int, int>(y.Id, SortedPoints.IndexOf(y) + 1)).ToList();
            var averageValues = values.Where(x => points.Any(y => y.Key == x.Value.PunkteId)).Select(y => points.Single(z => z.Key == y.Value.PunkteId).Value).ToArray();
            // NaN marks "no rated values"; every assignment below is skipped in that case, so
            // earlier averages stay as they are.
            var ProfileAvg = averageValues.Any() ? averageValues.Average() : double.NaN;
            // inherit the 5/6-exception. when round up = yes -> inherit higher number, else inherit lower number
            var RoundedAverageValue = Math.Abs(ProfileAvg - Math.Floor(ProfileAvg) - .5) < .001 ? Math.Floor(ProfileAvg) : Math.Round(ProfileAvg);
            // The rounded average of ranks lies between 1 and the number of points, so exactly one
            // rank matches and its point supplies the description and the short code.
            var Akronym = double.IsNaN(ProfileAvg) ? null : SortedPoints.Single(x => x.Id == points.Single(y => Math.Abs(y.Value - RoundedAverageValue) < .001).Key);
            if (!double.IsNaN(ProfileAvg))
            {
                Competency.Durchschnitt = RoundedAverageValue;
                Competency.DurchschnittText = double.IsNaN(ProfileAvg) ? null : Akronym.Bezeichnung;
                Competency.DurchschnittAkronym = double.IsNaN(ProfileAvg) ? null : Akronym.Kürzel;
                // Per-form averages cover all forms of the analysis, selected or not, and pool
                // every indicator of the competency's base competency. The result is therefore the
                // same for every competency of one base, and it is stored once per base competency
                // in the form's Durchschnitte.
                foreach (var form in analysis.Formulare)
                {
                    var FormValues = form.Werte.Where(y => y.Value.PunkteId.HasValue && form.Vorlage.Indikatoren.Any(i => Competency.Basiskompetenz.Kompetenzen.SelectMany(x => x.Indikatoren).Any(ci => ci.Id == y.Value.IndikatorId))).Where(x => points.Any(y => y.Key == x.Value.PunkteId)).Select(y => points.Single(z => z.Key == y.Value.PunkteId).Value).ToArray();
                    var FormProfileAvg = FormValues.Any() ? FormValues.Average() : double.NaN;
                    var FormRoundedAverageValue = Math.Abs(FormProfileAvg - Math.Floor(FormProfileAvg) - .5) < .001 ? Math.Floor(FormProfileAvg) : Math.Round(FormProfileAvg);
                    var FormAkronym = double.IsNaN(FormProfileAvg) ? null : SortedPoints.Single(x => x.Id == points.Single(y => Math.Abs(y.Value - FormRoundedAverageValue) < .001).Key);
                    if (!double.IsNaN(FormProfileAvg))
                    {
                        // Creates the form's average entry for this base competency on first use;
                        // later calls overwrite its fields.
                        var FormAvg = form.Durchschnitte.GetOrAdd(Competency.Basiskompetenz, new DurchschnittViewModel());
                        FormAvg.DurchschnittText = double.IsNaN(FormProfileAvg) ? null : FormAkronym.Bezeichnung;
                        FormAvg.DurchschnittAkronym = double.IsNaN(FormProfileAvg) ? null : FormAkronym.Kürzel;
                        FormAvg.Durchschnitt = FormRoundedAverageValue;
                    }
                }
                // The base average is the average of the competency averages that are already set
                // and not NaN, each already rounded to a rank, and it is then rounded again with
                // the same tie rule. Example: competency ranks 2 and 3 give 2.5, which becomes 2.
                var BaseValues = Competency.Basiskompetenz.Kompetenzen.Where(x => x.Durchschnitt.HasValue && !double.IsNaN(x.Durchschnitt.Value)).Select(x => x.Durchschnitt.Value).ToArray();
                var BaseProfileAvg = BaseValues.Any() ? BaseValues.Average() : double.NaN;
                var BaseRoundedAverageValue = Math.Abs(BaseProfileAvg - Math.Floor(BaseProfileAvg) - .5) < .001 ? Math.Floor(BaseProfileAvg) : Math.Round(BaseProfileAvg);
                var BaseAkronym = double.IsNaN(BaseProfileAvg) ? null : SortedPoints.Single(x => x.Id == points.Single(y => Math.Abs(y.Value - BaseRoundedAverageValue) < .001).Key);
                if (!double.IsNaN(BaseProfileAvg))
                {
                    Competency.Basiskompetenz.Durchschnitt = BaseRoundedAverageValue;
                    Competency.Basiskompetenz.DurchschnittText = double.IsNaN(BaseProfileAvg) ? null : BaseAkronym.Bezeichnung;
                    Competency.Basiskompetenz.DurchschnittAkronym = double.IsNaN(BaseProfileAvg) ? null : BaseAkronym.Kürzel;
                }
            }
        }

        #endregion

        /// <summary>
        /// Erstellt das <see cref="DataSet"/> mit den Daten zum Druck der Durchschnittswerte
        /// </summary>
        /// <returns>Die Werte aus der View der Durchschnittswerte</returns>
        private DataSet CreateAveragePrintDataSet(AverageViewModel vm)
        {
            // Builds a parent table with one row per competency row of the average view and a
            // child table with one row per displayed value, linked by Nr and BasisNr.
            DataSet dataset = new DataSet("Analysedaten");
            DataTable table = new DataTable("Durchschnittswerte");
            DataTable valuesTable = new DataTable("Formulare");

            var colNr = table.Columns.Add("Nr", typeof(int));
            var colBase = table.Columns.Add("Basiskompetenz", typeof(string));
            var colBaseSortNr = table.Columns.Add("BasiskompetenzSortNr", typeof(int));
            var colCompetency = table.Columns.Add("Kompetenzbereich", typeof(string));

            var colBaseJoinNr = valuesTable.Columns.Add("BasisNr", typeof(int));
            var colValueName = valuesTable.Columns.Add("Name", typeof(string));
            var colValueValue = valuesTable.Columns.Add("Wert", typeof(string));

            // rowNr numbers the competency rows from 1 and becomes the relation key. baseNr counts
            // the base rows seen so far and serves as their sort order.
            int rowNr = 0;
            int baseNr = 0;
            AverageCompetencyViewModel rowBase = null;
            foreach (AverageCompetencyViewModel averageRow in vm.DisplayRows)
            {
                // A base competency row is not written itself; it becomes the context for the
                // competency rows after it. The loop expects DisplayRows to start with a base row,
                // because rowBase is dereferenced for every competency row. Example: base A, a1,
                // a2, base B, b1 gives Nr 1 and 2 with sort number 1, and Nr 3 with sort number 2.
                if (averageRow.IsBaseCompetency)
                {
                    rowBase = averageRow;
                    baseNr += 1;
                    continue;
                }

                var row = table.NewRow();
                row[colNr] = ++rowNr;
                row[colBaseSortNr] = baseNr;
                row[colBase] = rowBase.RowText;
                row[colCompetency] = averageRow.RowText;

                int i = 0;
                foreach (AverageValueViewModel averageValue in averageRow.Values)
                {
                    var valueRow = valuesTable.NewRow();
                    valueRow[colBaseJoinNr] = row[colNr];
                    // Each value is named after the base row's value at the same position, so the
                    // base row supplies the column captions. A competency row must not hold more
                    // values than its base row.
                    valueRow[colValueName] = rowBase.Values.ToArray()[i++].Value;
                    valueRow[colValueValue] = averageValue.Value;
                    valuesTable.Rows.Add(valueRow);
                }

                table.Rows.Add(row);
            }

            dataset.Tables.Add(table);
            dataset.Tables.Add(valuesTable);
            // Adding the relation also creates constraints, which require Nr to be unique (the
            // running counter ensures this) and each BasisNr to match an existing Nr.
            dataset.Relations.Add(colNr, colBaseJoinNr);
            return dataset;
        }

        /// <summary>
        /// Lädt die erforderlichen Daten
        /// </summary>
        /// <param name="Argument">Fordert das Neueladen der Daten an</param>
        /// <returns>True falls das Laden erfolgreich ist, ansonsten false</returns>
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            // The participant data must be passed to the view model before loading starts.
            ViewModel.PersonData = TnData;
			// Loading is handed to the view model. Once it completes, the first hamburger menu
			// entry is selected, which needs at least one entry and requires it to be a
			// NavigationItem.
			ViewModel.LoadData(true, () => { 
			    ViewModel.EvaluateSelectedMenuItem((NavigationItem) ViewModel.HamburgerMenuItems.First()); 
			});

            // Returns false without waiting for the load started above.
            return false;
        }

        /// <summary>
        /// Leert die GUI und startet das Laden der Daten
        /// </summary>
        /// <param name="Argument">Das zu übergebende Argument</param>
        /// <param name="Close">Ist der Dialog zu schließen</param>
        /// <returns>Das Ergebnis der Methode</returns>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close) => null;

        /// <summary>
        /// The background-worker hooks do no work, since LoadDataAsync returns null and loading
        /// runs through the view model.
        /// </summary>
        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
        }

        /// <summary>
        /// Wertet das Ergebnis des Datenladens aus
        /// </summary>
        /// <param name="Argument">Das übergebene Argument, welche Daten geladen werden sollen</param>
        /// <param name="LoadedData">Die geladenen Daten</param>
        /// <param name="Exception">Evtl aufgetretene Fehler</param>
        /// <param name="Canceled">Ob der Task abgebrochen wurde</param>
        /// <returns>True, falls das Ereignis erfolgreich verarbeitet wurde, ansonsten false</returns>
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
			// After a load error, OK clears the busy state and returns true, while Abbrechen
			// returns false and leaves it set. A canceled load without an error also returns true
			// and leaves the busy state untouched.
			if (Exception != null)
            {
				var result = Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.OKAbbrechen, MsgIcons.Warning, MsgResult.OK, Exception);
                switch (result)
                {
                case MsgResult.OK:
                    ViewModel.ClearBusy();
                    break;

                case MsgResult.Abbrechen:
                    return false;
                }
            }
            else if (!Canceled)
                ViewModel.ClearBusy();

			return true;
        }

        /// <summary>
        /// Führt das Speichern aller geänderten Daten der /eines Teilnehmers durch
        /// </summary>
        /// <remarks>Dieses Event ist bei allen Pages, die einen Speicher-Button enthalten, zu implementieren.</remarks>
        /// <param name="Cancel">Gibt an, ob der Vorgang durch den Nutzer abgebrochen wurde</param>
        /// <param name="Closing">Gibt an, ob die Seite geschlossen wird</param>
        /// <returns>True falls alle Daten gespeichert sind</returns>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // The Cancel argument is not used. The current sub view is told it was left only when
            // saving succeeded while the page is closing.
            var result = ViewModel.Save();
            if (result && Closing)
                ViewModel.CurrentViewModel?.NavigatedFrom(null);
            return result;
        }

        /// <summary>
        /// Aktualisiert die per Parameter besonders zu beachtenden Daten bzw. alle ggf. geänderten Daten
        /// </summary>
        /// <param name="Argument">Die spezielle Information, welche als erstes ausgelesen werden sollen</param>
        /// <param name="ForceRefresh">Muss das RefreshData in allen Fällen ausgeführt werden</param>
        /// <returns>True falls das Aktualisieren der Daten erfolgreich ist, ansonsten false</returns>
        public override bool RefreshData(object Argument = null, bool ForceRefresh = false)
        {
            // A forced refresh reloads only when an analysis is selected, then redisplays the
            // current sub view. The base refresh runs in every case.
            if (ForceRefresh && ViewModel.SelectedAnalysis != null)
                ViewModel.LoadData(true, ViewModel.ReloadCurrentView);

            return base.RefreshData(Argument, ForceRefresh);
        }

        internal override void TNBeginOpening(object sender, PersonOperations.BeginOpeningEventArgs e)
        {
            // Clears the view model's loaded flag before the base class handles the opening of a
            // participant.
            ViewModel.ResetIsLoaded();
            base.TNBeginOpening(sender, e);
        }

        public override void NavigatedTo(object[] Params)
        {
            // The current sub view is notified before the base navigation logic runs. Sub views
            // that are not NavigationAwareDataViewModelBase are skipped.
            ProcessVmNavigateTo();
            base.NavigatedTo(Params);
        }

        public override void NavigatingInFrameTo(NavigateEventArgs e)
        {
            ProcessVmNavigateTo();
            base.NavigatingInFrameTo(e);
        }

        private void ProcessVmNavigateTo()
        {
            var vm = ViewModel.GetCurrentViewModel<NavigationAwareDataViewModelBase>();
            if (vm != null)
                vm.NavigatedTo(new DevExpress.Xpf.WindowsUI.Navigation.NavigationEventArgs(this, vm.View, vm.NavigationParameter));
        }

        public override bool NavigatingFrom(NavigateEventArgs e)
        {
            // The result of NavigatingFrom comes from the base class alone; the sub view
            // notification cannot stop the navigation.
            ProcessVmNavigateFrom();
            return base.NavigatingFrom(e);
        }

        public override void NavigatingInFrameFrom(NavigateEventArgs e)
        {
            ProcessVmNavigateFrom();
            base.NavigatingInFrameFrom(e);
        }

        private void ProcessVmNavigateFrom()
        {
            var vm = ViewModel.GetCurrentViewModel<NavigationAwareDataViewModelBase>();
            if (vm != null)
                vm.NavigatedFrom(new DevExpress.Xpf.WindowsUI.Navigation.NavigationEventArgs(this, vm.View, vm.NavigationParameter));
        }

		#endregion
	}
