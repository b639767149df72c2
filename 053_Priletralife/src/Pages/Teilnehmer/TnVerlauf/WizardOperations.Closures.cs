/*
 * Prepares and runs the participant measure wizard. The dialog closure copies the active measure,
 * stage, order stage, gender, caretaker, locations, earlier measures and history from the shared
 * context and database into one edit model. It then derives the eMAW and AGH workflow flags from
 * that model and the eMAW step data. The model becomes the wizard window's data context and the
 * window is shown modally. The result and the model are read back afterwards, so callers see the
 * user's edits. The small closure classes pair order IDs, a stage, an order stage ID or new values
 * with a link back to the dialog closure.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Linq;
using Priletra.life.Content.Personen.Teilnahme;
using Priletra.life.data.EntityClasses;
using Priletra.life.Operations.TNRollbackEvents;
using DevExpress.Mvvm;
using Raldero.Types.Enums;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life.Pages.Teilnehmer.TnVerlauf
{
    internal partial class WizardOperations
    {
        private sealed partial class TnEditDialogClosure
        {
            /// <summary>
            /// Fills TnEditObj, shows the wizard and stores Result. The flags are set after the
            /// initializer because they read TnEditObj.IsAgh, which exists only once the model is
            /// built.
            /// </summary>
            internal void ShowDialog()
            {
                // A missing gender becomes Unbekannt. BetreuerID is the first internal
                // responsibility with InternArt 1, or the current user when there is no active
                // measure. Stufen lists only stages without an ID and drops the last six
                // characters of each name, so every such name must be at least six long. Standorte
                // holds the mandant's undeleted addresses, sorted by display name and read without
                // tracking.
                TnEditObj = new TnEditModel
                {
                    AlteTNV = Context.AktiveMaßnahme,
                    AlteTNVStufe = Context.AktiveStufe,
                    AlteAuftragsStufe = Context.AktAuftragsStufe,
                    Geschlecht = (Raldero.Types.Enums.Geschlecht)(Context.Tn.Geschlecht ?? (int)Raldero.Types.Enums.Geschlecht.Unbekannt),
                    NeueWerte = new NeueWerte
                    {
                        BetreuerID = Context.AktiveMaßnahme != null
                            ? Context.AktiveMaßnahme.Zustaendigkeiten
                                .Where(b => b.Zustaendigkeit != null && b.Zustaendigkeit.IstIntern && b.Zustaendigkeit.InternArt == 1)
                                .Select(b => b.MitarbeiterID).FirstOrDefault()
                            : MainModule.ActUser.UserId,
                    },
                    IsWaiting = Context.AktiveMaßnahme != null && Context.AktiveMaßnahme.Status == (int)Teilnahmestatus.Wartet,
                    IsAgh = Context.AktiveMaßnahme != null && Context.AktiveMaßnahme.EmawAktiv
                        && Context.db.AuftraegeTypen.Where(ed => ed.Kuerzel.StartsWith("AGH") && ed.ID == Context.AktiveMaßnahme.Auftrag.TypID).Any(),
                    IsAsa = AsaPhase1,
                    IsAsaPhaseI = AsaPhase1Running,
                    HasAghAbrechnung = Context.AktiveMaßnahme != null
                        && Context.db.AghAbrechnungenTn.Any(x => x.TeilnahmeverlaufID == Context.AktiveMaßnahme.ID
                            && x.TechDaten.Geloescht == false && x.Abrechnung.TechDaten.Geloescht == false),
                    Ergebnis = Ergebnis,
                    VerwendetStufen = Context.AktiveMaßnahme?.Auftrag != null && Context.AktiveMaßnahme.Auftrag.VerwendetStufen,
                    Stufen = Context.AktiveMaßnahme?.Auftrag != null && Context.AktiveMaßnahme.Auftrag.VerwendetStufen
                        ? TnStufen
                            .Where(stufe => !stufe.ID.HasValue)
                            .Select(stufe => new AuftragAbschnittModel
                            {
                                ID = stufe.AuftragsStufeID,
                                Bezeichnung = stufe.Bezeichnung.Substring(0, stufe.Bezeichnung.Length - 6),
                            })
                            .ToArray()
                            : null,
                    Standorte = Context.Tn == null
                        ? null
                        : Context.db.FirmenAdressen
                            .AsNoTracking()
                            .Where(standort => standort.FirmaId == Context.MandantID &&
                                                    standort.TechDaten.Geloescht == false)
                            .OrderBy(standort => standort.Anzeigename)
                            .Select(standort => new StandortModel
                            {
                                ID = standort.ID,
                                Anzeigename = standort.Anzeigename,
                                Anschrift = standort.Anschrift
                            })
                            .ToArray(),
                    VorMassnahmen = WizardOperations.GetVorMaßnahmen(Context.TVerläufe, Context.AktiveMaßnahme, false, false),
                    VorMassnahmenInkl = WizardOperations.GetVorMaßnahmen(Context.TVerläufe, Context.AktiveMaßnahme, true, false),
                    DokuMassnahmen = WizardOperations.GetVorMaßnahmen(Context.TVerläufe, Context.AktiveMaßnahme, false, true),
                    DokuMassnahmenChange = WizardOperations.GetVorMaßnahmen(Context.TVerläufe, Context.AktiveMaßnahme, false, true),
                    Teilnahmeverläufe = Context.TVerläufe.Select(WizardOperations.ToTvData).ToArray()
                };

                // eMAW and AGH exclude each other: eMAW needs the measure and the order's eMAW
                // data both active and the measure not AGH.
                TnEditObj.IsEmaw =
                    Context.AktiveMaßnahme != null
                    && Context.AktiveMaßnahme.EmawAktiv
                    && !TnEditObj.IsAgh
                    && Context.AuftragEmawDaten?.EmawAktiv == true;
                // Automatic sending is only possible inside an eMAW measure whose order data
                // enables AutoSendAW.
                TnEditObj.IsAutoAw =
                    TnEditObj.IsEmaw
                    && Context.AuftragEmawDaten?.AutoSendAW == true;
                // IsAgh implies an active measure, so FoerderZeitraum is safe to read here.
                // Outside profi mode, a funding end date in the past blocks the exit. For example,
                // Bis yesterday gives false, and a missing Bis counts as open-ended. Exit is
                // needed only after the AA approval, while no exit or non-start step is recorded.
                TnEditObj.NeedsAGHAustritt =
                    TnEditObj.IsAgh
                    && (Context.IsInProfiMode
                        || Context.AktiveMaßnahme.FoerderZeitraum.Bis == null
                        || DateTime.Now < Context.AktiveMaßnahme.FoerderZeitraum.Bis)
                    && emdata != null && emdata.ZusageAA.Erledigt
                    && !emdata.AustrittBestätigung.Erledigt
                    && !emdata.AustrittVorzeitigTräger.ID.HasValue
                    && !emdata.NichtantrittBestätigung.Erledigt
                    && !emdata.NichtantrittTräger.ID.HasValue;
                // && binds tighter than ||, so IsAgh limits only the second branch. That branch
                // covers a completed registration with no provider reply yet. Profi mode skips all
                // emdata checks but still needs an active eMAW measure.
                TnEditObj.NeedsRueckmeldungKontakt =
                    Context.AktiveMaßnahme != null
                    && Context.AktiveMaßnahme.EmawAktiv
                    && (Context.IsInProfiMode
                        || emdata is not null
                            && (emdata.AnmeldungKontakt.Erledigt && !emdata.RueckmeldungKontakt.ID.HasValue && !emdata.Anmeldung.ID.HasValue
                                || emdata.Anmeldung.Erledigt && !emdata.ZusageTräger.ID.HasValue && !emdata.AbsageTräger.ID.HasValue
                                    && TnEditObj.IsAgh));
                // Same contact condition as the first branch above, but only for non-AGH measures.
                TnEditObj.CanSendRueckmeldungKontakt =
                    Context.AktiveMaßnahme != null
                    && Context.AktiveMaßnahme.EmawAktiv
                    && (Context.IsInProfiMode
                        || emdata is not null
                            && emdata.AnmeldungKontakt.Erledigt && !emdata.RueckmeldungKontakt.ID.HasValue
                            && !TnEditObj.IsAgh);
                // Entry or non-start applies once registration is done and no entry is recorded,
                // and only for non-AGH measures.
                TnEditObj.NeedsEintrittNichtAntritt =
                    Context.AktiveMaßnahme != null
                    && Context.AktiveMaßnahme.EmawAktiv
                    && (Context.IsInProfiMode
                        || emdata is not null
                            && emdata.Anmeldung.Erledigt
                            && !emdata.Eintritt.ID.HasValue
                            && !TnEditObj.IsAgh);

                // For ASA, stages with Kürzel "AP" come first, then stages with an ID before those
                // without, since false sorts before true. Other measures keep TnStufen's order.
                TnEditObj.StufenwechselStufen =
                    TnEditObj.IsAsa
                    ? TnStufen.OrderByDescending(x => x.Kürzel == "AP").ThenBy(x => !x.ID.HasValue).ToArray()
                    : TnStufen;
                // New stages (no ID of their own) come first, and ties go to the earliest
                // start date. The result is null when there are no stages.
                TnEditObj.NeueStufe = TnEditObj.StufenwechselStufen
                    .OrderByDescending(IstNeueStufe)
                    .ThenBy(x => x.Zeitraum.Von)
                    .FirstOrDefault();

                // The window gets the same database context, so it works on the entities loaded
                // above.
                dlg = new TnMassnahmeWizardWindow
                {
                    DataContext = TnEditObj,
                    db = Context.db,
                };           
                // The start page is chosen before the window opens, from the context's start mode
                // and correction flag.
                dlg.EvaluateStartPage(Context.StartMode, Context.SendCorrection);
                // A null dialog result counts as cancelled.
                Result = dlg.ShowDialog(false) ?? false;
                // Read back from the window so that a model replaced inside the dialog is the one
                // returned.
                TnEditObj = (TnEditModel)(dlg).DataContext;
            }
        }

        /// <summary>
        /// Holds a list of order IDs together with the dialog closure they belong to.
        /// </summary>
        private sealed class OrdersClosure
        {
            public List<int> aufträge;
            public WizardOperations.TnEditDialogClosure DialogClosure;
        }

        private sealed class StageClosure
        {
            /// <summary>
            /// Must have an AuftragsStufeID, because MatchesStage reads its Value without a check.
            /// </summary>
            public TnEditModel.StufenwechselStufe TnStufe;

            /// <summary>
            /// Matches only new stages (no ID) of the same order stage. For example, with
            /// TnStufe.AuftragsStufeID 7, a stage with ID null and AuftragsStufeID 7 gives true. A
            /// stage with ID 3 and the same order stage gives false.
            /// </summary>
            internal bool MatchesStage(TnEditModel.StufenwechselStufe x)
            {
                return !x.ID.HasValue && x.AuftragsStufeID.HasValue && x.AuftragsStufeID.Value == TnStufe.AuftragsStufeID.Value;
            }
        }

        private sealed class OrderStageClosure
        {
            /// <summary>
            /// Order stage ID, which may be null, kept together with the order list it was chosen
            /// from.
            /// </summary>
            public int? asid;
            public WizardOperations.OrdersClosure Orders;
        }

        private sealed partial class NewValuesClosure
        {
            /// <summary>
            /// New values entered in the wizard, paired with the dialog closure that produced them.
            /// </summary>
            public NeueWerte Neu;
            public WizardOperations.TnEditDialogClosure DialogClosure;
        }
    }
}
