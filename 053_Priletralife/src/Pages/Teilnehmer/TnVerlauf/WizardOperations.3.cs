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


                    var model = StartMultiWizard(AuftragId, Tns, Ves, profiMode);
                    if (model != null)
                    {
                        HandleMultiWizard(Ids, AuftragId, model, dataContext);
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

        private static AuftragModel? GetAuftragModel(int? Id)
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
