using DevExpress.Xpf.Core;
using DevExpress.Xpf.Scheduling.Visual.Internal;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Priletra.emaw.Core;
using Priletra.life.Content.Personen.Teilnahme;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Pages.Teilnehmer.TnVerlauf;
using QuallilifeExtensions;
using System;
using System.Linq;
using System.Windows.Input;

namespace Priletra.life.Pages.Teilnehmer.TnVerlauf
{
    internal partial class WizardOperations
    {

        /// <summary>
        /// Statische Einsprungmethode für den Assistenten. Müsste nicht statisch sein, aber ist es wegen etwas Kompatibilität
        /// </summary>
        /// <param name="Ids"></param>
        /// <param name="AuftragId"></param>
        /// <param name="ClearCursor"></param>
        internal static void StartWizard((int tnId, int? veId)[] Ids, int? AuftragId, bool ClearCursor = false)
        {
            // Holding F7 while the assistant is opened selects expert mode; the key state is read
            // once here, so releasing it later has no effect.
            var profiMode = Keyboard.IsKeyDown(Key.F7);
            Log.Info("Start des Tn-Assistent über statische Funktion (" + (profiMode ? "Profi" : "Standard") + "-Modus)");
            MainModule.ActivateSplashScreen("Teilnahme-Assistent wird geladen...");

            try
            {
                using (var dataContext = ConnectionManager.NewDataContext("StartWizard"))
                {
                    // Every participant is passed, while stage ids are collected only where
                    // present, so Ves can be shorter than Tns and no longer lines up with it by
                    // index.
                    var Tns = Ids.Select(x => x.tnId).ToArray();
                    var Ves = Ids.Where(x => x.veId.HasValue).Select(x => x.veId.Value).ToArray();


                    var (model, dlg) = StartMultiWizard(AuftragId, Tns, Ves, profiMode);
                    if (model != null)
                    {
                        HandleMultiWizard(Ids, AuftragId, model, dlg!, dataContext);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one from the database, is rewrapped with a user-facing
                // text that contains <br/> markup; the original exception stays available as
                // InnerException.
                throw new Exception("Beim der Ausführung des Teilnahme-Assistenten ist ein Fehler aufgetreten.<br/>"
                + "<br/>"
                + "Weitere Informationen finden Sie ggf. in den Details dieser Fehlermeldung.", ex);
            }
            finally
            {
                // The finally block always runs, so the splash screen is closed, and the cursor
                // reset if requested, on success, cancel and error alike.
                if (ClearCursor)
                {
                    Mouse.OverrideCursor = null;
                }
                MainModule.DeactivateSplashScreen();
            }
        }

        /// <summary>
        /// Opens the assistant for several participants of one order at once: their registrations
        /// (Ves) are edited together through one pseudo registration, whose values are shown
        /// where all of them agree. With the dialog, whose mode says which step runs; null when the
        /// dialog was cancelled.
        /// </summary>
        private static (MultiTnEditModel? Model, TnMassnahmeWizardWindow? Dialog) StartMultiWizard(int? AuftragId, int[] Tns, int[] Ves, bool profiMode)
        {
            using var db = ConnectionManager.NewDataContext("StartMultiWizard");
            var auftrag = GetAuftragModel(AuftragId);
            var tvs = db.Teilnahmeverlauf.AsNoTracking().Where(t => Ves.Contains(t.ID) && !t.TechDaten.Geloescht).ToArray();
            var beendet = new[] { (int)Raldero.Types.Enums.Teilnahmestatus.Beendet, (int)Raldero.Types.Enums.Teilnahmestatus.Abgebrochen };
            var model = new MultiTnEditModel
            {
                tvids = tvs.Select(t => t.ID).ToArray(),
                SameAuftrag = tvs.Select(t => t.AuftragID).Distinct().Count() == 1,
                HasTnWithoutTv = Tns.Distinct().Count() > tvs.Select(t => t.TeilnehmerID).Distinct().Count(),
                HasFinishedTn = tvs.Any(t => beendet.Contains(t.Status)),
                HasNoneFinishedTn = tvs.Any(t => !beendet.Contains(t.Status)),
                HasWaitingTn = tvs.Any(t => t.Status == (int)Raldero.Types.Enums.Teilnahmestatus.Wartet),
                HasInactivTn = tvs.Any(t => t.Status == (int)Raldero.Types.Enums.Teilnahmestatus.Inaktiv),
                Teilnahmeverläufe = tvs.Select(ToTvData).ToArray(),
                ActiveTyp = auftrag?.Typ,
                VerwendetStufen = auftrag?.VerwendetStufen ?? false,
                Stufen = auftrag?.Stufen,
                IsEmaw = auftrag?.EmawAktiv ?? false,
                IsAutoAw = auftrag?.AutoAw ?? false,
                CheckNeedsReasonToExit = !profiMode,
                NeueWerte = new NeueWerte { BetreuerID = MainModule.ActUser.UserId }
            };
            model.PseudoMultiTNV.Status = GetSingleItem(tvs.Select(t => (int?)t.Status).Distinct().ToArray());
            model.PseudoMultiTNV.StatusSeit = GetSingleItem(tvs.Select(t => (DateTime?)t.StatusSeit.Date).Distinct().ToArray());
            model.PseudoMultiTNV.AuftragID = GetSingleItem(tvs.Select(t => t.AuftragID).Distinct().ToArray());
            model.PseudoMultiTNV.EmawAktiv = GetSingleItem(tvs.Select(t => (bool?)t.EmawAktiv).Distinct().ToArray());
            model.PseudoMultiTNV.SaveState();
            (MultiTnEditModel?, TnMassnahmeWizardWindow?) result = (null, null);
            App.Dispatcher.Invoke(() =>
            {
                var dlg = new TnMassnahmeWizardWindow { DataContext = model, db = db };
                dlg.EvaluateStartPage(null, false);
                if (dlg.ShowDialog(false) ?? false)
                    result = ((MultiTnEditModel)dlg.DataContext, dlg);
            });
            return result;
        }

        /// <summary>
        /// The modes whose pages fill the new values for every registration alike (exit, non-start,
        /// interruption, continuation, entry correction, rebooking): the single wizard's step runs
        /// for each registration. Booking anew and changing stages need one participant's data,
        /// deleting asks about the participant shown, and the correction goes through the pseudo
        /// registration.
        /// </summary>
        private static readonly TnEditModus[] ModiJeRegistrierung =
        {
            TnEditModus.MaßnahmeBeenden, TnEditModus.MaßnahmeAbbrechen, TnEditModus.MaßnahmeNichtantritt, TnEditModus.MaßnahmeAussetzen,
            TnEditModus.MaßnahmeFortsetzen, TnEditModus.EintrittKorrigieren, TnEditModus.MaßnahmeUmbuchen, TnEditModus.MaßnahmeUmbuchenOhneAustrittsdaten
        };

        /// <summary>
        /// Writes what was changed on the pseudo registration into each registration edited:
        /// status and its date, order and eM@w flag; values left undecided (null) stay as they are.
        /// Then, for the modes of ModiJeRegistrierung, runs the single wizard's Execute for each
        /// registration with the batch's new values and the exit values of its result page.
        /// </summary>
        private static void HandleMultiWizard((int tnId, int? veId)[] Ids, int? AuftragId, MultiTnEditModel model, TnMassnahmeWizardWindow dlg, QlDataContext db)
        {
            var p = model.PseudoMultiTNV;
            var tvids = model.tvids.ToArray();
            if (p.HasChanged())
            {
                foreach (var tv in db.Teilnahmeverlauf.Where(t => tvids.Contains(t.ID)).ToArray())
                {
                    if (p.Status.HasValue && p.Status != tv.Status)
                    {
                        tv.Status = p.Status.Value;
                        tv.StatusSeit = p.StatusSeit ?? db.ServerTime.Date;
                    }
                    else if (p.StatusSeit.HasValue)
                        tv.StatusSeit = p.StatusSeit.Value;
                    if (p.HasAuftragChanged())
                        tv.AuftragID = p.AuftragID;
                    if (p.EmawAktiv.HasValue)
                        tv.EmawAktiv = p.EmawAktiv.Value;
                }
                db.SaveChanges();
            }
            if (ModiJeRegistrierung.Contains(dlg.Modus))
            {
                var time = db.ServerTime.Date;
                foreach (var tvId in tvids)
                {
                    var (tv, stufe, ergebnis) = GetRegistrierung(db, tvId, time, model.ErgebnisChanges);
                    var c = new WizardOperationsContext { db = db, PersonID = tv.TeilnehmerID.GetValueOrDefault(), AktiveMaßnahmeID = tv.ID, AktiveMaßnahme = tv, AktiveStufe = stufe, Time = time };
                    App.Dispatcher.Invoke(() => new WizardOperations
                    {
                        NeueTNV = Managers.TeilnahmeManager.CreateNewTeilnahmeverlauf(c.PersonID),
                        NeueTNVZwischenStufe = new TeilnahmeverlaufsStufen(),
                        NeueTNVStufe = new TeilnahmeverlaufsStufen(),
                        Ergebnis = ergebnis
                    }.Execute(c, new TnEditModel { AlteTNV = tv, AlteTNVStufe = stufe, NeueWerte = model.NeueWerte, Ergebnis = ergebnis, FilterfelderTnEintraege = model.FilterfelderTnEintraege }, dlg));
                }
            }
            foreach (var tnId in Ids.Select(x => x.tnId).Distinct())
                MainModule.TeilnehmerOperations.RefreshTn(tnId);
        }

        /// <summary>
        /// One registration of the batch as the single wizard loads it: with its stages and
        /// responsibilities, the stage active on the given day (picked as StartWizard picks it) and
        /// its overall result (a new one when it has none), into which the exit values changed on
        /// the batch's result page are written.
        /// </summary>
        internal static (Teilnahmeverlauf Tv, TeilnahmeverlaufsStufen? Stufe, Massnahmeergebnisse Ergebnis) GetRegistrierung(QlDataContext db, int TvId, DateTime Time, IErgebnisChange? Änderungen)
        {
            var tv = db.Teilnahmeverlauf.Include(t => t.Qualifizierungsstufen).Include(t => t.Zustaendigkeiten).ThenInclude(z => z.Zustaendigkeit).Single(t => t.ID == TvId);
            var stufe = tv.Qualifizierungsstufen.Where(x => x.RealerZeitraum.Von <= Time).OrderByDescending(x => x.RealerZeitraum.Bis == null || x.RealerZeitraum.Bis >= Time).ThenByDescending(x => x.RealerZeitraum.Von).ThenBy(x => x.RealerZeitraum.Bis).ThenByDescending(x => x.GeplanterZeitraum.Von).ThenBy(x => x.GeplanterZeitraum.Bis).Take(1)
                .Concat(tv.Qualifizierungsstufen.Where(x => !x.TechDaten.Geloescht).OrderBy(x => x.RealerZeitraum.Von).Take(1)).FirstOrDefault();
            var ergebnis = db.Massnahmeergebnisse.Where(m => m.TeilnahmeverlaufID == tv.ID && m.TeilnahmeverlaufAbschnittID == null).FirstOrDefault()
                ?? new Massnahmeergebnisse { TeilnahmeverlaufID = tv.ID };
            if (Änderungen?.HasChanges() == true)
                Änderungen.SetChanges(ergebnis);
            return (tv, stufe, ergebnis);
        }

        internal static AuftragModel? GetAuftragModel(int? Id)
        {
            using (var db = ConnectionManager.NewDataContext("GetAuftragModel"))
            {
                // EmawAktiv: an explicit IsEmawActive in Konfig takes precedence; only when Konfig
                // or that flag is null does EmawDaten.EmawAktiv decide. Either way at least one
                // EmawNummer that is not marked deleted must exist.
                var result = db.Auftraege.AsNoTracking().Where(a => a.ID == Id).Select(a => new AuftragModel
                {
                    ID = a.ID,
                    Anzeigename = a.Anzeigename,
                    Typ = a.Typ,
                    StandortID = a.StandortID,
                    EmawAktiv = (a.Konfig != null && a.Konfig.IsEmawActive != null && a.Konfig.IsEmawActive == true || (a.Konfig == null || a.Konfig.IsEmawActive == null) && a.EmawDaten != null && a.EmawDaten.EmawAktiv) && a.EmawNummern.Any(x=>x.TechDaten.Geloescht == false),
                    VerwendetStufen = a.VerwendetStufen,
                    AutoAw = a.EmawDaten != null && a.EmawDaten.AutoSendAW,
                }).FirstOrDefault();
                // Stages are loaded only when the order exists; deleted stages are left out.
                if (result is not null)
                {
                    result.Stufen = db.AuftraegeStufen.AsNoTracking().Where(x => x.AuftraegeID == Id && !x.TechDaten.Geloescht)
                        .Select(x => new AuftragAbschnittModel
                        {
                            ID = x.ID,
                            Bezeichnung = x.Bezeichnung,
                            Zeitraum = x.Zeitraum,
                            Kuerzel = x.Kuerzel
                        }).ToArray();
                }
                return result;
            }
        }

        /// <summary>
        /// Liefert einen lesbaren Text für den Auftrag
        /// </summary>
        /// <param name="tv"></param>
        /// <returns></returns>
        private static string GetAuftragDisplayText(TnEditModel.tvdata tv)
        {
            return GetAuftragDisplayText(tv.Auftragname!, tv.Status, tv.Zeitraum!);
        }
        /// <summary>
        /// Liefert einen lesbaren Text für den Auftrag
        /// </summary>
        /// <param name="Auftragname"></param>
        /// <param name="Status"></param>
        /// <param name="Zeitraum"></param>
        /// <returns></returns>
        private static string GetAuftragDisplayText(string? Auftragname, int Status, ZeitraumType? Zeitraum)
        {
            return $"{Auftragname} ({(Raldero.Types.Enums.Teilnahmestatus)Status!}: {Zeitraum})";
        }

        /// <summary>
        /// Liefert das einzige Element oder Null wenn das Array mehr oder weniger enthält
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="items"></param>
        /// <returns></returns>
        private static T? GetSingleItem<T>(T[] items)
        {
            // Returning default for anything other than exactly one item keeps Single() from
            // throwing on empty or ambiguous input; for value types the result is the type's
            // default, not null.
            if (items.Length != 1)
            {
                return default;
            }
            return items.Single();
        }
    }
}
