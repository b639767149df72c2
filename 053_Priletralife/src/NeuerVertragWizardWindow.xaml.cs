/*
 * Runs a WPF wizard that creates a new contract. On load it fills the tariff list and, unless a
 * contract was handed in, builds one with the next number below 10000 and three default
 * conditions, then binds the wizard to it. Page changes redirect the framework-contract path and
 * validate the manual page. Finishing adds the contract to the window's own data context and saves
 * it, asking the user on failure. Finishing on the start page instead closes with no contract.
 */
using System.ComponentModel;
using System.Windows;
using Raldero.Components.Wizard;
using System;
using System.Security.AccessControl;
using Raldero.Components.Dialogs;
using Priletra.life.Resources;
using Priletra.life.data;
using System.Linq;
using Priletra.life.data.EntityClasses;
using Priletra.life.Providers;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using System.Windows.Data;
using Raldero.Components.Windows;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life
{
    public partial class NeuerVertragWizardWindow : ThemedWindow
    {
        /// <summary>
        /// A caller may set this before the window loads to reuse a contract; if it is left null,
        /// Loaded builds a new one. After finishing on the start page it is null again.
        /// </summary>
        public Verträge Vertrag = null;
        /// <summary>
        /// When true, SaveData reports success without writing to the database.
        /// </summary>
        internal bool DontSave = false;
        private readonly ContractWizardWindowViewModel ViewModel;

        public NeuerVertragWizardWindow()
        {
            InitializeComponent();
            Owner = MainModule.GetMainWindow();

            //Events
            Closing += WizardWindow_Closing;
            Closed += WizardWindow_Closed;
            wizard.Finish += wizard_Finish;
            wizard.SelectedPageChanging += wizard_SelectedPageChanging;
            Loaded += NeuerVertragWizardWindow_Loaded;

            MainModule.GlobalEvent += GlobalEventExecuted;
            // The cast needs a resource named ViewModel, which exists only after
            // InitializeComponent has run.
            ViewModel = (ContractWizardWindowViewModel)FindResource("ViewModel");
            Log.Info("Vertrag-Assistent wird aufgerufen");
        }

        private void NeuerVertragWizardWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Defaults and the tariff list are only set up for a new contract; a preset Vertrag
            // keeps its values and leaves Tarife empty.
            if (Vertrag == null)
            {
                (from d in db.Verträge
                 where d.TechDaten.Geloescht == false
                 orderby d.Tarifbezeichnung
                 select d.Tarifbezeichnung).Distinct().ToArray().ForEach(x =>
                                 {
                                     ViewModel.Tarife.Add(x);
                                 });

                // Takes the highest number below 10000 and adds one, so 4711 gives 4712. Deleted
                // contracts count too, numbers of 10000 and above are ignored, and with no match
                // the result is 1.
                int? nextVertragsNr = (from vertraege in db.Verträge.OfType<Verträge>()
                                      where vertraege.VertragsNr < 10000
                                      orderby vertraege.VertragsNr descending
                                      select vertraege.VertragsNr).FirstOrDefault();
                Vertrag = new Verträge()
                {
                    VertragsNr = (nextVertragsNr ?? 0) + 1,
                    Version = 1,
                    Versionshistory = "Vertrag angelegt",
                    Auftragsdatum = DateTime.Now.Date,
                    Rechnungsform = 2
                };
                // Each new contract starts with three condition modules: "fact" as a Tn condition,
                // and "base" and "emaw" as active conditions.
                Vertrag.PriletraBedingungen.Add(new PriletraVerträgeBedingungen()
                {
                    Modul = "fact",
                    IstTnBedingung = true
                });
                Vertrag.PriletraBedingungen.Add(new PriletraVerträgeBedingungen()
                {
                    Modul = "base",
                    IstAktivBedingung = true
                });
                Vertrag.PriletraBedingungen.Add(new PriletraVerträgeBedingungen()
                {
                    Modul = "emaw",
                    IstAktivBedingung = true
                });
            }
                // Wrapping the contract in an ObjectDataProvider lets the wizard pages bind to it
                // in both the new and the preset case.
                wizard.DataContext = new ObjectDataProvider()
                {
                    ObjectInstance = Vertrag
                };
        }
        /// <summary>
        /// Field initialisers run before the constructor body, so Loaded and the event handlers
        /// always find this context.
        /// </summary>
        public QlDataContext db = ConnectionManager.NewDataContext();

        private void wizard_Finish(object sender, CancelEventArgs e)
        {
            Log.Info($"Vertrag-Assistent wird Fertiggestellt");
            // Finishing on the start page closes the window with DialogResult true and Vertrag
            // null, and nothing is saved.
            if (wizard.ActivePage == StartPage)
            {
                Vertrag = null;
                DialogResult = true;
                Log.Info($"Vertrag-Assistent Fertiggestellt: Vertrag ohne Assistent anlegen");
                return;
            }
            // The contract is added to the context only here. DetectChanges then picks up edits
            // made through bindings before saving.
            db.Verträge.Add(Vertrag);
            db.DetectChanges();
            if (SaveData())
            {
                Log.Info($"Vertrag-Assistent Fertiggestellt: Erfolgreich ID={Vertrag.KundeID}");
            }
            else
            {
                // Cancelling Finish keeps the wizard open, so the user can correct the data and
                // finish again.
                e.Cancel = true;
                Log.Info($"Vertrag-Assistent Abgebrochen");
            }
        }

        /// <summary>
        /// Returns true when the data is saved, when DontSave skips the write, or when the user
        /// picks Ignore. It returns false only on Cancel; any other answer, such as Retry, runs the
        /// loop again.
        /// </summary>
        bool SaveData()
        {
            while(true)
            {
                try
                {
                    // TechDaten is replaced with a fresh instance on every attempt, retries
                    // included.
                    Vertrag.TechDaten = new Priletra.life.data.ValueTypeClasses.TechDatenType();

                    if (!DontSave)
                    {
                        db.SaveChanges();
                    }
                    return true;
                }
                catch (Exception ex)
                {

                    switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Cancel, ex))
                    {
                        case MsgResult.Ignore: return true;
                        case MsgResult.Cancel: return false;
                    }
                }
            }
        }
        /// <summary>
        /// Blocks closing while no result is set and the cancel button is disabled, so the window
        /// can't be shut by other means then.
        /// </summary>
        private void WizardWindow_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = DialogResult == null && wizard.CancelButtonEnabled == false;
        }

        private void WizardWindow_Closed(object sender, EventArgs e)
        {
            // Undoes the subscription from the constructor.
            MainModule.GlobalEvent -= GlobalEventExecuted;
            Log.Info("Vertrag-Assistent geschlossen!");
        }

        /// <summary>
        /// Only DbContextMustDetectChanges is handled; ContinueNavigate and Parameter are left
        /// untouched.
        /// </summary>
        private void GlobalEventExecuted(MainModule.PossibleGlobalEvents Eventtype, ref bool ContinueNavigate, object Parameter)
        {
            if (Eventtype == MainModule.PossibleGlobalEvents.DbContextMustDetectChanges)
            {
                db.DetectChanges();
            }
        }

        private void wizard_SelectedPageChanging(object sender, WizardSelectedPageChangeEventArgs e)
        {
            if (e.SelectionFlags.HasFlag(WizardPageSelectionFlags.Next))
            {
                // ManuellRvPage is never shown. Moving forward to it sets the framework-contract
                // flag and lands on ManuellPage instead.
                if (e.NewSelectedPage == ManuellRvPage)
                {
                    Vertrag.IstRahmenvertrag = true;
                    e.NewSelectedPage = ManuellPage;
                }
                else if (e.OldSelectedPage == ManuellPage) //von Page 2 aus dem Assi
                {
                    // All four checks run in turn. Each one that fails shows its own message and
                    // keeps ManuellPage selected, so several messages can follow one another. The
                    // number check ignores deleted contracts.
                    if ((from vertraege in db.Verträge.OfType<Verträge>()   //Prüfung: Gibt es die Vertragsnr bereits
                         where vertraege.VertragsNr == Vertrag.VertragsNr && vertraege.TechDaten.Geloescht == false
                         select vertraege).Any())
                    {
                        Msg.Show(Strings.TopError, "Ungültige Vertragsnummer", "Die Vertragsnummer wurde bereits vergeben. Bitte wählen Sie eine andere aus.",
                            MsgButtons.OK, MsgIcons.Error, MsgResult.OK);
                        e.NewSelectedPage = ManuellPage;
                    }
                    // An ID of 0 means nothing has been chosen yet.
                    if (Vertrag.ProduktID == 0)
                    {
                        Msg.Show(Strings.TopError, "Fehlendes Produkt", "Für den Vertrag muss ein zugrunde liegendes Produkt ausgewählt sein.",
                            MsgButtons.OK, MsgIcons.Error, MsgResult.OK);
                        e.NewSelectedPage = ManuellPage;
                    }

                    if (Vertrag.KundeID == 0)
                    {
                        Msg.Show(Strings.TopError, "Fehlender Kunde", "Für den Vertrag muss der Kunde ausgewählt sein mit dem der Vertrag geschlossen wird.",
                            MsgButtons.OK, MsgIcons.Error, MsgResult.OK);
                        e.NewSelectedPage = ManuellPage;
                    }

                    if (Vertrag.VertragsartID == 0)
                    {
                        Msg.Show(Strings.TopError, "Fehlende Vertragsart", "Für den Vertrag muss eine Vertragsart ausgewählt sein.",
                            MsgButtons.OK, MsgIcons.Error, MsgResult.OK);
                        e.NewSelectedPage = ManuellPage;
                    }
                }
            }
            else if (e.SelectionFlags.HasFlag(WizardPageSelectionFlags.Previous))
            {
                // Moving back to ManuellRvPage clears the flag and skips on to StartPage, which
                // mirrors the forward redirect.
                if (e.NewSelectedPage == ManuellRvPage)
                {
                    //ManuellRvPage zurück
                    Vertrag.IstRahmenvertrag = false;
                    e.NewSelectedPage = StartPage;
                }
            }
        }
    }
}
