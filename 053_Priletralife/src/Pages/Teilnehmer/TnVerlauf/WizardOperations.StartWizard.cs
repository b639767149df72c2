/*
 * Starts the participation wizard for one person: it loads the person and their registrations,
 * works out the current stage and the list of stages the user can switch to, and shows the edit
 * dialog on the UI thread. A WizardOperationsContext carries the inputs, the shared data context
 * and the loaded entities through every step. The dialog's outcome is copied back into the
 * context, and only an accepted result leads to Execute on a new WizardOperations instance. The
 * splash screen and cursor are always reset at the end, even when loading fails.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Pages.Teilnehmer.TnVerlauf
{
    internal partial class WizardOperations
    {
        /// <summary>
        /// Loads, asks the user and applies the changes within one data context. It returns without
        /// a dialog when no non-deleted person has the ID. ClearCursor only controls whether the
        /// mouse cursor override is cleared at the end.
        /// </summary>
        internal static void StartWizard(int PersonID, int? AktiveMaßnahmeID, bool ClearCursor = false, TnOrderWizardStartModes? StartMode = null, bool SendCorrection = false)
        {
            // The Profi mode is read once, from whether left Ctrl is held at the moment the wizard
            // starts.
            var c = new WizardOperationsContext()
            {
                PersonID = PersonID,
                AktiveMaßnahmeID = AktiveMaßnahmeID,
                StartMode = StartMode,
                SendCorrection = SendCorrection,
                IsInProfiMode = Keyboard.IsKeyDown(Key.LeftCtrl)
            };

            var st = $"Starte Maßnahmeassistent über statische Funktion ({(c.IsInProfiMode ? "Profi" : "Standard")}-Modus)";
            Log.Info(st);
            MainModule.ActivateSplashScreen("Teilnahme-Assistent wird geladen...", true, true, SplashScreenPosition.CenterPage);
            try
            {
                // The context is stored in c.db and disposed after the dialog and Execute have
                // finished, so every entity below stays attached to this one context.
                using (QlDataContext db = ConnectionManager.NewDataContext("StartWizard"))
                {
                    c.db = db;
                    c.AktiveStufe = null;
                    c.AktAuftragsStufe = null;
                    c.AuftragEmawDaten = null;
                    c.AktiveMaßnahme = null;
                    // The ID is first looked up as a Teilnehmer, with registrations and their
                    // orders loaded eagerly and soft-deleted rows excluded.
                    c.Tn = db.Teilnehmer.Include("Registrierungen").Include("Registrierungen.Auftrag").Where(x => x.ID == c.PersonID && !x.TechDaten.Geloescht).FirstOrDefault();
                    if (c.Tn == null)
                    {
                        // If no Teilnehmer matches, the same ID is tried as a Fälle. If neither
                        // matches, Tn, TVerläufe and MandantID stay null, and the rest is skipped.
                        c.Tn = db.Fälle.Include("Registrierungen").Include("Registrierungen.Auftrag").Where(x => x.ID == c.PersonID && !x.TechDaten.Geloescht).FirstOrDefault();
                        c.TVerläufe = c.Tn?.Registrierungen.ToArray();
                        c.MandantID = ((Fälle)c.Tn)?.MandantID;
                    }
                    else
                    {
                        c.TVerläufe = ((Priletra.life.data.EntityClasses.Teilnehmer)c.Tn).Registrierungen.ToArray();
                        c.MandantID = ((Priletra.life.data.EntityClasses.Teilnehmer)c.Tn).MandantenID;
                    }
                    if (c.Tn != null)
                    {
                        if (c.AktiveMaßnahmeID.HasValue)
                        {
                            c.AktiveMaßnahme = c.TVerläufe.Where(t => t.ID == c.AktiveMaßnahmeID).FirstOrDefault();
                            if (c.AktiveMaßnahme != null)
                            {
                                var stufen = db.TeilnahmeverlaufsStufen.Where(x => x.TeilnahmeverlaufID == c.AktiveMaßnahme.ID && !x.TechDaten.Geloescht).Select(x => new { x, x.Auftragsstufe }).ToArray();
                                var zust = db.TeilnehmerZustaendigkeiten.Where(x => x.TeilnahmeverlaufID == c.AktiveMaßnahme.ID && !x.TechDaten.Geloescht).Select(x => new { x, x.Zustaendigkeit }).ToArray();
                            }
                        }

                        var AsaPhase1 = false;
                        var AsaPhase1Running = false;
                        // A new Teilnahmeverlauf is created for every run, even when an existing
                        // measure is edited, so the dialog can offer a new one.
                        var NeueTNV = Managers.TeilnahmeManager.CreateNewTeilnahmeverlauf(c.PersonID);
                        var NeueTNVZwischenStufe = new TeilnahmeverlaufsStufen();
                        var NeueTNVStufe = new TeilnahmeverlaufsStufen();
                        var TnStufen = Array.Empty<TnEditModel.StufenwechselStufe>();
                        var emdata = (TeilnehmerEmawDaten)null;
                        var Ergebnis = (Massnahmeergebnisse)null;

                        if (c.AktiveMaßnahme != null)
                        {
                            var aufträge = c.AktiveMaßnahme.Qualifizierungsstufen.Where(s => !s.TechDaten.Geloescht && s.Auftragsstufe != null).Select(s => s.Auftragsstufe.AuftraegeID).ToList();
                            var aufntr = db.Auftraege.Where(a => aufträge.Contains(a.ID)).ToArray();
                            c.AuftragEmawDaten = db.AuftraegeEmawDaten.Where(x => c.AktiveMaßnahme.AuftragID == x.AuftragID).FirstOrDefault();
                            c.Time = db.ServerTime.Date;
                            // Picks the current stage. Among stages whose real start is on or
                            // before today, the first choice is a stage with no end or one that
                            // ends today or later, then the latest start, then the earliest end,
                            // then the planned period. If no stage has started yet, the earliest
                            // non-deleted stage is used. Example: today is 1 March, stage A runs 1
                            // Jan to 1 Feb and stage B starts 2 Feb with no end; B wins because it
                            // is still running.
                            c.AktiveStufe = c.AktiveMaßnahme.Qualifizierungsstufen.Where(x => x.RealerZeitraum.Von <= c.Time).OrderByDescending(x => x.RealerZeitraum.Bis == null || x.RealerZeitraum.Bis >= c.Time).ThenByDescending(x => x.RealerZeitraum.Von).ThenBy(x => x.RealerZeitraum.Bis).ThenByDescending(x => x.GeplanterZeitraum.Von).ThenBy(x => x.GeplanterZeitraum.Bis).Take(1)
                                .Concat(c.AktiveMaßnahme.Qualifizierungsstufen.Where(x => !x.TechDaten.Geloescht).OrderBy(x => x.RealerZeitraum.Von).Take(1)).FirstOrDefault();
                            // Only the measure-level result is wanted, the row with no section ID.
                            // If there is none, an unsaved new one is handed to the dialog.
                            Ergebnis = db.Massnahmeergebnisse.Where(m => m.TeilnahmeverlaufID == c.AktiveMaßnahme.ID && m.TeilnahmeverlaufAbschnittID == null).FirstOrDefault();
                            if (Ergebnis == null)
                                Ergebnis = new Massnahmeergebnisse() { TeilnahmeverlaufID = c.AktiveMaßnahme.ID };
                            // When several rows exist for the registration, the one with the
                            // highest ID is used.
                            emdata = db.TeilnehmerEmawDaten.Where(ed => ed.RegistrierungID == c.AktiveMaßnahme.ID).OrderByDescending(ed => ed.ID).Take(1).FirstOrDefault();
                            // True only if the measure is Emaw-active, the latest Emaw data has
                            // process branch "10" and a completed entry, and the stage chosen by
                            // the same ranking as AktiveStufe has an order stage with code "VP".
                            AsaPhase1 = c.AktiveMaßnahme.EmawAktiv && emdata != null && emdata.VerfahrenszweigNummer == "10" && emdata.Eintritt.Erledigt && c.AktiveMaßnahme.Qualifizierungsstufen.Where(x => x.RealerZeitraum.Von <= c.Time).OrderByDescending(x => x.RealerZeitraum.Bis == null || x.RealerZeitraum.Bis >= c.Time).ThenByDescending(x => x.RealerZeitraum.Von).ThenBy(x => x.RealerZeitraum.Bis).ThenByDescending(x => x.GeplanterZeitraum.Von).ThenBy(x => x.GeplanterZeitraum.Bis).Take(1)
                                .Concat(c.AktiveMaßnahme.Qualifizierungsstufen.Where(x => !x.TechDaten.Geloescht).OrderBy(x => x.RealerZeitraum.Von).Take(1)).Take(1).Any(x => x.AuftraegeStufenID.HasValue && x.Auftragsstufe.Kuerzel == "VP");
                            // emdata cannot be null here, because AsaPhase1 already requires it.
                            // The phase counts as running while its end is neither done nor has an
                            // ID.
                            AsaPhase1Running = AsaPhase1 && !emdata.AsaPhase1Ende.Erledigt && !emdata.AsaPhase1Ende.ID.HasValue;
                            if (AsaPhase1Running)
                            {
                                // Builds the switch list from one entry per non-deleted existing
                                // stage, ordered by real start or else planned start. After these
                                // come all non-deleted stages of the measure's order, ordered by
                                // start and name and labelled with "-neu".
                                TnStufen = c.AktiveMaßnahme.Qualifizierungsstufen.Where(x => !x.TechDaten.Geloescht).OrderBy(x => x.RealerZeitraum.Von ?? x.GeplanterZeitraum.Von).Select(x => new TnEditModel.StufenwechselStufe()).Concat(db.AuftraegeStufen.Where(stufe => stufe.AuftraegeID == c.AktiveMaßnahme.AuftragID == true && stufe.TechDaten.Geloescht == false && stufe.TechDaten.Geloescht == false).OrderBy(stufe => stufe.Zeitraum.Von).ThenBy(stufe => stufe.Bezeichnung)
                                    .Select(stufe => new { stufe.ID, stufe.Bezeichnung, stufe.Zeitraum, stufe.Kuerzel }).ToArray().Select(stufe => new TnEditModel.StufenwechselStufe() { AuftragsStufeID = stufe.ID, Bezeichnung = $"{stufe.Bezeichnung} ({stufe.Zeitraum}) -neu", Kürzel = stufe.Kuerzel, Zeitraum = stufe.Zeitraum })).ToArray();
                                // Existing stage entries with a missing start or end get the
                                // missing bound from the order stage entry with the same
                                // AuftragsStufeID. Example: start 1 Feb, no end, order stage runs
                                // 1 Jan to 30 Jun; the end becomes 30 Jun and the start stays.
                                var TnStufenPlusMaße = TnStufen.Where(x => x.ID.HasValue && x.AuftragsStufeID.HasValue && (!x.Zeitraum.Von.HasValue || !x.Zeitraum.Bis.HasValue)).ToArray();
                                for (int i = 0; i < TnStufenPlusMaße.Length; i++)
                                {
                                    var TnStufe = TnStufenPlusMaße[i];
                                    var aStufe = TnStufen.Where(x => !x.ID.HasValue && x.AuftragsStufeID.HasValue && x.AuftragsStufeID.Value == TnStufe.AuftragsStufeID).FirstOrDefault();
                                    if (aStufe != null)
                                    {
                                        if (!TnStufe.Zeitraum.Von.HasValue)
                                            TnStufe.Zeitraum.Von = aStufe.Zeitraum.Von;
                                        if (!TnStufe.Zeitraum.Bis.HasValue)
                                            TnStufe.Zeitraum.Bis = aStufe.Zeitraum.Bis;
                                    }
                                }
                                // The current order stage is the list entry whose AuftragsStufeID
                                // matches the active stage's order stage.
                                if (c.AktiveStufe != null)
                                    c.AktAuftragsStufe = TnStufen.Where(x => x.AuftragsStufeID == c.AktiveStufe.AuftraegeStufenID && x.AuftragsStufeID.Value == x.AuftragsStufeID.Value).FirstOrDefault();
                            }
                            else
                            {
                                // The active stage's own order stage is left out of the list, so
                                // the user is not offered a switch to the stage they are already
                                // in.
                                var asid = c.AktiveStufe?.AuftraegeStufenID;
                                // AsNoTracking keeps these read-only stage rows out of the change
                                // tracker, so the later save does not include them.
                                TnStufen = db.AuftraegeStufen.AsNoTracking().Where(stufe => stufe.AuftraegeID == c.AktiveMaßnahme.AuftragID == true && stufe.TechDaten.Geloescht == false && (asid == null || stufe.ID != asid)).OrderBy(stufe => stufe.Zeitraum.Von).ThenBy(stufe => stufe.Bezeichnung)
                                    .Select(stufe => new TnEditModel.StufenwechselStufe() { AuftragsStufeID = stufe.ID, Bezeichnung = string.Format("{0} ({1})", stufe.Bezeichnung, stufe.Zeitraum), Kürzel = stufe.Kuerzel, Zeitraum = stufe.Zeitraum }).ToArray();
                                if (c.AktiveStufe?.AuftraegeStufenID != null)
                                    c.AktAuftragsStufe = TnStufen.Where(x => x.AuftragsStufeID == c.AktiveStufe.AuftraegeStufenID && x.Zeitraum.Bis == null).FirstOrDefault();
                            }
                        }

                        // Outputs are reset before the dialog so that a dialog closed without
                        // setting them reads as not accepted.
                        c.dlg = null;
                        c.Result = false;
                        c.TnEditObj = null;
                        // Dispatcher.Invoke waits until the dialog handling on the UI thread
                        // returns, so c.Result and c.TnEditObj are set before the check below.
                        App.Dispatcher.Invoke(() => ShowTnEditDialog(c, db, NeueTNV, NeueTNVZwischenStufe, NeueTNVStufe, TnStufen, emdata, Ergebnis, AsaPhase1, AsaPhase1Running));

                        if (c.Result)
                        {
                            var Neu = c.TnEditObj.NeueWerte;
                            // Execute runs on the UI thread. It receives the new entities created
                            // above and the result object as edited in the dialog.
                            App.Dispatcher.Invoke(() => new WizardOperations { NeueTNV = NeueTNV, NeueTNVZwischenStufe = NeueTNVZwischenStufe, NeueTNVStufe = NeueTNVStufe, Ergebnis = c.TnEditObj.Ergebnis }.Execute(c, c.TnEditObj, c.dlg));
                        }

                        // The participant period is regenerated for any existing measure, whether
                        // or not the dialog was accepted.
                        if (c.AktiveMaßnahme != null)
                            Managers.TeilnahmeManager.GenerateTnZeitraum(c.AktiveMaßnahme, db);
                    }
                }
            }
            finally
            {
                if (ClearCursor)
                {
                    // BeginInvoke queues the reset without waiting, so the method can return
                    // before the UI thread runs it.
                    App.Dispatcher.BeginInvoke(() => Mouse.OverrideCursor = null);
                }
                App.Dispatcher.BeginInvoke(() => MainModule.DeactivateSplashScreen());
            }
        }
    }

    internal partial class WizardOperations
    {
        /// <summary>
        /// Wraps the dialog inputs in a closure object, shows it and copies the window, the
        /// accepted flag and the edit model back into the shared context.
        /// </summary>
        private static void ShowTnEditDialog(WizardOperationsContext c, QlDataContext db, Teilnahmeverlauf NeueTNV, TeilnahmeverlaufsStufen NeueTNVZwischenStufe, TeilnahmeverlaufsStufen NeueTNVStufe,
            TnEditModel.StufenwechselStufe[] TnStufen, TeilnehmerEmawDaten emdata, Massnahmeergebnisse Ergebnis, bool AsaPhase1, bool AsaPhase1Running)
        {
            var g = new TnEditDialogClosure { Context = c, TnStufen = TnStufen, emdata = emdata, Ergebnis = Ergebnis, AsaPhase1 = AsaPhase1, AsaPhase1Running = AsaPhase1Running };
            g.ShowDialog();
            c.dlg = g.dlg;
            c.Result = g.Result;
            c.TnEditObj = g.TnEditObj;
        }

        /// <summary>
        /// These four fields are set by the object initializer in StartWizard, just before Execute
        /// runs on the same instance.
        /// </summary>
        private Teilnahmeverlauf NeueTNV;
        private TeilnahmeverlaufsStufen NeueTNVZwischenStufe;
        private TeilnahmeverlaufsStufen NeueTNVStufe;
        private Massnahmeergebnisse Ergebnis;

        private sealed partial class TnEditDialogClosure
        {
            /// <summary>
            /// Holds the inputs for one dialog showing. dlg, Result and TnEditObj carry its outcome
            /// back to ShowTnEditDialog.
            /// </summary>
            public WizardOperationsContext Context;
            public TnEditModel TnEditObj;
            public TnEditModel.StufenwechselStufe[] TnStufen;
            public TeilnehmerEmawDaten emdata;
            public Massnahmeergebnisse Ergebnis;
            public bool AsaPhase1;
            public bool AsaPhase1Running;
            public TnMassnahmeWizardWindow dlg;
            public bool Result;
        }
    }

    /// <summary>
    /// Per-run state shared by StartWizard, ShowTnEditDialog and Execute. The first five fields are
    /// the start parameters, and the rest are filled while loading and after the dialog.
    /// </summary>
    internal class WizardOperationsContext
    {
        public int PersonID;
        public int? AktiveMaßnahmeID;
        public TnOrderWizardStartModes? StartMode;
        public bool SendCorrection;
        public bool IsInProfiMode;

        public TnEditModel.StufenwechselStufe AktAuftragsStufe;
        public Teilnahmeverlauf AktiveMaßnahme;
        public TeilnahmeverlaufsStufen AktiveStufe;
        public AuftraegeEmawDaten AuftragEmawDaten;
        public int? MandantID;
        /// <summary>
        /// Server date without time. It is the reference day for choosing the current stage.
        /// </summary>
        public DateTime Time;
        /// <summary>
        /// Holds either a Teilnehmer or a Fälle, and the code casts it to the matching type.
        /// </summary>
        public PersonenBase Tn;
        public Teilnahmeverlauf[] TVerläufe;
        public TnMassnahmeWizardWindow? dlg;
        public bool Result;
        public TnEditModel TnEditObj;
        public QlDataContext db;
    }
}
