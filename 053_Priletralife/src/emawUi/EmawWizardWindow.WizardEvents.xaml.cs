/*
 * Drives the page events of a wizard that builds one outgoing message. Leaving the data page
 * creates the event object for the chosen send type, checks whether it may be sent, and picks the
 * next page: reference choice, fill page, training choice, or a measure or participant selection.
 * The fill page prepares the event on entry, validates it on exit, and undoes changes such as a
 * wrapped correction when the user goes back. Helpers build exchange records for measures and
 * participants, read ids from stored events, and query the stored messages a new one can refer to.
 * The handlers share the window's EmawTyp, EreignisDbEntity and SendType, so CreateEreignis must
 * run before DetectBezugAndNextPage and the fill page.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Microsoft.EntityFrameworkCore;
using seltania.controlsWPF;
using Raldero.Components.Dialogs;
using Raldero.Components.Wizard;
using Priletra.emaw.Core.emaw218;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Resources;
using Raldero.Components.Windows;
using Raldero.Types.Enums;

using emaw218 = Priletra.emaw.Core.emaw218;

namespace Priletra.life.emawUi;


/// <summary>
/// Interaktionslogik für EmawWizardWindow.xaml
/// </summary>
public partial class EmawWizardWindow : ThemedWindow
{
    #region private Methods
    /// <summary>
    /// Builds one record per mapping for order-related messages, so the customer part stays null. A
    /// null MnCosachId keeps every mapping; otherwise only mappings whose measure has that COSACH
    /// id are kept. The third value is the order abbreviation in upper case, or "" when it has
    /// none.
    /// </summary>
    private static Triple<TeilnehmerEmawDaten, DatenaustauschTyp, string>[] GetMnEmawDaten(
        IEnumerable<EmawRefAuftragMapping> auftragEmawDaten, Guid? MnCosachId = null
    )
    {
        // Blank VergabeNr and Zusatz values become null rather than whitespace strings.
        return
            auftragEmawDaten
            .Where(ed => MnCosachId == null || ed.AuftragEd.Massnahme.CoSachID == MnCosachId)
            .Select(ed => new Triple<TeilnehmerEmawDaten, DatenaustauschTyp, string>
            {
                Second = new()
                {
                    kunde = null,
                    massnahme = new()
                    {
                        bezeichnung = ed.AuftragEd.Massnahme.Bezeichnung,
                        losnummer = ed.AuftragEd.Massnahme.LosNr?.ToString(),
                        losnummerlfdnr = ed.AuftragEd.Massnahme.LosLfdNr?.ToString(),
                        massnahmenummer = new(ed.AuftragEd.Massnahme.Massnahmenummer.ToStringExtended()),
                        mcosachid = ed.AuftragEd.Massnahme.CoSachID.ToString()!,
                        vergabenummer = string.IsNullOrWhiteSpace(ed.AuftragEd.Massnahme.VergabeNr) ? null : ed.AuftragEd.Massnahme.VergabeNr,
                    },
                    traeger = new()
                    {
                        bezeichnung = new()
                        {
                            name = ed.AuftragEd.Traeger.Bezeichnung.Name,
                            zusatz = string.IsNullOrWhiteSpace(ed.AuftragEd.Traeger.Bezeichnung.Zusatz) ? null : ed.AuftragEd.Traeger.Bezeichnung.Zusatz
                        },
                        tcosachid = ed.AuftragEd.Traeger.CoSachID.ToString()!,
                        traegernummer = new(ed.AuftragEd.Traeger.Traegernummer.ToString())
                    },
                    verfahrenszweig = ed.AuftragEd.VerfahrenszweigNummer
                },
                Third = ed.AuftragKürzel == null ? "" : ed.AuftragKürzel.ToUpper()
            })
            .ToArray();
    }
    /// <summary>
    /// Participant counterpart of GetMnEmawDaten. It filters on the customer's COSACH id instead of
    /// the measure's and keeps the participant data itself as First next to the built record.
    /// </summary>
    private static Triple<TeilnehmerEmawDaten, DatenaustauschTyp, string>[] GetTnEmawDaten(
        IEnumerable<EmawRefAuftragMapping> tnEmawDaten, Guid? TnCosachId = null
    )
    {
        // With no stored gender, the gender falls back to 0 and geschlechtSpecified is false, so
        // the value counts as absent.
        return
            tnEmawDaten
            .Where(ed => TnCosachId == null || ed.TnEd.Kundendaten.CoSachID == TnCosachId)
            .Select(ed => new Triple<TeilnehmerEmawDaten, DatenaustauschTyp, string>
            {
                First = ed.TnEd,
                Second = new()
                {
                    kunde = new()
                    {
                        arbeitsamtsnummer = ed.TnEd.Kundendaten.Arbeitsamtsnummer,
                        cosachid = ed.TnEd.Kundendaten.CoSachID.ToString()!,
                        geschlecht = EmawData.GetEmawGeschlecht((Geschlecht?)ed.TnEd.Kundendaten.Geschlecht) ?? 0,
                        geschlechtSpecified = ed.TnEd.Kundendaten.Geschlecht != null,
                        kundennummer = ed.TnEd.Kundendaten.Kundennummer,
                        name = ed.TnEd.Kundendaten.Name,
                        vorname = ed.TnEd.Kundendaten.Vorname
                    },
                    massnahme = new()
                    {
                        bezeichnung = ed.TnEd.Massnahme.Bezeichnung,
                        losnummer = ed.TnEd.Massnahme.LosNr?.ToString(),
                        losnummerlfdnr = ed.TnEd.Massnahme.LosLfdNr?.ToString(),
                        massnahmenummer = new(ed.TnEd.Massnahme.Massnahmenummer.ToStringExtended()),
                        mcosachid = ed.TnEd.Massnahme.CoSachID.ToString()!,
                        vergabenummer = string.IsNullOrWhiteSpace(ed.TnEd.Massnahme.VergabeNr) ? null : ed.TnEd.Massnahme.VergabeNr,
                    },
                    traeger = new()
                    {
                        bezeichnung = new()
                        {
                            name = ed.TnEd.Traeger.Bezeichnung.Name,
                            zusatz = string.IsNullOrWhiteSpace(ed.TnEd.Traeger.Bezeichnung.Zusatz) ? null : ed.TnEd.Traeger.Bezeichnung.Zusatz
                        },
                        tcosachid = ed.TnEd.Traeger.CoSachID.ToString()!,
                        traegernummer = new(ed.TnEd.Traeger.Traegernummer.ToString())
                    },
                    verfahrenszweig = ed.TnEd.VerfahrenszweigNummer
                },
                Third = ed.AuftragKürzel == null ? "" : ed.AuftragKürzel.ToUpper()
            })
            .ToArray();
    }

    /// <summary>
    /// Reads only the customer's COSACH id of the stored event, without tracking. The result is
    /// null when no event has that id, and SingleOrDefault throws if several match.
    /// </summary>
    private Guid? GetKundeIdFromEreignis(Guid EreignisId)
    {
        return db.Ereignisse
            .AsNoTracking()
            .Where(er => er.EreignisID == EreignisId)
            .Select(er => er.Kunde.CoSachID)
            .SingleOrDefault();
    }

    /// <summary>
    /// Same lookup as GetKundeIdFromEreignis, but for the measure's COSACH id.
    /// </summary>
    private Guid? GetMnIdFromEreignis(Guid EreignisId)
    {
        return db.Ereignisse
            .AsNoTracking()
            .Where(er => er.EreignisID == EreignisId)
            .Select(er => er.Maßnahme.CoSachID)
            .SingleOrDefault();
    }

    private void FillDaten_Selecting(object sender, WizardSelectedPageChangeEventArgs e)
    {
        // Moving forward onto this page makes the remarks input editable again.
        if (IsForwardProgress(e))
            ((ObjectDataProvider)FindResource("Bemerkungenfrei")).ObjectInstance = true;
        
        // Fewer than two address-number combinations (zero or one) leave nothing to choose, so the
        // page change is refused.
        if (EmawNummern != null
            && EmawNummern.Length < 2)
        {
            e.Cancel = true; // Auswahl ist nur als Info gedacht, man kann sowieso nicht zurück
            return;
        }
        
        // Clearing the source stops the reference page from showing rows left over from an earlier
        // pass.
        if (EmawBezugVs != null)
            EmawBezugVs.Source = null; // Bezug für die im folgenden Schritt verwendet bisherige Datasource zurücksetzen
    }

    private void FillDaten_UnSelecting(object sender, WizardSelectedPageChangeEventArgs e)
    {
        // Without chosen address data no message can be built, so the user stays on this page.
        if (EmawTyp.daten == null)
        {
            e.Cancel = true;
            Msg.Show(Strings.EmawSchnittstelle, "Nummernkombination fehlt", "Sie müssen auswählen, mit welchen EMAW-Adressdaten die Nachricht versendet werden soll.", MsgButtons.OK, MsgIcons.Warning);
            return;
        }
        // With no send type chosen yet, the next page depends on context. Without a participant
        // the user picks a measure; with a participant and no special mode, an existing event goes
        // to the fill page and otherwise the participant selection follows. Special modes jump to
        // their own page.
        if (NoTypeSet == true)
        {
            if (!TnvId.HasValue)
                e.NewSelectedPage = IsAGH ? MnAGHSelect : MnSelect;
            else if (Special == null)
                if (EmawTyp.ereignis != null)
                {
                    // The returned page is ignored here. The call still fills the reference list
                    // as a side effect.
                    DetectBezugAndNextPage();
                    e.NewSelectedPage = FillEreignis;
                }
                else
                    e.NewSelectedPage = IsAGH ? TnAGHSelect : TnSelect;
            else
            {
                // Any other special value leaves the wizard's default next page in place.
                switch (Special) 
                {
                    case SpecialTyp.EintrittNichtantritt:
                        e.NewSelectedPage = IsAGH ? AntrittsmeldungAGH : Antrittsmeldung;
                        break;
                    case SpecialTyp.Anfang:
                        e.NewSelectedPage = TnBegin;
                        break;
                    case SpecialTyp.Verlauf:
                        e.NewSelectedPage = TnVerlauf;
                        break;
                    default:
                        break;
                }
            }
        }
        else
        {
            // A send type is set, so the event is created and checked, and its reference need
            // decides the page.
            if (CreateEreignis())
            {
                e.NewSelectedPage = DetectBezugAndNextPage();
                if (e.NewSelectedPage == null) // Auswahl ist nur als Info gedacht, man kann sowieso nicht zurück
                {
                    // With a single or no number combination this was the only page, so the dialog
                    // closes with false. Otherwise the user stays here to choose other data.
                    if (EmawNummern != null && EmawNummern.Length < 2)
                    {
                        DialogResult = false;
                    }
                    else
                        e.Cancel = true;
                    return;
                }
                // These measure kinds need a cooperating company, taken from the participant's
                // trainings or practical activities.
                if (e.NewSelectedPage == FillEreignis && SendType is EmawSendTypes.OabMassnahme or EmawSendTypes.OabKleinmassnahme)
                {
                    if (!KoopBetrieb.Kooperationsbetriebe.Any())
                    {
                        Msg.Show(Strings.EmawSchnittstelle,
                            "Fehlende Angaben zum Betrieb",
                                          "Es gibt für diesen Tn keine Ausbildungen oder praktischen Tätigkeiten, die der Maßnahme zugeordnet sind und aus denen der Kooperationsbetrieb ermittelt werden kann.<br/>" +
                                          "Angaben zum Kooperationsbetrieb sind verpflichtend.<br/>" +
                                          "<br/>" +
                                          "Der Vorgang wird abgebrochen.",
                            MsgButtons.OK, MsgIcons.Warning);
                        // Setting DialogResult on the modal window closes it, which ends the
                        // wizard.
                        DialogResult = false;
                    }
                    else if (KoopBetrieb.Kooperationsbetriebe.Count() > 1 || !KoopBetrieb.Kooperationsbetriebe.First().IsValidAusbildung)
                        e.NewSelectedPage = ChooseAusbildung;
                }
            }
            else
            {
                e.Cancel = true;
                // The ??= keeps a result that was already set and otherwise closes the dialog with
                // false.
                DialogResult ??= false;
            }
        }
    }

    private bool IsAghSendType()
    {
        // False when no send type is set.
        return SendType.HasValue && AghSendTypes.Contains(SendType.Value);
    }

    private void BezugEreignis_UnSelected(object sender, WizardSelectedPageChangeEventArgs e)
    {
        // The reference check applies when the event type always has a reference or when the send
        // type is listed in NeedBezug. The page is blocked only while the event's bezugsid is
        // still null, whichever of the three reference-capable types it is.
        if ((EmawTyp.ereignis is EreignismitBezugTyp
            || (SendType.HasValue && NeedBezug.Contains(SendType.Value)))
            && EmawTyp.ereignis is EreignismitBezugTyp { bezugsid: null }
                or EreignisMitReaktionTyp { bezugsid: null }
                or EreignisOhneReaktionTyp { bezugsid: null })
        {
            e.Cancel = true;
            Msg.Show(Strings.EmawSchnittstelle, "Bezug fehlt", "Sie müssen die Nachricht auswählen, auf die sich die neue Nachricht beziehen soll.");
        }
    }

    private void wizard_SelectedPageChanged(object sender, WizardSelectedPageChangeEventArgs e)
    {
        // The commit control is shown only while the fill page is active.
        CommitVisibility = wizard.ActivePage == FillEreignis ? Visibility.Visible : Visibility.Collapsed;
    }

    private void wizard_SelectedPageChanging(object sender, WizardSelectedPageChangeEventArgs e)
    {
    }

    private void WizardWindow_Closing(object sender, CancelEventArgs e)
    {
        // The window stays open only when no result is set and the cancel button is disabled. Once
        // DialogResult is set, closing always goes through.
        e.Cancel = DialogResult == null && wizard.CancelButtonEnabled == false;
    }

    private void WizardWindow_Closed(object sender, EventArgs e)
    {
        // Wenn der EmawMessageController-Fenster vorher, aber nicht modal registriert wurde, ist das Parent für den Msg-Dialog falsch
        Msg.OwnerWindow = System.Windows.Application.Current.MainWindow;
        Log.Info("EMAW-Assistent geschlossen!", null, null);
    }
    /// <summary>
    /// For assessments, choosing another report reloads the assessment values from it.
    /// </summary>
    private void BerichteComboEditor_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
        // Old and new value are compared so that reselecting the same item does not wipe what the
        // user entered.
        if (ActBericht.ObjectInstance != null && e.OldValue != e.NewValue && SendType == EmawSendTypes.Beurteilung)
        {
            // Werte zurücksetzen
            EmawProvider.ObjectInstance = new EmawTyp()
            {
                ereignis = new BeurteilungTyp()
            };
            // The provider briefly points at a blank assessment while the report values are copied
            // into EmawTyp. Pointing it back at EmawTyp then makes the bound controls read the new
            // values.
            TakeBeurteilungByBericht((Berichte)ActBericht.ObjectInstance);
            EmawProvider.ObjectInstance = EmawTyp;
        }
    }
    #endregion
    #region private FillEreignis
    private bool IsForwardProgress(WizardSelectedPageChangeEventArgs e)
    {
        // Masks out a single flag, so the test also holds when other selection flags are set.
        return (e.SelectionFlags & WizardPageSelectionFlags.NavigateForward) == WizardPageSelectionFlags.NavigateForward;
    }

    private bool IsBackwardProgress(WizardSelectedPageChangeEventArgs e)
    {
        return (e.SelectionFlags & WizardPageSelectionFlags.NavigateBackward) == WizardPageSelectionFlags.NavigateBackward;
    }

    private Ereignisse GetEreignis(Guid EreignisId)
    {
        // Opens its own data context, disposed on return. Because the entity is loaded without
        // tracking, it stays usable after disposal.
        using var db = ConnectionManager.NewDataContext(ContainerName: $"{nameof(GetEreignis)}", null)!;
        // Events flagged as deleted are skipped, so a deleted or unknown id yields null.
        return db.Ereignisse
            .AsNoTracking()
            .FirstOrDefault(er => er.EreignisID == EreignisId && er.TechDaten.Geloescht == false)!;
    }

    private void FillEreignis_Selecting(object sender, WizardSelectedPageChangeEventArgs e)
    {
        // The commit confirmation must be given anew each time the page is entered.
        IsCommitChecked = false;
        var isForwardProgress = IsForwardProgress(e);
        var isBackwardProgress = IsBackwardProgress(e);

        if (isForwardProgress)
        {
            // PrepareValidateEreignis can block the change, and can also ask for the whole window
            // to close.
            var (cancel, close) = PrepareValidateEreignis();
            e.Cancel = cancel;
            if (cancel && close)
            {
                Close();
                return;
            }
            // This also runs when the change was cancelled without closing.
            UpdateEmawBinding();
        }
        else if (isBackwardProgress)
        {
            // Going back undoes the fill-page preparation, so a second pass starts from the same
            // state.
            ResetEreignis();
        }
    }

    /// <summary>
    /// Leaving the fill page forward checks the event; ValidateAndFinish cancels the page change on
    /// a fault. Going back needs no check.
    /// </summary>
    private void FillEreignis_UnSelecting(object sender, WizardSelectedPageChangeEventArgs e)
    {
        if (IsForwardProgress(e))
            ValidateAndFinish(e, EmawTyp.ereignis);
    }
    #endregion

    private void ResetEreignis()
    {
        // Attachments are dropped for the send types that carry documents, so a later pass does
        // not send duplicates.
        if (SendType is EmawSendTypes.Beurteilung or EmawSendTypes.AGHMassnahmebericht or EmawSendTypes.KooperationBetriebV2 or EmawSendTypes.OabMassnahme or EmawSendTypes.OabKleinmassnahme or EmawSendTypes.UebermittlungTeilnehmerDokumente or EmawSendTypes.UebermittlungMassnahmeDokumente or EmawSendTypes.NachweisFörderzielbereich
            && EreignisDbEntity.Anlagen.Count > 0)
        {
            EreignisDbEntity.Anlagen.Clear();
        }
        else if (SendType == EmawSendTypes.AustrittBVB)
        {
            // The three exit types need a notice object present for the form, so a missing one is
            // created. An existing one keeps its values.
            var austritt = (AustrittBVBTyp)EmawTyp.ereignis!;
            austritt.kuendigung ??= new();
        }
        else if (SendType == EmawSendTypes.AustrittBNF)
        {
            var austritt = (AustrittBNFTyp)EmawTyp.ereignis!;
            austritt.kuendigung ??= new();
        }
        else if (SendType == EmawSendTypes.Austritt)
        {
            var austritt = (AustrittTyp)EmawTyp.ereignis!;
            austritt.kuendigung ??= new();
        }
        else if (SendType == EmawSendTypes.Korrektur)
        {
            // A correction wraps the new event. Going back unwraps it and restores the send type,
            // reference, kind and id from the inner event, so the correction can be built again
            // from the original.
            EmawTyp.ereignis = ((KorrekturTyp)EmawTyp.ereignis!).ereignisneu;
            SendType = (EmawSendTypes)EmawTyp.ereignis.art;
            EreignisDbEntity.BezugID = !string.IsNullOrWhiteSpace(EmawTyp.ereignis.BezugIdUntyped) ? new Guid(EmawTyp.ereignis.BezugIdUntyped) : null;
            EreignisDbEntity.EreignisArt = EmawTyp.ereignis.art.ToString();
            EreignisDbEntity.EreignisID = Guid.Parse(EmawTyp.ereignis.ereignisid);
        }
    }

    /// <summary>
    /// Creates the event of the chosen send type with its id, date and reference; an event that the
    /// caller gave is kept. A new event is checked against the course so far (CheckCanSend). False
    /// when the type has no event or a check fails.
    /// </summary>
    private bool CreateEreignis()
    {
        if (!SendType.HasValue)
            return false;
        // Send types carry the number of their event kind.
        var art = (EreignisArtTyp)(int)SendType.Value;
        // Without a participant id the message concerns the order as a whole.
        Auftragsbezogen = !TnvId.HasValue;
        // A new event object is made only when none exists or its kind differs. A matching event
        // keeps what was already entered.
        if (EmawTyp.ereignis == null || EmawTyp.ereignis.art != art)
        {
            // The class is found by name in the namespace of EreignisTyp. For example, kind
            // Eintritt looks up "EintrittTyp". Names that do not resolve to an EreignisTyp
            // subclass are rejected.
            var typ = typeof(EreignisTyp).Assembly.GetType($"{typeof(EreignisTyp).Namespace}.{art}Typ");
            if (typ == null || !typeof(EreignisTyp).IsAssignableFrom(typ))
            {
                Msg.Show(Strings.EmawSchnittstelle, "Nachrichtentyp nicht möglich", $"Für den Nachrichtentyp \"{EmawData.ArtToText(SendType.ToString())}\" kann kein Ereignis erstellt werden.");
                return false;
            }
            // The true argument lets a non-public parameterless constructor be used.
            EmawTyp.ereignis = (EreignisTyp)Activator.CreateInstance(typ, true)!;
            if (!CheckCanSend(art))
                return false;
        }
        // Metadaten: fixed events (measure assistant) keep theirs.
        if (!EmawEreignisFixed || string.IsNullOrEmpty(EmawTyp.ereignis.ereignisid))
        {
            EmawTyp.ereignis.ereignisid = EreignisDbEntity.EreignisID.ToString();
            EmawTyp.ereignis.datum = new DatumTyp(EreignisDbEntity.EreignisDatum);
        }
        // Only the reference-capable event types hold a reference id, and only a reference stored
        // on the entity is copied over.
        if (EreignisDbEntity.BezugID.HasValue && EmawTyp.ereignis is EreignisMitReaktionTyp or EreignisOhneReaktionTyp or EreignismitBezugTyp)
            EmawTyp.ereignis.BezugIdUntyped = EreignisDbEntity.BezugID.ToString();
        EreignisDbEntity.EreignisArt = art.ToString();
        return true;
    }

    /// <summary>
    /// Whether an event of this kind fits the course so far. An order-related message needs the
    /// measure's COSACH id; a participant's needs valid eM@w data, a start its registration, and
    /// after the exit only notices, assessments and attendances go without a warning.
    /// </summary>
    private bool CheckCanSend(EreignisArtTyp art)
    {
        // An order-related message checks the measure only. A missing or unparsable measure id
        // passes null to CheckMn.
        if (!TnvId.HasValue)
            return CheckMn(Guid.TryParse(EmawTyp.daten?.massnahme?.mcosachid, out var mn) ? mn : null, art.ToString());
        if (!CheckTnv(art.ToString()))
            return false;
        // The participant's COSACH id scopes the history checks below.
        var kunde = TnEmawDaten.Kundendaten.CoSachID!.Value;
        switch (art)
        {
            // These kinds need the participant's registration. The check passes true as its second
            // argument.
            case EreignisArtTyp.Eintritt or EreignisArtTyp.Nichtantritt or EreignisArtTyp.RueckmeldungKontakt:
                if (TnAnmeldungExists(kunde, true))
                    return true;
                Msg.Show(Strings.EmawSchnittstelle, "Fehlende Anmeldung", $"Für den Teilnehmer liegt keine Anmeldung vor. Die Nachricht \"{EmawData.ArtToText(art.ToString())}\" kann nicht gesendet werden.");
                return false;
            case EreignisArtTyp.Mitteilung or EreignisArtTyp.Beurteilung or EreignisArtTyp.AnwesenheitMonat:
                return true;
            case EreignisArtTyp.FragebogenESF:
                // The questionnaire is checked against the participant having left.
                return CheckTnLeft(kunde);
            default:
                // Every other kind requires the participant to be in progress.
                return CheckTnInProgress(kunde, true, true);
        }
    }

    /// <summary>
    /// The page after the event is created: the reference choice when the event needs a reference
    /// that the caller did not give, else the fill page. The choice offers the received messages
    /// of the participant (or of the measure); kinds that need an event to answer offer only those
    /// awaiting a reaction. Null when there is nothing to refer to.
    /// </summary>
    private Raldero.Components.Wizard.WizardPage DetectBezugAndNextPage()
    {
        var needsBezug = EmawTyp.ereignis is EreignismitBezugTyp || SendType.HasValue && NeedBezug.Contains(SendType.Value);
        // The fill page follows when no reference is needed, when a reference id is already known,
        // or when the entity already carries one.
        if (!needsBezug || !NoBezugId || EreignisDbEntity.BezugID.HasValue)
            return FillEreignis;
        var kunde = TnEmawDaten?.Kundendaten?.CoSachID;
        Guid? mn = Guid.TryParse(EmawTyp.daten?.massnahme?.mcosachid, out var m) ? m : null;
        // Candidates are stored events that are not deleted and whose status is below Created or
        // equal to Verarbeitet, newest first. They belong to the participant when one is known,
        // else to the measure.
        var bezüge = db.Ereignisse.AsNoTracking()
            .Where(er => !er.TechDaten.Geloescht && (er.Status < (int)EreignisStatus.Created || er.Status == (int)EreignisStatus.Verarbeitet)
                         && (kunde != null ? er.Kunde.CoSachID == kunde : er.Maßnahme.CoSachID == mn))
            .OrderByDescending(er => er.EreignisDatum).ToArray()
            .Where(er => !(SendType.HasValue && NeedBezugEreignisTyp.Contains(SendType.Value)) || EmawData.ArtToText(er.EreignisArt) != er.EreignisArt && EmawData.ArtMitReaktion(er.EreignisArt))
            .ToArray();
        // The null return tells FillDaten_UnSelecting to stay on the page or close the dialog.
        if (!bezüge.Any())
        {
            Msg.Show(Strings.EmawSchnittstelle, "Bezug fehlt", $"Es gibt keine empfangene Nachricht, auf die sich die Nachricht \"{EmawData.ArtToText(SendType.ToString())}\" beziehen kann.");
            return null;
        }
        // Without a view source the list is not shown, but the reference page is still returned.
        if (EmawBezugVs != null)
            EmawBezugVs.Source = bezüge;
        return BezugEreignis;
    }
}
