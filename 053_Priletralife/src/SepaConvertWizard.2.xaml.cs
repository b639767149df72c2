/*
 * Drives a wizard that fills in IBAN and BIC for stored bank accounts that have none yet. Moving
 * forward to the data page first passes permission checks in wizard_SelectedPageChanging.
 * wizard_SelectedPageChanged then clears the view model's list and runs LoadBankverbindungen on a
 * worker thread. That method reads candidate accounts and their owners, filtered by the chosen
 * mode, and computes the codes for each entry in memory. On finish, SaveBankverbindungen opens a
 * fresh data context, reloads the selected rows by ID and copies the computed Konto values onto
 * them. The ViewModel instance carries the shared state across these steps: Modus, the
 * Bankverbindungen list, IsCalculating and each entry's IsSelected flag.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Dialogs;
using Raldero.Components.Threading;
using Raldero.Components.Windows;
using Raldero.Components.Wizard;
using Raldero.Types.Enums;
using Priletra.connect.core;
using Priletra.emaw.Core;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Hibernator;
using Priletra.life.Identity;
using Priletra.life.Images;
using Priletra.life.Reporting;
using Priletra.life.Resources;
using Strings = Priletra.life.Resources.Strings;
using Galvira.Sepa;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for SepaConvertWizard.xaml
    /// </summary>
    public partial class SepaConvertWizard : ThemedWindow
    {
        /// <summary>
        /// Comes from the window's XAML resources rather than being created here. It is the single
        /// object holding the mode, the loaded entries and their selection between loading and
        /// saving.
        /// </summary>
        internal readonly SepaConvertWizardViewModel ViewModel;

        public SepaConvertWizard()
        {
            InitializeComponent();

            // Parents the wizard to the application's main window.
            Owner = MainModule.GetMainWindow();
            Closing += WizardWindow_Closing;
            Closed += WizardWindow_Closed;

            // FinishAsync is awaited by the wizard, and wizard_Finish can veto finishing by
            // setting e.Cancel after the save attempt.
            wizard.FinishAsync += wizard_Finish;
            wizard.SelectedPageChanging += wizard_SelectedPageChanging;
            wizard.SelectedPageChanged += wizard_SelectedPageChanged;

            // The constructor assigns ViewModel only after the page events are subscribed, so the
            // page handlers return early if it is still null.
            ViewModel = (SepaConvertWizardViewModel)FindResource("ViewModel");
            ViewModel.ParentWizard = wizard;

            Log.Info("SEPA-Wizard (IBAN-Konvertierung) gestartet.");
        }

        /// <summary>
        /// Blocks closing the window while no dialog result exists and the Cancel button is
        /// disabled. That is the case while wizard_SelectedPageChanged is loading data, because it
        /// switches Cancel off until the load completes.
        /// </summary>
        private void WizardWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = !DialogResult.HasValue && !wizard.CancelButtonEnabled;
        }

        private void WizardWindow_Closed(object sender, EventArgs e)
        {
            Log.Info("SEPA-Wizard (IBAN-Konvertierung) geschlossen!");
        }

        /// <summary>
        /// Asynchroner Aufruf, um Aktionen auszuführen, wenn der Wizard beendet wird.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async System.Threading.Tasks.Task wizard_Finish(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Counts only entries with IsSelected set, which matches the filter
            // SaveBankverbindungen applies before writing.
            Log.Info("SEPA-Wizard speichert " + ViewModel.Bankverbindungen.Where(x => x.IsSelected).Count() + " geänderte Bankverbindungen.");

            // The save runs on a thread-pool thread so the UI stays responsive. It returns true on
            // success or the caught Exception from SaveData, so the result is typed object and
            // tested with "is".
            var Result = await System.Threading.Tasks.Task.Run(() => SaveBankverbindungen(ViewModel));

            // Reset whether or not the save succeeded, before any error dialog is shown.
            ViewModel.IsCalculating = false;

            if (Result is Exception)
            {
                // Custom error dialog with Button2 as the default. The three branches below map
                // Button2 to cancelling the finish, Button3 to ignoring the error and Button1 to
                // retrying.
                var MsgAnswer = Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry,
                   MsgButtons.Custom2, MsgIcons.ErrorAndRetry, MsgResult.Button2, (Exception)Result);
                if (MsgAnswer == MsgResult.Button2)
                {
                    Log.Info("SEPA-Wizard: Speichern fehlgeschlagen (Abbruch): " + ((Exception)Result).Message);
                    // Cancelling the finish event keeps the wizard open on its current page, so
                    // the user can navigate or try again.
                    e.Cancel = true;

                }
                else if (MsgAnswer == MsgResult.Button3)
                {
                    ViewModel.IsCalculating = false;
                    Log.Info("SEPA-Wizard: Speichern fehlgeschlagen (ignoriert): " + ((Exception)Result).Message);
                }
                else if (MsgAnswer == MsgResult.Button1)
                {
                    Log.Info("SEPA-Wizard: Speichern fehlgeschlagen (Wiederholen): " + ((Exception)Result).Message);
                    // Retry re-enters this handler with the same event args. It runs the whole
                    // save again and can prompt again, so repeated failures nest one await per
                    // retry.
                    await wizard_Finish(sender, e);
                }
            }
            else
            {
                Log.Info("SEPA-Wizard beendet.");
            }
        }

        /// <summary>
        /// Nicht asynchroner Aufruf (in einem zweiten Thread), um die ausgewählten Bankverbindungen zu speichern.
        /// </summary>
        private object SaveBankverbindungen(object Parameter)
        {
            // The view model arrives as a parameter, and this local shadows the field of the same
            // name.
            var ViewModel = (SepaConvertWizardViewModel)Parameter;

            // Uses its own data context, independent of the one LoadBankverbindungen used and
            // disposed. The entities shown in the wizard are therefore not written directly; fresh
            // rows are loaded and updated here.
            using (QlDataContext ctx = ConnectionManager.NewDataContext("SaveBankverbindungen", null))
            {
                // Only entries still selected are saved. Entries flagged with errors or an
                // incomplete result were deselected during loading.
                int[] OrgBankverbindungenIds = ViewModel.Bankverbindungen.Where(y => y.IsSelected).Select(y => y.Bankverbindung.ID).ToArray();
                // Reloads just the selected rows by primary key, so rows deleted in the meantime
                // are skipped silently.
                foreach (Bankverbindungen p in ctx.Bankverbindungen.Where(x => OrgBankverbindungenIds.Contains(x.ID)).ToArraySafe())
                {
                    int BankverbindungId = p.ID;
                    // Copies the whole Konto value computed during loading onto the reloaded row.
                    // That value includes IBAN/BIC and any SEPA mandate fields set there. Single
                    // expects exactly one view-model entry per ID.
                    p.Konto = ViewModel.Bankverbindungen.Where(x => x.Bankverbindung.ID == BankverbindungId).Single().Bankverbindung.Konto;
                    TechDatenType t = p.TechDaten;
                    // Stamps the modification time and the current user's acronym on each updated
                    // row.
                    t.GeaendertDatum = DateTime.Now;
                    t.GeaendertUser = MainModule.ActUser.Acronym;
                }

                // Only SaveData is wrapped. An exception thrown earlier, while loading or copying,
                // propagates out of the awaited task instead of being returned.
                try
                {
                    ctx.SaveData();
                    return true;
                }
                catch (Exception ex)
                {
                    return ex;
                }
            }
        }

        private void wizard_SelectedPageChanged(object sender, WizardSelectedPageChangeEventArgs e)
        {
            if (ViewModel is null) return;

            // Loading happens only on forward navigation into DatenPage. Going back to the page
            // keeps the existing list and the user's selection.
            if (e.SelectionFlags.HasFlag(WizardPageSelectionFlags.ForwardProgress))
            {
                if (e.NewSelectedPage == DatenPage)
                {
                    // Cleared first so that leaving and re-entering the page forward rebuilds the
                    // list instead of appending duplicates.
                    ViewModel.Bankverbindungen.Clear();
                    ViewModel.IsCalculating = true;
                    wizard.NextButtonEnabled = false;
                    wizard.BackButtonEnabled = false;
                    // All navigation, including Cancel, stays off until the load finishes. Because
                    // Cancel is disabled, WizardWindow_Closing also refuses to close the window
                    // during that time.
                    wizard.CancelButtonEnabled = false;

                    // Runs LoadBankverbindungen with the ViewModel as its argument. The second
                    // delegate receives the returned sequence, adds it to the view model and
                    // re-enables the buttons.
                    ThreadHelper.BeginAsyncThenDispatcher(LoadBankverbindungen, (object Result) =>
                    {
                        foreach (var i in (IEnumerable<SepaConvertWizardBankverbindung>)Result)
                            ViewModel.Bankverbindungen.Add(i);

                        ViewModel.IsCalculating = false;
                        wizard.NextButtonEnabled = true;
                        wizard.BackButtonEnabled = true;
                        wizard.CancelButtonEnabled = true;
                    }, ViewModel);
                }
            }
        }
        private void wizard_SelectedPageChanging(object sender, WizardSelectedPageChangeEventArgs e)
        {
            if (ViewModel is null) return;

            // These checks run before the page actually changes. Setting e.Cancel here therefore
            // also prevents wizard_SelectedPageChanged from starting a load.
            if (e.SelectionFlags.HasFlag(WizardPageSelectionFlags.ForwardProgress))
            {
                if (e.NewSelectedPage == FinishPage)
                {
                    // The question is asked if any loaded entry has an error or a warning. Only
                    // the Button2 answer ("Zurück") stops the step to the finish page.
                    if (ViewModel.Bankverbindungen.Where(x => x.HasError | x.HasWarning).Any())
                    {
                        if (Msg.Show("SEPA-Assistent", "Fehler/Warnungen", "Es liegen Fehler und/oder Warnungen vor. Sie können fortfahren. Beachten Sie aber, dass nur Bankverbindungen gespeichert werden, die korrekt berechnet wurden (X in der Spalte 'S'). Sie können diesen Assistent jederzeit noch einmal starten.",
                                        new MsgCustomButtons() { Button1Content = "Fortfahren", Button2Content = "Zurück", MsgButtons = MsgButtons.Custom1 }, MsgIcons.Warning, MsgResult.Button1) == MsgResult.Button2)
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                }
                else if (e.NewSelectedPage == DatenPage)
                {
                    // Mode AktMandant requires client-admin rights. Mode AlleMandanten, checked
                    // below, requires global-admin rights. Any other mode value passes without a
                    // check.
                    if (ViewModel.Modus == SepaConvertWizardModi.AktMandant && !IdentityManager.User.IsClientAdmin)
                    {
                        Msg.Show("SEPA-Assistent", "Keine ausreichenden Berechtigungen", "Sie benötigen Administratorrechte bei diesem Mandanten, um den Vorgang fortzusetzen.",
                                       MsgButtons.OK, MsgIcons.Hand, MsgResult.OK);
                        e.Cancel = true;
                        return;

                    }
                    else if (ViewModel.Modus == SepaConvertWizardModi.AlleMandanten && !IdentityManager.User.IsGlobalAdmin)
                    {
                        Msg.Show("SEPA-Assistent", "Keine ausreichenden Berechtigungen", "Sie benötigen globale Administratorrechte, um den Vorgang fortzusetzen.",
                                       MsgButtons.OK, MsgIcons.Hand, MsgResult.OK);
                        e.Cancel = true;
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Nicht asynchroner Aufruf (in einem zweiten Thread), um die einzelnen Bankeinbindungsobjekte zu berechnen.
        /// </summary>
        private IEnumerable<SepaConvertWizardBankverbindung> LoadBankverbindungen(object Parameter)
        {
            // Runs off the UI thread. It reads only Modus from the view model and returns a new
            // list rather than touching the view model's collection.
            var ViewModel = (SepaConvertWizardViewModel)Parameter;

            using (QlDataContext ctx = ConnectionManager.NewDataContext("LoadBankverbindungen", null))
            {
                // The current client ID is captured once and used by every AktMandant filter
                // below.
                int ActMandantId = IdentityManager.ClientId;

                // Für SEPA-Export relevante Bankverbindungen laden
                var q1 = ctx.Bankverbindungen.Include(x => x.Firma).Include(x => x.Person)
                .Where(x => string.IsNullOrEmpty(x.Konto.IBAN) && x.TechDaten.Geloescht == false);
                // Candidates are all undeleted accounts with an empty IBAN, across all clients.
                // Restricting them to the chosen mode happens through their owners below.
                var Bankverbindungen = q1.ToArraySafe();

                #region Ermittlung der Mandanten, Kontakte, Teilnehmer, Mitarbeiter und Mitglieder

                // Mandanten
                List<int> BvMandantenIds = Bankverbindungen.Where(x => x.Firma is Mandanten).Select(x => (int)x.FirmaID).Distinct().ToList();
                // A Mandant passes in AktMandant mode only if it is the current client itself.
                // Unlike the other owner kinds, it has no deleted-flag filter.
                var Mandanten = ctx.FirmenBase.OfType<Mandanten>()
                    .Where(x => BvMandantenIds.Contains(x.ID) && ((ViewModel.Modus == SepaConvertWizardModi.AktMandant && x.ID == ActMandantId) || ViewModel.Modus == SepaConvertWizardModi.AlleMandanten)).ToArraySafe();
                BvMandantenIds.RemoveAll(x => !Mandanten.Any(y => y.ID == x));

                // Kontakte
                List<int> BvKontakteIds = Bankverbindungen.Where(x => x.Firma is Kontakte).Select(x => (int)x.FirmaID).Distinct().ToList();
                // For example, in AktMandant mode with current client 5, a contact whose
                // MandantenId is 7 is not loaded. RemoveAll then drops its ID, so its accounts are
                // not listed.
                var Kontakte = ctx.FirmenBase.OfType<Kontakte>()
                    .Where(x => BvKontakteIds.Contains(x.ID) && ((ViewModel.Modus == SepaConvertWizardModi.AktMandant && x.MandantenId == ActMandantId) || ViewModel.Modus == SepaConvertWizardModi.AlleMandanten)
                    && x.TechDaten.Geloescht == false).ToArraySafe();
                BvKontakteIds.RemoveAll(x => !Kontakte.Any(y => y.ID == x));

                // Teilnehmer
                List<int> BvTnIds = Bankverbindungen.Where(x => x.Person is Teilnehmer).Select(x => (int)x.PersonID).Distinct().ToList();
                var Tn = ctx.PersonenBase.OfType<Teilnehmer>()
                    .Where(x => BvTnIds.Contains(x.ID) && ((ViewModel.Modus == SepaConvertWizardModi.AktMandant && x.MandantenID == ActMandantId) || ViewModel.Modus == SepaConvertWizardModi.AlleMandanten)
                    && x.TechDaten.Geloescht == false).ToArraySafe();
                BvTnIds.RemoveAll(x => !Tn.Any(y => y.ID == x));

                // Mitarbeiter
                List<int> BvMaIds = Bankverbindungen.Where(x => x.Person is Mitarbeiter).Select(x => (int)x.PersonID).Distinct().ToList();
                var Ma = ctx.PersonenBase.OfType<Mitarbeiter>()
                    .Where(x => BvMaIds.Contains(x.ID) && ((ViewModel.Modus == SepaConvertWizardModi.AktMandant && x.MandantID == ActMandantId) || ViewModel.Modus == SepaConvertWizardModi.AlleMandanten)
                    && x.TechDaten.Geloescht == false).ToArraySafe();
                BvMaIds.RemoveAll(x => !Ma.Any(y => y.ID == x));

                // Mitglieder
                List<int> BvMglIds = Bankverbindungen.Where(x => x.Person is Mitglieder).Select(x => (int)x.PersonID).Distinct().ToList();
                var Mgl = ctx.PersonenBase.OfType<Mitglieder>()
                    .Where(x => BvMglIds.Contains(x.ID) && ((ViewModel.Modus == SepaConvertWizardModi.AktMandant && x.MandantID == ActMandantId) || ViewModel.Modus == SepaConvertWizardModi.AlleMandanten)
                    && x.TechDaten.Geloescht == false).ToArraySafe();
                BvMglIds.RemoveAll(x => !Mgl.Any(y => y.ID == x));

                // Ansprechpartner
                List<int> BvApIds = Bankverbindungen.Where(x => x.Person is KontakteAnsprechpartner).Select(x => (int)x.PersonID).Distinct().ToList();
                // Contact persons have no client filter of their own. They must belong to a
                // contact still in the pruned BvKontakteIds, so they inherit that contact's mode
                // and deleted-flag filtering.
                var Ap = ctx.PersonenBase.OfType<KontakteAnsprechpartner>()
                    .Where(x => BvApIds.Contains(x.ID) && BvKontakteIds.Contains(x.KontakteId) && x.TechDaten.Geloescht == false).ToArraySafe();
                BvApIds.RemoveAll(x => !Ap.Any(y => y.ID == x));

                #endregion

                List<SepaConvertWizardBankverbindung> l = new List<SepaConvertWizardBankverbindung>();

                #region Mandanten-Bankverbindungen laden
                // Every entry starts selected. The calculation loop below deselects entries that
                // cannot be converted cleanly.
                l.AddRange(Bankverbindungen.Where(x => x.FirmaID.HasValue && BvMandantenIds.Contains((int)x.FirmaID))
                    .ToList().Select(Bankverbindung => new SepaConvertWizardBankverbindung()
                    {
                        Bankverbindung = Bankverbindung,
                        IsSelected = true,
                        Owner = Mandanten.Where(x => x.ID == Bankverbindung.FirmaID).Select(x => x.Anzeigename).Single(),
                        OwnerKind = "Mandant"
                    }));
                #endregion

                #region Kontakte-Bankverbindungen laden
                l.AddRange(Bankverbindungen.Where(x => x.FirmaID.HasValue && BvKontakteIds.Contains((int)x.FirmaID))
                    .ToList().Select(Bankverbindung => new SepaConvertWizardBankverbindung()
                    {
                        Bankverbindung = Bankverbindung,
                        IsSelected = true,
                        Owner = Kontakte.Where(x => x.ID == Bankverbindung.FirmaID).Select(x => x.Anzeigename).Single(),
                        OwnerKind = "Kontakt"
                    }));
                #endregion

                #region Teilnehmer-Bankverbindungen laden
                l.AddRange(Bankverbindungen.Where(x => x.PersonID.HasValue && BvTnIds.Contains((int)x.PersonID))
                    .ToList().Select(Bankverbindung => new SepaConvertWizardBankverbindung()
                    {
                        Bankverbindung = Bankverbindung,
                        IsSelected = true,
                        Owner = Tn.Where(x => x.ID == Bankverbindung.PersonID).Select(x => x.Name.ToString(NameType.NameFormat.Nachname)).Single(),
                        OwnerKind = "Teilnehmer"
                    }));
                #endregion

                #region Mitarbeiter-Bankverbindungen laden
                l.AddRange(Bankverbindungen.Where(x => x.PersonID.HasValue && BvMaIds.Contains((int)x.PersonID))
                    .ToList().Select(Bankverbindung => new SepaConvertWizardBankverbindung()
                    {
                        Bankverbindung = Bankverbindung,
                        IsSelected = true,
                        Owner = Ma.Where(x => x.ID == Bankverbindung.PersonID).Select(x => x.Name.ToString(NameType.NameFormat.Nachname)).Single(),
                        OwnerKind = "Mitarbeiter"
                    }));
                #endregion

                #region Mitglieder-Bankverbindungen laden
                l.AddRange(Bankverbindungen.Where(x => x.PersonID.HasValue && BvMglIds.Contains((int)x.PersonID))
                    .ToList().Select(Bankverbindung => new SepaConvertWizardBankverbindung()
                    {
                        Bankverbindung = Bankverbindung,
                        IsSelected = true,
                        Owner = Mgl.Where(x => x.ID == Bankverbindung.PersonID).Select(x => x.Name.ToString(NameType.NameFormat.Nachname)).Single(),
                        OwnerKind = "Mitglied"
                    }));
                #endregion

                #region Ansprechpartner-Bankverbindungen laden
                l.AddRange(Bankverbindungen.Where(x => x.PersonID.HasValue && BvApIds.Contains((int)x.PersonID))
                    .ToList().Select(Bankverbindung => new SepaConvertWizardBankverbindung()
                    {
                        Bankverbindung = Bankverbindung,
                        IsSelected = true,
                        Owner = Ap.Where(x => x.ID == Bankverbindung.PersonID).Select(x => x.Name.ToString(NameType.NameFormat.Nachname)).Single(),
                        OwnerKind = "Ansprechpartner"
                    }));
                #endregion

                // Berechnung der Codes für die Objekte
                foreach (SepaConvertWizardBankverbindung bv in l)
                {
                    // Vorhandensein von Kontonummer und BLZ sicherstellen
                    if (String.IsNullOrWhiteSpace(bv.Bankverbindung.Konto.Nummer))
                    {
                        // Keine Kontonummer -> Berechnung nicht möglich
                        bv.HasWarning = true;
                        // An entry without an account number gets a warning and is excluded from
                        // saving.
                        bv.InfoText = "Kontonummer nicht vorhanden";
                        bv.IsSelected = false;
                    }
                    else if (String.IsNullOrWhiteSpace(bv.Bankverbindung.Konto.Bankleitzahl))
                    {
                        // Keine BLZ -> Berechnung nicht möglich
                        bv.HasWarning = true;
                        // An entry with an account number but no bank code gets a warning and is
                        // excluded as well.
                        bv.InfoText = "Bankleitzahl nicht vorhanden";
                        bv.IsSelected = false;
                    }
                    else
                    {
                        // Normale Berechnung ausführen
                        switch (BankverbindungenTyp.AutoDetectBankCodes(bv.Bankverbindung.Konto, true))
                        {
                            // AutoDetectBankCodes receives the Konto object that
                            // SaveBankverbindungen later copies to the database. Any values it
                            // computes are therefore what gets saved for selected entries.
                            case Galvira.Sepa.SepaGermanIBANResult.Success:
                                bv.InfoText = "IBAN und BIC konnten berechnet werden";
                                bv.IsSelected = true;

                                // Wenn es sich um eine SEPA-Bankverbindung handelt und die Berechnung erfolgreich war,
                                // so wird das SEPA-Mandat zu 'vorhanden' geändert(!!!)
                                if (bv.Bankverbindung.NutzungsartID.HasValue && ((BankverbindungNutzungsart)bv.Bankverbindung.NutzungsartID.Value).HasFlag(BankverbindungNutzungsart.BankeinzugSepa))
                                {
                                    // The SEPA mandate fields are set only when the usage flags
                                    // include BankeinzugSepa. They live inside Konto and are saved
                                    // together with the computed codes.
                                    bv.Bankverbindung.Konto.SepaLastschriftmandat = true;
                                    bv.Bankverbindung.Konto.SepaLastschriftmandatDatum = DateTime.Now.Date;
                                    bv.Bankverbindung.Konto.Mandatsart = 0;
                                    // Mandatsart and Ausführungsmodalität are set to fixed values
                                    // alongside the mandate flag and date.
                                    bv.Bankverbindung.Konto.Ausführungsmodalität = 1;
                                }
                                break;
                            case Galvira.Sepa.SepaGermanIBANResult.InvalidAccount:
                            case Galvira.Sepa.SepaGermanIBANResult.InvalidBankCode:
                            case Galvira.Sepa.SepaGermanIBANResult.Error:
                                bv.HasError = true;
                                // The error text comes from a static member of
                                // BankverbindungenTyp, read right after the call that set it.
                                bv.InfoText = "Berechnung fehlgeschlagen: " + BankverbindungenTyp.LastAutoDetectBankCodesExceptionMessage;
                                bv.IsSelected = false;
                                break;
                            case Galvira.Sepa.SepaGermanIBANResult.NormalizedAccount:
                                bv.HasWarning = true;
                                // A normalized account still produced codes but is only a warning.
                                // It is deselected, so it is saved only if it is selected again
                                // before finishing.
                                bv.InfoText = "IBAN und BIC wurden berechnet, jedoch besteht das Ergebnis aus Näherungswerten werden (Kontonummer unvollständig?). Prüfung erforderlich.";
                                bv.IsSelected = false;
                                break;
                        }
                    }
                }

                // Result values not handled by the switch leave the entry selected, with no info
                // text and no flags.
                return l;
            }
        }
    }
}
