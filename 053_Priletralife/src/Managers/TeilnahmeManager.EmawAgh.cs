/*
 * Runs an eMAW/AGH participation wizard for one existing participation: it loads the
 * participation, its stages, result record and latest eMAW status record from the context. It
 * builds a TnEditModel with dates, supervisor, locations and status flags and shows it in
 * TnMassnahmeWizardWindow. If the dialog is confirmed, the chosen mode (non-start, cancel, end,
 * suspend, resume, correct entry) rewrites the participation status and stage date ranges. It then
 * recomputes the participation period with GenerateTnZeitraum, saves, and signals pages and global
 * listeners to refresh. A splash screen covers the whole run and is removed in a finally block,
 * even on failure.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.Interfaces.DI;
using Raldero.Types.Enums;
using Priletra.life.Content.Personen.Teilnahme;
using Priletra.life.Content.Teilnahme.Views;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Pages.Teilnehmer.TnVerlauf;
using System;
using System.Collections.Generic;
using System.Linq;
using static Priletra.life.Pages.Teilnehmer.TnVerlauf.TnEditModel;

namespace Priletra.life.Managers;

public partial class TeilnahmeManager : ITnManager
{
    /// <summary>
    /// Opens the wizard for AktiveMaßnahme and applies the confirmed mode to the tracked entities
    /// of db. Eintritt is passed to SetOnlyEintrittAustrittMode. Nothing in this method calls
    /// SaveChanges unless the dialog returns true.
    /// </summary>
    internal static void EmawAGHStartWizard(QlDataContext db, Teilnahmeverlauf AktiveMaßnahme, bool Eintritt)
    {
        // Shown before the try so that the finally block always has a splash screen to deactivate.
        MainModule.ActivateSplashScreen("Teilnahme-Assistent wird geladen...", true, true, SplashScreenPosition.CenterPage);
        try
        {
            // Materialising these tracked queries loads the stages with their order stages and the
            // responsibilities with their responsibility records into the context. The navigation
            // collections read below can then find them.
            var teilnahmeverlaufsStufen = db.TeilnahmeverlaufsStufen.Where((TeilnahmeverlaufsStufen x) => x.TeilnahmeverlaufID == AktiveMaßnahme.ID && x.TechDaten.Geloescht == false);
            var aufträge = teilnahmeverlaufsStufen.Select((TeilnahmeverlaufsStufen x) => new { x, x.Auftragsstufe }).ToArray();
            var teilnahmeverlaufszustaendigkeit = db.TeilnehmerZustaendigkeiten.Where((TeilnehmerZustaendigkeiten x) => x.TeilnahmeverlaufID == AktiveMaßnahme.ID && x.TechDaten.Geloescht == false).Select((TeilnehmerZustaendigkeiten x) => new { x, x.Zustaendigkeit }).ToArray();
            db.LoadProperty(AktiveMaßnahme, "Auftrag");
            CreateNewTeilnahmeverlauf(AktiveMaßnahme.TeilnehmerID.GetValueOrDefault());
            TeilnahmeverlaufsStufen local_AktiveStufe = null;
            TeilnahmeverlaufsStufen local_NeueStufe = new TeilnahmeverlaufsStufen();
            TeilnahmeverlaufsStufen local_AlteStufe = new TeilnahmeverlaufsStufen();
            StufenwechselStufe[] local_StufenOptionen = Array.Empty<StufenwechselStufe>();
            AuftraegeEmawDaten AGHVorlage;
            Massnahmeergebnisse Ergebnis;
            lock (db)
            {
                // Collects the order IDs referenced by the participation's stages, so that the
                // orders can be loaded in one query.
                List<int> aufträge2 = (from s in AktiveMaßnahme.Qualifizierungsstufen
                    where s.Auftragsstufe != null
                    select s.Auftragsstufe.AuftraegeID).ToList();
                // The result is discarded; the query only runs so that the matching orders become
                // tracked by the context.
                db.Auftraege.Where((Auftraege a) => aufträge2.Contains(a.ID)).ToArray();
                AGHVorlage = db.AuftraegeEmawDaten.Where((AuftraegeEmawDaten x) => AktiveMaßnahme.AuftragID == x.AuftragID).FirstOrDefault();
                // Stage selection uses the server's date, while the later updates use the local
                // clock.
                DateTime date = db.ServerTime.Date;
                // Picks the active stage among non-deleted stages that have started by today or
                // have no start. Stages still running (no end, or end on or after today) come
                // first, then latest real start, earliest real end, latest planned start, earliest
                // planned end. Example: today 10 May, stages 1–30 Apr and 1 May–open gives the May
                // stage. If no stage has started, the Concat fallback returns the non-deleted
                // stage with the earliest real start.
                local_AktiveStufe = (from aktstufe in AktiveMaßnahme.Qualifizierungsstufen
                    where !aktstufe.TechDaten.Geloescht && (!aktstufe.RealerZeitraum.Von.HasValue || aktstufe.RealerZeitraum.Von.Value <= date)
                    orderby (!aktstufe.RealerZeitraum.Bis.HasValue || aktstufe.RealerZeitraum.Bis.Value >= date) descending, aktstufe.RealerZeitraum.Von descending, aktstufe.RealerZeitraum.Bis, aktstufe.GeplanterZeitraum.Von descending, aktstufe.GeplanterZeitraum.Bis
                    select aktstufe).Take(1).Concat((from x in AktiveMaßnahme.Qualifizierungsstufen
                    where !x.TechDaten.Geloescht
                    orderby x.RealerZeitraum.Von
                    select x).Take(1)).FirstOrDefault();
                // The overall result is the one without a section ID. If none exists, a new
                // unsaved one is prepared, and it is only added further down if a field gets
                // filled.
                Ergebnis = db.Massnahmeergebnisse.Where((Massnahmeergebnisse m) => m.TeilnahmeverlaufID == AktiveMaßnahme.ID && !m.TeilnahmeverlaufAbschnittID.HasValue).FirstOrDefault();
                if (Ergebnis == null)
                {
                    Ergebnis = new Massnahmeergebnisse();
                    Ergebnis.TeilnahmeverlaufID = AktiveMaßnahme.ID;
                }
            }
            // The newest eMAW record for this registration, chosen by highest ID, drives all the
            // status flags below; null leaves them false.
            TeilnehmerEmawDaten RueckmeldeListe = db.TeilnehmerEmawDaten.Where((TeilnehmerEmawDaten ed) => ed.RegistrierungID == AktiveMaßnahme.ID).OrderByDescending((TeilnehmerEmawDaten ed) => ed.ID).Take(1).FirstOrDefault();
            TnEditModel AGHDC;
            lock (db)
            {
                AGHDC = new TnEditModel();
                AGHDC.AllowNewTNV = false;
                AGHDC.AlteTNV = AktiveMaßnahme;
                AGHDC.AlteTNVStufe = local_AktiveStufe;
                // The cast to a nullable enum lets FirstOrDefault return null when no person row
                // exists, so both a missing participant ID and a missing person fall back to
                // unbekannt.
                AGHDC.Geschlecht = ((!AktiveMaßnahme.TeilnehmerID.HasValue) ? Geschlecht.unbekannt : (db.PersonenBase.Where((PersonenBase x) => x.ID == AktiveMaßnahme.TeilnehmerID.Value).Select((PersonenBase x) => (Geschlecht?)x.Geschlecht).FirstOrDefault() ?? Geschlecht.unbekannt));
                AGHDC.NeueWerte = new NeueWerte
                {
                    Einstiegsdatum = AktiveMaßnahme.FoerderZeitraum.Von,
                    Ausstiegsdatum = AktiveMaßnahme.FoerderZeitraum.Bis,
                    BetreuerID = (from b in AktiveMaßnahme.Zustaendigkeiten
                        where b.Zustaendigkeit != null && b.Zustaendigkeit.IstIntern && b.Zustaendigkeit.InternArt == 1
                        select b.MitarbeiterID).FirstOrDefault()
                };
                // The code treats status 4 as the waiting state here and in the stage handling
                // below.
                AGHDC.IsWaiting = AktiveMaßnahme.Status == 4;
                // AGH needs eMAW to be active and the order's type abbreviation to start with
                // "AGH". It relies on Auftrag having been loaded earlier.
                AGHDC.IsAgh = AktiveMaßnahme.EmawAktiv && db.AuftraegeTypen.Where<AuftraegeTypen>(ed => (ed.Kuerzel.StartsWith("AGH") && ed.ID == AktiveMaßnahme.Auftrag.TypID) == true).Any();
                AGHDC.IsAsa = false;
                AGHDC.IsAsaPhaseI = false;
                AGHDC.HasAghAbrechnung = db.AghAbrechnungenTn.Any<AghAbrechnungenTn>((AghAbrechnungenTn x) => x.TeilnahmeverlaufID == AktiveMaßnahme.ID && x.TechDaten.Geloescht == false && x.Abrechnung.TechDaten.Geloescht == false);
                AGHDC.Ergebnis = Ergebnis;
                AGHDC.VerwendetStufen = AktiveMaßnahme.Auftrag != null && AktiveMaßnahme.Auftrag.VerwendetStufen;
                AGHDC.Stufen = ((AktiveMaßnahme.Auftrag != null && AktiveMaßnahme.Auftrag.VerwendetStufen) ? (from stufe in local_StufenOptionen
                        where !stufe.ID.HasValue
                        select new AuftragAbschnittModel
                        {
                            ID = stufe.AuftragsStufeID,
                            Bezeichnung = stufe.Bezeichnung.Substring(0, stufe.Bezeichnung.Length - 6)
                        }).ToArray() : null);
                // Locations are the non-deleted addresses of the order's client company, sorted by
                // display name. They are read without tracking because the dialog only displays
                // them.
                AGHDC.Standorte = db.FirmenAdressen.AsNoTracking().Where((FirmenAdressen standort) => AktiveMaßnahme.Auftrag.MandantenID == standort.FirmaId && standort.TechDaten.Geloescht == false).OrderBy((FirmenAdressen standort) => standort.Anzeigename).Select((FirmenAdressen standort) => new StandortModel
                {
                    ID = standort.ID,
                    Anzeigename = standort.Anzeigename,
                    Anschrift = standort.Anschrift
                }).ToArray();
                AGHDC.VorMassnahmen = null;
                // eMAW and AGH exclude each other: eMAW requires the participation flag, no AGH
                // type, and the order's eMAW template to be active.
                AGHDC.IsEmaw = AktiveMaßnahme != null && AktiveMaßnahme.EmawAktiv && !AGHDC.IsAgh && (AGHVorlage?.EmawAktiv ?? false);
                // Automatic sending is only possible within eMAW and only if the template enables
                // AutoSendAW.
                AGHDC.IsAutoAw = AGHDC.IsEmaw && (AGHVorlage?.AutoSendAW ?? false);
                // An AGH exit notice is due once the funding period has ended or has no end, the
                // agency's confirmation is done, and neither exit nor non-start has been confirmed
                // or reported by the provider.
                AGHDC.NeedsAGHAustritt = AGHDC.IsAgh && ((!AktiveMaßnahme.FoerderZeitraum.Bis.HasValue || DateTime.Now >= AktiveMaßnahme.FoerderZeitraum.Bis.Value) && RueckmeldeListe != null && RueckmeldeListe.ZusageAA.Erledigt && !RueckmeldeListe.AustrittBestätigung.Erledigt && !RueckmeldeListe.AustrittVorzeitigTräger.ID.HasValue && !RueckmeldeListe.NichtantrittBestätigung.Erledigt && !RueckmeldeListe.NichtantrittTräger.ID.HasValue);
                // A contact reply is needed either when contact registration is done but neither
                // reply nor registration exists, or, for AGH only, when registration is done but
                // the provider has neither accepted nor declined.
                AGHDC.NeedsRueckmeldungKontakt = AktiveMaßnahme != null && AktiveMaßnahme.EmawAktiv && RueckmeldeListe != null && ((RueckmeldeListe.AnmeldungKontakt.Erledigt && !RueckmeldeListe.RueckmeldungKontakt.ID.HasValue && !RueckmeldeListe.Anmeldung.ID.HasValue) || (RueckmeldeListe.Anmeldung.Erledigt && !RueckmeldeListe.ZusageTräger.ID.HasValue && !RueckmeldeListe.AbsageTräger.ID.HasValue && AGHDC.IsAgh));
                // Sending a contact reply is offered only outside AGH, after contact registration
                // and before any reply.
                AGHDC.CanSendRueckmeldungKontakt = AktiveMaßnahme != null && AktiveMaßnahme.EmawAktiv && RueckmeldeListe != null && RueckmeldeListe.AnmeldungKontakt.Erledigt && !RueckmeldeListe.RueckmeldungKontakt.ID.HasValue && !AGHDC.IsAgh;
                // Outside AGH, entry or non-start must be reported once registration is done and
                // no entry exists.
                AGHDC.NeedsEintrittNichtAntritt = AktiveMaßnahme != null && AktiveMaßnahme.EmawAktiv && RueckmeldeListe != null && RueckmeldeListe.Anmeldung.Erledigt && !RueckmeldeListe.Eintritt.ID.HasValue && !AGHDC.IsAgh;
                AGHDC.StufenwechselStufen = (AGHDC.IsAsa ? (from x in local_StufenOptionen.OrderByDescending((StufenwechselStufe x) => x.Kürzel == "AP").ThenBy((StufenwechselStufe x) => !x.ID.HasValue)
                        select x).ToArray() : local_StufenOptionen);
                // Preselects the option whose abbreviation matches the active stage's order stage
                // (true sorts first when ordering descending), otherwise the option starting
                // earliest.
                AGHDC.NeueStufe = AGHDC.StufenwechselStufen.OrderByDescending((StufenwechselStufe x) => x.Kürzel == local_AktiveStufe?.Auftragsstufe?.Kuerzel).ThenBy((StufenwechselStufe x) => x.Zeitraum.Von).FirstOrDefault();
            }
            TnMassnahmeWizardWindow win = new TnMassnahmeWizardWindow
            {
                DataContext = AGHDC,
                db = db
            };
            // Mode is set after DataContext so the window already has the model when restricted to
            // entry/exit handling.
            win.SetOnlyEintrittAustrittMode(Eintritt);
            TnEditModel dialogModel = (TnEditModel)win.DataContext;
            // Only an explicit true result applies changes; cancel or close leaves the method
            // without saving.
            if (win.ShowDialog(false) == true)
            {
                NeueWerte NeueWerte = dialogModel.NeueWerte;
                switch (win.Modus)
                {
                case TnEditModus.MaßnahmeNichtantritt:
                {
                    // Non-start sets status 1 and always stamps the status date with the current
                    // time.
                    AktiveMaßnahme.Status = 1;
                    AktiveMaßnahme.StatusSeit = DateTime.Now;
                    if (local_AktiveStufe != null)
                    {
                        // If the active stage is waiting, it is closed today and the first waiting
                        // stage found has all its dates cleared. Otherwise the active stage's
                        // dates are cleared and the waiting stage, if any, is closed today. In the
                        // first case, FirstOrDefault on the waiting stage can be null and is
                        // dereferenced without a check.
                        if (local_AktiveStufe.Status == 4)
                        {
                            local_AktiveStufe.RealerZeitraum.Bis = DateTime.Now.Date;
                            int astatus = 4;
                            TeilnahmeverlaufsStufen wartendeStufe = db.TeilnahmeverlaufsStufen.Where((TeilnahmeverlaufsStufen stufe) => stufe.TeilnahmeverlaufID == AktiveMaßnahme.ID & stufe.TechDaten.Geloescht == false & stufe.Status == astatus).FirstOrDefault();
                            wartendeStufe.RealerZeitraum.Von = null;
                            wartendeStufe.RealerZeitraum.Bis = null;
                            wartendeStufe.GeplanterZeitraum.Von = null;
                            wartendeStufe.GeplanterZeitraum.Bis = null;
                        } else
                        {
                            local_AktiveStufe.RealerZeitraum.Von = null;
                            local_AktiveStufe.RealerZeitraum.Bis = null;
                            local_AktiveStufe.GeplanterZeitraum.Von = null;
                            local_AktiveStufe.GeplanterZeitraum.Bis = null;
                            int wstatus = 4;
                            TeilnahmeverlaufsStufen offeneWartestufe = db.TeilnahmeverlaufsStufen.Where((TeilnahmeverlaufsStufen stufe) => stufe.TeilnahmeverlaufID == AktiveMaßnahme.ID & stufe.TechDaten.Geloescht == false & stufe.Status == wstatus).FirstOrDefault();
                            if (offeneWartestufe != null)
                            {
                                offeneWartestufe.RealerZeitraum.Bis = DateTime.Now.Date;
                            }
                        }
                    }
                    // The result is added only if it is not yet tracked and at least one of goal
                    // reached, destination reason or termination reason is set. This keeps an
                    // untouched new record out of the database.
                    if (Ergebnis != null && !db.IsInContext(Ergebnis) && (Ergebnis.MassnahmzielErreicht.HasValue || Ergebnis.VerbleibsgrundID.HasValue || Ergebnis.BeendigungsgrundID.HasValue))
                    {
                        db.Massnahmeergebnisse.Add(Ergebnis);
                    }
                    // Called after stage dates change and before SaveChanges, so its period
                    // changes are saved in the same call.
                    GenerateTnZeitraum(dialogModel.AlteTNV, db, false);
                    db.SaveChanges();
                    // The results page is marked for reload because the result record may have
                    // changed.
                    BasePage.MustReload(typeof(ErgebnissePage), null);
                    MainModule.TeilnehmerOperations.RefreshReg(AktiveMaßnahme.ID);
                    MainModule.FireGlobalEvent(MainModule.PossibleGlobalEvents.Wichtige_TNDaten_geändert, null);
                    break;
                }
                case TnEditModus.MaßnahmeAbbrechen:
                {
                    // Cancelling sets status 2; when the exit is only being corrected, the
                    // original status date is kept.
                    AktiveMaßnahme.Status = 2;
                    if (!NeueWerte.AustrittKorrigieren)
                    {
                        AktiveMaßnahme.StatusSeit = DateTime.Now;
                    }
                    if (local_AktiveStufe != null)
                    {
                        // The active stage ends on the exit date entered in the dialog, which may
                        // be null.
                        local_AktiveStufe.RealerZeitraum.Bis = NeueWerte.Ausstiegsdatum;
                    }
                    if (Ergebnis != null && !db.IsInContext(Ergebnis) && (Ergebnis.MassnahmzielErreicht.HasValue || Ergebnis.VerbleibsgrundID.HasValue || Ergebnis.BeendigungsgrundID.HasValue))
                    {
                        db.Massnahmeergebnisse.Add(Ergebnis);
                    }
                    GenerateTnZeitraum(dialogModel.AlteTNV, db, false);
                    db.SaveChanges();
                    BasePage.MustReload(typeof(ErgebnissePage), null);
                    MainModule.TeilnehmerOperations.RefreshReg(AktiveMaßnahme.ID);
                    MainModule.FireGlobalEvent(MainModule.PossibleGlobalEvents.Wichtige_TNDaten_geändert, null);
                    break;
                }
                case TnEditModus.MaßnahmeBeenden:
                {
                    // Ending follows the same steps as cancelling, but with status 3.
                    AktiveMaßnahme.Status = 3;
                    if (!NeueWerte.AustrittKorrigieren)
                    {
                        AktiveMaßnahme.StatusSeit = DateTime.Now;
                    }
                    if (local_AktiveStufe != null)
                    {
                        local_AktiveStufe.RealerZeitraum.Bis = NeueWerte.Ausstiegsdatum;
                    }
                    if (Ergebnis != null && !db.IsInContext(Ergebnis) && (Ergebnis.MassnahmzielErreicht.HasValue || Ergebnis.VerbleibsgrundID.HasValue || Ergebnis.BeendigungsgrundID.HasValue))
                    {
                        db.Massnahmeergebnisse.Add(Ergebnis);
                    }
                    GenerateTnZeitraum(dialogModel.AlteTNV, db, false);
                    db.SaveChanges();
                    BasePage.MustReload(typeof(ErgebnissePage), null);
                    MainModule.TeilnehmerOperations.RefreshReg(AktiveMaßnahme.ID);
                    MainModule.FireGlobalEvent(MainModule.PossibleGlobalEvents.Wichtige_TNDaten_geändert, null);
                    break;
                }
                case TnEditModus.MaßnahmeAussetzen:
                    // With an interruption, the active stage ends the day before it, for example
                    // an interruption from 15 June closes the stage on 14 June. A new interruption
                    // stage with status 1 is created; it gets planned start and end but only a
                    // real start.
                    if (NeueWerte.Unterbrechung)
                    {
                        if (NeueWerte.Unterbrechungszeitraum.Von.HasValue && local_AktiveStufe != null)
                        {
                            local_AktiveStufe.RealerZeitraum.Bis = NeueWerte.Unterbrechungszeitraum.Von.Value.AddDays(-1.0);
                        }
                        local_AlteStufe.GrundKeineStufe = NeueWerte.Unterbrechungsgrund;
                        local_AlteStufe.GeplanterZeitraum.Von = NeueWerte.Unterbrechungszeitraum.Von;
                        local_AlteStufe.GeplanterZeitraum.Bis = NeueWerte.Unterbrechungszeitraum.Bis;
                        local_AlteStufe.RealerZeitraum.Von = NeueWerte.Unterbrechungszeitraum.Von;
                        dialogModel.AlteTNV.Qualifizierungsstufen.Add(local_AlteStufe);
                        local_AlteStufe.IstExtern = NeueWerte.StandortExtern;
                        local_AlteStufe.Status = 1;
                    } else if (local_AktiveStufe != null)
                    {
                        // Suspending without an interruption closes the active stage on the exit
                        // date instead.
                        local_AktiveStufe.RealerZeitraum.Bis = NeueWerte.Ausstiegsdatum;
                    }
                    // The participation gets status 1 in both suspend variants.
                    dialogModel.AlteTNV.Status = 1;
                    dialogModel.AlteTNV.StatusSeit = DateTime.Now;
                    GenerateTnZeitraum(dialogModel.AlteTNV, db, false);
                    db.SaveChanges();
                    MainModule.TeilnehmerOperations.RefreshReg(AktiveMaßnahme.ID);
                    MainModule.FireGlobalEvent(MainModule.PossibleGlobalEvents.Wichtige_TNDaten_geändert, null);
                    break;
                case TnEditModus.MaßnahmeFortsetzen:
                case TnEditModus.EintrittKorrigieren:
                {
                    TeilnahmeverlaufsStufen NächsteStufe;
                    // Waiting participations and entry corrections reuse or create a status-0
                    // stage after the last waiting stage instead of adding the prepared new stage.
                    if (AktiveMaßnahme.Status == 4 || win.Modus == TnEditModus.EintrittKorrigieren)
                    {
                        // Takes the last non-deleted waiting stage in collection order.
                        NächsteStufe = AktiveMaßnahme.Qualifizierungsstufen.Where((TeilnahmeverlaufsStufen x) => x.Status == 4 & !x.TechDaten.Geloescht).LastOrDefault();
                        if (NächsteStufe != null)
                        {
                            // Without an entry date the end stays as it was. If the
                            // waiting stage would end before it starts (for example, entry on its
                            // start day), it is soft-deleted as system user "SYS".
                            if (NeueWerte.Einstiegsdatum.HasValue) NächsteStufe.RealerZeitraum.Bis = NeueWerte.Einstiegsdatum.Value.AddDays(-1.0);
                            if (NächsteStufe.RealerZeitraum.Bis < NächsteStufe.RealerZeitraum.Von)
                            {
                                NächsteStufe.TechDaten.Geloescht = true;
                                NächsteStufe.TechDaten.GeloeschtDatum = DateTime.Now;
                                NächsteStufe.TechDaten.GeloeschtUser = "SYS";
                            }
                        }
                        // The search for the following stage only considers IDs above the waiting
                        // stage's ID, or all stages when there is no waiting stage.
                        int NächsteStufeMinID = (NächsteStufe != null) ? NächsteStufe.ID : 0;
                        NächsteStufe = AktiveMaßnahme.Qualifizierungsstufen.Where((TeilnahmeverlaufsStufen x) => x.ID > NächsteStufeMinID & x.Status == 0 & !x.TechDaten.Geloescht).FirstOrDefault();
                        if (NächsteStufe == null)
                        {
                            // If no open status-0 stage follows, a generic "Teilnahme" stage is
                            // added to the participation.
                            NächsteStufe = new TeilnahmeverlaufsStufen
                            {
                                GrundKeineStufe = "Teilnahme",
                                TeilnahmeverlaufID = AktiveMaßnahme.ID,
                                Status = 0
                            };
                            AktiveMaßnahme.Qualifizierungsstufen.Add(NächsteStufe);
                        }
                        // The reused or new stage starts on the entry date and takes the planned
                        // end from the dialog.
                        NächsteStufe.RealerZeitraum.Von = NeueWerte.Einstiegsdatum;
                        NächsteStufe.GeplanterZeitraum.Bis = NeueWerte.GeplanterZeitraum.Bis;
                    } else
                    {
                        // Resuming a running participation: an interruption stage here gets real
                        // start and end dates rather than planned ones, and the active stage ends
                        // the day before the interruption starts.
                        if (NeueWerte.Unterbrechung)
                        {
                            if (NeueWerte.Unterbrechungszeitraum.Von.HasValue && local_AktiveStufe != null)
                            {
                                local_AktiveStufe.RealerZeitraum.Bis = NeueWerte.Unterbrechungszeitraum.Von.Value.AddDays(-1.0);
                            }
                            local_AlteStufe.RealerZeitraum.Von = NeueWerte.Unterbrechungszeitraum.Von;
                            local_AlteStufe.RealerZeitraum.Bis = NeueWerte.Unterbrechungszeitraum.Bis;
                            local_AlteStufe.GrundKeineStufe = NeueWerte.Unterbrechungsgrund;
                            local_AlteStufe.Status = 1;
                            dialogModel.AlteTNV.Qualifizierungsstufen.Add(local_AlteStufe);
                        } else if (NeueWerte.Einstiegsdatum.HasValue && local_AktiveStufe != null)
                        {
                            // Resuming without interruption ends the active stage the day before
                            // the entry date.
                            local_AktiveStufe.RealerZeitraum.Bis = NeueWerte.Einstiegsdatum.Value.AddDays(-1.0);
                        }
                        // The resumed stage starts the day after the interruption ends, or on the
                        // entry date when resuming without interruption, otherwise today.
                        // Example: an interruption ending 20 March means the stage starts 21 March.
                        local_NeueStufe.RealerZeitraum.Von = ((NeueWerte.Unterbrechungszeitraum.Bis.HasValue ? (NeueWerte.Unterbrechungszeitraum.Bis.Value.AddDays(1.0)) : ((!NeueWerte.Unterbrechung && NeueWerte.Einstiegsdatum.HasValue) ? NeueWerte.Einstiegsdatum.Value.Date : DateTime.Now.Date)));
                        local_NeueStufe.GeplanterZeitraum.Bis = NeueWerte.GeplanterZeitraum.Bis;
                        local_NeueStufe.StandortID = NeueWerte.StandortID;
                        local_NeueStufe.IstExtern = NeueWerte.StandortExtern;
                        local_NeueStufe.AuftraegeStufenID = NeueWerte.EinstiegsstufeID;
                        // Without an entry order stage, the stage is named by the section name, or
                        // "Teilnahme" when that is empty.
                        if (!NeueWerte.EinstiegsstufeID.HasValue)
                        {
                            local_NeueStufe.GrundKeineStufe = (string.IsNullOrEmpty(NeueWerte.Abschnittsname) ? "Teilnahme" : NeueWerte.Abschnittsname);
                        }
                        dialogModel.AlteTNV.Qualifizierungsstufen.Add(local_NeueStufe);
                        local_NeueStufe.Status = 0;
                    }
                    // An entry correction keeps the participation's status and status date; the
                    // other modes set status 0 with the current time.
                    if (win.Modus != TnEditModus.EintrittKorrigieren)
                    {
                        dialogModel.AlteTNV.Status = 0;
                        dialogModel.AlteTNV.StatusSeit = DateTime.Now;
                    }
                    GenerateTnZeitraum(dialogModel.AlteTNV, db, false);
                    db.SaveChanges();
                    MainModule.TeilnehmerOperations.RefreshReg(AktiveMaßnahme.ID);
                    MainModule.FireGlobalEvent(MainModule.PossibleGlobalEvents.Wichtige_TNDaten_geändert, null);
                    break;
                }
                // A stage change writes nothing here, but the refresh below still runs.
                case TnEditModus.StufenWechsel:
                    break;
                }
                // Runs after every confirmed mode, so eMAW views and the participant page reload.
                BasePage.NotifyRefreshEmawView();
                BasePage.MustReload(typeof(TnPage), null);
            }
        }
        finally
        {
            // Removes the splash screen whether the wizard finished, was cancelled or threw.
            MainModule.DeactivateSplashScreen();
        }
    }
}
