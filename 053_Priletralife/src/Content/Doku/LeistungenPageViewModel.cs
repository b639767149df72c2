/*
 * Hosts the services page by picking an inner ILeistungenViewModel from the page mode and
 * forwarding loading, load checks and AsaFlex print data to it. Setting PageMode, which the
 * constructor does, creates the inner view model, and setting CurrentViewModel in turn chooses the
 * PrintDocument. In Person mode, the active registration's order type decides between the AsaFlex
 * view (in SBB or ELatA mode) and the normal person view. Print variables and print data come only
 * from an AsaFlex inner view, and the other print hooks do nothing. Change tracking is switched
 * off for this page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raldero.Components.UI;
using Raldero.Types.Enums;
using Priletra.life.Printing;
using Raldero.Infrastructure.Messages;
using Raldero.Types;
using static Raldero.Infrastructure.EnumHelper;
using static Priletra.life.Managers.AufträgeManager;
using static Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider;
namespace Priletra.life.Content.Doku
{
    public class LeistungenPageViewModel : ViewModelBase, ISupportPrinting
    {
        private Action ClosePageAction;

        public LeistungenPageViewModel(LeistungenPageMode pageMode, Action closePageAction)
        {
            // PageMode is assigned first, and its setter builds the inner view model right away,
            // passing this page, while ClosePageAction is still unassigned; the action is only
            // read later, when StartLoadData builds the load message.
            this.PageMode = pageMode;
            this.ClosePageAction = closePageAction;
        }
        
        /// <summary>
        /// Das ViewModel, welches für die Verwaltung der eigentlichen Leistungen in der Anzeige zuständig ist
        /// </summary>
        public ILeistungenViewModel CurrentViewModel
        {
            get { return GetValue<ILeistungenViewModel>(); }
            set { SetValue(value, CurrentViewModelChanged); }
        }

        /// <summary>
        /// Called by SetValue for CurrentViewModel to map the page mode to a print layout. In
        /// Person mode the AsaFlex view gets its own layout, so a person page showing an ELatA or
        /// SBB order prints TnLeistungenAsa and any other order prints TnLeistungen. Auftrag and
        /// AuftragOverview share VAuftragLeistungen, and an unlisted mode throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void CurrentViewModelChanged()
        {
            switch (this.PageMode)
            {
                case LeistungenPageMode.Person:
                    this.PrintDocument = CurrentViewModel is AsaFlexLeistungenPersonViewModel ? PrintDocument.TnLeistungenAsa : PrintDocument.TnLeistungen;
                    break;
                case LeistungenPageMode.Auftrag:
                    this.PrintDocument = PrintDocument.VAuftragLeistungen;
                    break;
                case LeistungenPageMode.Allgemein:
                    this.PrintDocument = PrintDocument.LeistungenAllgemein;
                    break;
                case LeistungenPageMode.AuftragOverview:
                    this.PrintDocument = PrintDocument.VAuftragLeistungen;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Gibt den Modus (Person oder Auftrag) wieder.
        /// </summary>
        internal LeistungenPageMode PageMode
        {
            get { return GetValue<LeistungenPageMode>(); }
            set
            {
                // OnPageModeChanged runs on every set, not only when the mode changes, so
                // assigning the same mode again replaces the inner view model with a new instance.
                SetValue(value);

                OnPageModeChanged();
            }
        }


        private void OnPageModeChanged()
        {
            // Bestimme den anzuzeigenden Bereich für die Leistungen.
            DetermineCurrentViewModel(this.PageMode);
        }

        /// <summary>
        /// When the mode's enum member carries no DisplayAuftragstypAttribute, Person mode skips
        /// the registration lookup and always uses the normal person view.
        /// </summary>
        private void DetermineCurrentViewModel(LeistungenPageMode pageMode)
        {
            // Abbildung von AsaFlex-Leistungen
            var asaFlexAttributes = GetAttributes<DisplayAuftragstypAttribute>(pageMode);


            switch (pageMode)
            {
                case LeistungenPageMode.Person:
                    // Without an active registration with an order, the normal person view is used.
                    var activeOrder = asaFlexAttributes == null ? null : MainModule.TeilnehmerOperations.GetActiveRegistration()?.Auftrag;
                    if (activeOrder == null)
                    {
                        this.CurrentViewModel = new LeistungenPersonViewModel(this);
                    }
                    else
                    {
                        // The order type decides whether the AsaFlex view runs in SBB mode (true)
                        // or ELatA mode (false).
                        var assignedOrderType = GetAuftragstyp(activeOrder.Typ);

                        // Any other order type gets the normal person view.
                        this.CurrentViewModel = assignedOrderType switch
                        {
                            Auftragstyp.ELatA => new AsaFlexLeistungenPersonViewModel(this, false),
                            Auftragstyp.SBB => new AsaFlexLeistungenPersonViewModel(this, true),
                            _ => (ILeistungenViewModel)new LeistungenPersonViewModel(this),
                        };
                    }
                    break;
                case LeistungenPageMode.AuftragOverview:
                    this.CurrentViewModel = new LeistungenOrderOverviewViewModel(this);
                    break;
                // These modes assign nothing here, so CurrentViewModel, and with it PrintDocument,
                // keep whatever value they already had.
                case LeistungenPageMode.Auftrag:
                case LeistungenPageMode.Allgemein:
                default:
                    break;
            }
        }

        /// <summary>
        /// Startet den LadeVorgang.
        /// </summary>
        internal void StartLoadData()
        {
            // The inner view model first ensures its order type, then gets a Reload message that
            // carries this page as sender and the close action passed to the constructor.
            this.CurrentViewModel.EnsureOrderType();

            var bla = new LoadEventMessage(this, LoadReasons.Reload, ClosePageAction);
            this.CurrentViewModel.LoadData(bla);
        }

        public virtual bool CheckLoadPrerequisites()
        {
            return this.CurrentViewModel.CheckLoadPrerequisites();
        }

        public PrintDocument PrintDocument { get; set; }
        public int? PrintSubId { get; set; }
        public bool OneTimeDefinitionRequest { get; set; }
        public bool IsExport { get; set; }

        /// <summary>
        /// Builds a new "Daten" set on each call, holding SbB and SuF entries that each have an
        /// empty string and false.
        /// </summary>
        public NavigationProperties GetPrintNavigationParameter()
        {
            var properties = new NavigationProperties("Daten");
            properties.Add("SbB", "SbB", string.Empty, false);
            properties.Add("SuF", "SuF", string.Empty, false);
            return properties;
        }

        public Dictionary<string, object> GetPrintVariables()
        {
            var variables = new Dictionary<string, object>();
            // Only an AsaFlex inner view adds variables; for any other view the dictionary comes
            // back empty.
            if(CurrentViewModel is AsaFlexLeistungenPersonViewModel asaFlexViewModel)
            {
                variables.Add("Leistungszeitraum.Beginn", asaFlexViewModel.Period.Start);
                variables.Add("Leistungszeitraum.Ende", asaFlexViewModel.Period.End);
                variables.Add("Einheit", asaFlexViewModel.Unit);
                // SingleOrDefault picks the entry whose key equals the order ID. With no match,
                // the default pair yields the default value, and more than one match throws
                // InvalidOperationException.
                variables.Add("Auftrag.UeMinuten", asaFlexViewModel.OrderUeMinutes.SingleOrDefault(x => x.Key == asaFlexViewModel.Order.ID).Value);
                variables.Add("Auftrag.Anzeigename", asaFlexViewModel.Order.Anzeigename);
                variables.Add("Auftrag.GesetzlicheGrundlage", asaFlexViewModel.Order.GesetzlicheGrundlage);
                variables.Add("Auftrag.Leistungsbeschreibung", asaFlexViewModel.Order.Leistungsbeschreibung);
                variables.Add("Auftrag.Leistungstitel", asaFlexViewModel.Order.Leistungstitel);
                variables.Add("Auftrag.Typ", asaFlexViewModel.Order.TypeDisplayText);
                variables.Add("Auftrag.Beginn", asaFlexViewModel.Order.Zeitraum.Von);
                variables.Add("Auftrag.Ende", asaFlexViewModel.Order.Zeitraum.Bis);
            }

            return variables;
        }
        public System.Threading.Tasks.Task<object> GetPrintDataAsync()
        {
            // Non-AsaFlex views yield a completed task holding a plain new object instead of
            // report data.
            if (CurrentViewModel is not AsaFlexLeistungenPersonViewModel viewModel)
                return System.Threading.Tasks.Task.FromResult<object>(new object());

            return viewModel.GetPrintDataAsync();
        }

     
        /// <summary>
        /// The print hooks below do nothing; BeforePrintExecute returns an already completed task,
        /// so an awaiting caller continues at once.
        /// </summary>
        public void BeforeDesignExecute(object sender, BeforeDesignEventArgs e)
        {
        }

        public System.Threading.Tasks.Task BeforePrintExecute(object sender, BeforePrintEventArgs e)
        {
            return System.Threading.Tasks.Task.CompletedTask;
        }

   
        public void AfterPrintExecute(object sender, AfterPrintEventArgs e)
        {
        }

     
        public void PrintFinished(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Legt fest, ob Änderungsüberwachungen aktiviert werden sollen/sind.
        /// </summary>
        protected override bool ChangeTrackingEnabled
        {
            // Eine kleine Ausnahme bei den LeistungenPageViewModels
            get { return false; }
        }
    }
}
