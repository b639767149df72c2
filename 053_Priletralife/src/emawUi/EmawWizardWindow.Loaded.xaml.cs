/*
 * Initializes the wizard window on its first Loaded event and decides which message type is sent
 * and with which data. It stamps the event entity with the current time and user, opens the data
 * context, and resolves the XAML resources the bindings depend on. It then loads the candidate
 * data combinations, either for a participant (TnvId set) or for an order (AuftragId), and narrows
 * them to at most one: non-support users get the first entry, support users pick one in a dialog.
 * With exactly one entry it sets the measure-type flags and remaps SendType, then jumps to the
 * finish page or closes the window with a false result.
 */
using ThemedWindow = Raldero.Components.Windows.ThemedWindow;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DevExpress.Data;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using Microsoft.EntityFrameworkCore;
using seltania.controlsWPF;
using Priletra.emaw.Core.emaw218;
using Priletra.life.data.EntityClasses;
using Priletra.life.I18n;
using Priletra.life.Identity;
using Priletra.life.Infrastructure;
using Priletra.life.Infrastructure.Mapping;
using Priletra.life.Infrastructure.ZRepositories.DataExchange;
using Priletra.life.Infrastructure.ZServices;
using Priletra.life.Resources;
using Priletra.life.Types;
using Priletra.life.Workcenter.UserControls;
using Priletra.Main;
using Priletra.Main.Db;
using Priletra.Main.EventHandling;
using Priletra.Main.Model;
using Priletra.Main.Soap;
using Priletra.Resources;
using Priletra.Setup.Helper;
using Raldero.Components.Dialogs;
using Raldero.Components.Windows;
using UICommand = DevExpress.Mvvm.UICommand;

namespace Priletra.life.emawUi
{
    /// <summary>
    /// Interaction logic for EmawWizardWindow.xaml
    /// </summary>
    public partial class EmawWizardWindow : ThemedWindow
    {
        /// <summary>
        /// Loaded can fire again when the window re-enters the visual tree; the return at the top
        /// limits setup to the first run.
        /// </summary>
        private void WizardWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // db is assigned further down, so a non-null db means setup has already run.
            if (db != null) return;

            // One timestamp is reused for the event date, the transmission time and Today, so all
            // three agree; for example, a time of 14:30 gives Today at 00:00 of the same day.
            EreignisDbEntity.EreignisDatum = DateTime.Now;

            if (EmawTyp.ereignis != null)
                EmawTyp.ereignis.datum = new DatumTyp(EreignisDbEntity.EreignisDatum);

            EreignisDbEntity.Uebertragungszeit = EreignisDbEntity.EreignisDatum;
            EreignisDbEntity.Benutzer = MainModule.ActUser.Acronym;
            Today = EreignisDbEntity.EreignisDatum.Date;

            // The context opened here is stored in db, which also serves as the run-once marker
            // checked at the top.
            db = ConnectionManager.NewDataContext();
            // FindResource throws if a key is missing, so these keys must match the resources
            // declared in the window's XAML.
            EmawProvider = (ObjectDataProvider) FindResource("emawType");
            EmawBezugVs = (CollectionViewSource) FindResource("emawBezug");
            ActBericht = (ObjectDataProvider) FindResource("ActBericht");
            BerichteVs = (CollectionViewSource) FindResource("Berichte");
            AwHelper = (EmawWindowAnwesenheitsHelper) FindResource("AnwesenheitsHelper");
            // Initialize runs before Month, Count and NotFixMonth are set, so those values are
            // applied after it and are not overwritten by it. When neither AHelperDate nor
            // IsKorrektur is set, NotFixMonth keeps whatever value the helper already had.
            AwHelper.Initialize(this);
            if (AHelperDate.HasValue)
            {
                AwHelper.Month = AHelperDate.Value;
                AwHelper.Count = AHelperCount;
                AwHelper.NotFixMonth = false;
            }
            else if (IsKorrektur)
            {
                AwHelper.NotFixMonth = false;
            }

            // Each mapping pairs a data row with the Kuerzel of its order's type; that code later
            // becomes Third and drives the measure flags.
            IEnumerable<EmawRefAuftragMapping> mappingNr;
            if (TnvId != null)
            {
                // Only rows whose customer, measure and carrier all have a CoSachID qualify, and
                // they are ordered newest ID first. ToArray runs the query once, so the helpers
                // below work on the loaded array.
                mappingNr = db.TeilnehmerEmawDaten.Where(TnEd => TnEd.RegistrierungID == TnvId && TnEd.Kundendaten.CoSachID != null &&
                                                                 TnEd.Massnahme.CoSachID != null && TnEd.Traeger.CoSachID != null)
                    .OrderByDescending(TnEd => TnEd.ID)
                    .Select(TnEd => new EmawRefAuftragMapping
                    {
                        TnEd = TnEd,
                        AuftragKürzel = TnEd.Registrierung.Auftrag.Typ.Kuerzel,
                    }).ToArray();

                Guid? bezugsereignisId;
                // A set BezugID takes precedence over the correction event. A correction id that
                // is blank or equal to "-1" is skipped, and the call then receives no id from a
                // referenced event.
                if (EreignisDbEntity.BezugID != null)
                {
                    bezugsereignisId = EreignisDbEntity.BezugID.Value;
                    var gi = GetKundeIdFromEreignis(bezugsereignisId.Value);
                    EmawNummern = GetTnEmawDaten(mappingNr, gi);
                }
                else if (KorrekturEreignis != null && !String.IsNullOrWhiteSpace(KorrekturEreignis.ereignisid) &&
                         KorrekturEreignis.ereignisid != "-1")
                {
                    bezugsereignisId = Guid.Parse(KorrekturEreignis.ereignisid);
                    var gi = GetKundeIdFromEreignis(bezugsereignisId.Value);
                    EmawNummern = GetTnEmawDaten(mappingNr, gi);
                }
                else
                {
                    EmawNummern = GetTnEmawDaten(mappingNr);
                }
            }
            else
            {
                // Order path: the filter keeps only rows that belong to AuftragId, are not flagged
                // Geloescht, and have a measure and a carrier with a CoSachID.
                mappingNr = db.AuftraegeEmawNummern.Where(en => 
                        (en.AuftragID == AuftragId && en.TechDaten.Geloescht == false) && en.Massnahme.CoSachID != null &&
                        en.Traeger.CoSachID != null)
                    .OrderByDescending(en => en.ID)
                    .Select(en => new EmawRefAuftragMapping {AuftragEd = en, AuftragKürzel = en.Auftrag.Typ.Kuerzel}).ToArray();

                Guid? bezugsereignisId;
                if (EreignisDbEntity.BezugID != null)
                {
                    bezugsereignisId = EreignisDbEntity.BezugID.Value;
                    var mi = GetMnIdFromEreignis(EreignisDbEntity.BezugID.Value);
                    EmawNummern = GetMnEmawDaten(mappingNr, mi);
                }
                else if (KorrekturEreignis != null && !String.IsNullOrWhiteSpace(KorrekturEreignis.ereignisid) &&
                         KorrekturEreignis.ereignisid != "-1")
                {
                    bezugsereignisId = Guid.Parse(KorrekturEreignis.ereignisid);
                    var mi = GetMnIdFromEreignis(bezugsereignisId.Value);
                    EmawNummern = GetMnEmawDaten(mappingNr, mi);
                }
                else if (Abrechnung != null)
                {
                    // For a billing run, the measure's CoSachID comes from the first event linked
                    // to that billing through AghAbrechnungenEreignisse. FirstOrDefault yields
                    // null when no event is linked, and AsNoTracking keeps these rows out of
                    // change tracking. Despite its name, the variable Auftrag holds that CoSachID.
                    var AbrID = Abrechnung.ID;
                    var Auftrag = db.Ereignisse.AsNoTracking().Where(er => er.AghAbrechnungenEreignisse.Any(x => x.AbrechnungID == AbrID)).Select(er => er.Maßnahme.CoSachID).FirstOrDefault();
                    EmawNummern = GetMnEmawDaten(mappingNr, Auftrag);
                }
                else
                {
                    EmawNummern = GetMnEmawDaten(mappingNr);
                }
            }

            // Once this block finishes, EmawNummern holds at most one entry, so only the Length
            // checks for 1 and 0 below can match.
            if (!IdentityManager.User.IsSeltaniaSupport)
            {
                // Users without the IsSeltaniaSupport flag get no choice: only the first entry
                // returned by the helper is kept.
                EmawNummern = EmawNummern.Take(1).ToArray();
            }
            else
            {
                if (EmawNummern.Length > 1)
                {
                    ChooseNrViewModel vm;
                    var buttons = new UICommand[]
                    {
                        new UICommand(MessageResult.OK,
                            "Auswählen",
                            null,
                            true, false)
                    };

                    // A null First means the entries came from the order path, so the order
                    // template is shown; otherwise the participant template is used. The first
                    // entry is preselected.
                    DXDialogWindow window = new("Bezug wählen", buttons)
                    {
                        Width = 500,
                        Height = 200,
                        Padding = new Thickness(0),
                        Owner = this,
                        WindowStartupLocation = WindowStartupLocation.CenterOwner,
                        DataContext = vm = new ChooseNrViewModel {Nummern = EmawNummern, SelectedItem = EmawNummern.First()},
                        Content = vm,
                        ContentTemplate = EmawNummern.First().First == null ? (DataTemplate)FindResource("ChooseNrTemplateAuftrag") : (DataTemplate)FindResource("ChooseNrTemplateTn")
                    };
                    window.ShowDialogWindow();

                    // ShowDialogWindow blocks until the dialog closes, after which the view
                    // model's selection becomes the single remaining entry.
                    EmawNummern = new []{vm.SelectedItem};

                }
            }

            // The view source is filled before any checks, so bindings show the chosen combination
            // even if the window then closes.
            var fferg = (CollectionViewSource) FindResource("emawNummern");
            fferg.Source = EmawNummern;
            if (EmawNummern.Length == 1)
            {
                TnEmawDaten = EmawNummern.First().First;
                EmawTyp.daten = EmawNummern.First().Second;
                // If CheckCanSend rejects the event's art, setting DialogResult to false closes
                // the wizard before any flags are set.
                if (EmawTyp.ereignis != null && !CheckCanSend(EmawTyp.ereignis.art))
                {
                    DialogResult = false;
                    return;
                }

                // The flags come from Third by prefix or exact match. For "AGH_PILOT", both IsAGH
                // and IsAGH_Pilot are true, and "ASAFLEX24" sets IsASAFLEX.
                IsBVB = EmawNummern.First().Third.StartsWith("BVB");
                IsAGH = EmawNummern.First().Third.StartsWith("AGH");
                IsAGH_Pilot = EmawNummern.First().Third == "AGH_PILOT";
                IsBAE = EmawNummern.First().Third.StartsWith("BAE");
                IsABH = EmawNummern.First().Third == "ABH";
                IsASAFLEX = EmawNummern.First().Third == "ASAFLEX" || EmawNummern.First().Third == "ASAFLEX24";


                // Austritt is refined by measure type, and KorrekturEreignisArt is renamed in step
                // so it matches the new SendType.
                DetectSendType();
                if (SendType == EmawSendTypes.Austritt && (IsBAE || IsABH))
                {
                    SendType = EmawSendTypes.AustrittBNF;
                    if (KorrekturEreignisArt == "Austritt")
                    {
                        KorrekturEreignisArt = "AustrittBNF";
                    }
                }
                if (SendType == EmawSendTypes.Austritt && IsBVB)
                {
                    SendType = EmawSendTypes.AustrittBVB;
                    if (KorrekturEreignisArt == "Austritt")
                    {
                        KorrekturEreignisArt = "AustrittBVB";
                    }
                }

                // The pilot branch must be tested before the plain AGH branch, because every pilot
                // code also sets IsAGH. The two branches map in opposite directions: the pilot
                // maps the AGHNeu types back to the older monthly types, while plain AGH maps the
                // older types to the AGHNeu ones.
                if (SendType != null && IsAGH_Pilot)
                {
                    if (SendType == EmawSendTypes.RueckmeldungKontakt)//Eintritt und Nichtantritt zusammen
                    {
                        // RueckmeldungKontakt is replaced by the combined special case: SendType
                        // is cleared, and NoTypeSet and Special are set instead.
                        SendType = null;
                        NoTypeSet = true;
                        Special = SpecialTyp.EintrittNichtantritt;
                    }
                    if (SendType == EmawSendTypes.Austritt)
                    {
                        SendType = EmawSendTypes.AGHAustrittVorzeitigVonTraeger;
                    }

                    if (SendType == EmawSendTypes.Nichtantritt)
                    {
                        SendType = EmawSendTypes.AGHNichtantrittVonTraeger;
                    }

                    if (SendType == EmawSendTypes.AGHNeuMonatsabrechnung)
                    {
                        SendType = EmawSendTypes.AGHMonatsabrechnung;
                    }

                    if (SendType == EmawSendTypes.AGHNeuKorrekturMonatsabrechnung)
                    {
                        SendType = EmawSendTypes.AGHKorrekturMonatsabrechnung;
                    }

                    // The allow-list check runs after every remapping in this branch, so it tests
                    // the final type.
                    if (!AghAllowedSendTypes.Contains(SendType.GetValueOrDefault()))
                    {
                        Msg.Show("EMAW-Assistent", "Ereignistyp nicht erlaubt", $"Das Ereignis \"{EmawData.ArtToText(SendType.ToString())}\" darf bei AGH-Maßnahmen nicht gesendet werden.");

                        DialogResult = false;
                        return;
                    }
                }
                else if (SendType != null && IsAGH)
                {
                    // In the plain AGH branch, only types with no explicit case are checked
                    // against AghAllowedSendTypes; remapped types skip that check.
                    switch (SendType)
                    {
                        case EmawSendTypes.RueckmeldungKontakt://Eintritt und Nichtantritt zusammen
                                SendType = null;
                                NoTypeSet = true;
                                Special = SpecialTyp.EintrittNichtantritt;
                            break;
                        case EmawSendTypes.Austritt:
                                SendType = EmawSendTypes.AGHAustrittVorzeitigVonTraeger;
                            break; 
                        case EmawSendTypes.Nichtantritt:
                                SendType = EmawSendTypes.AGHNichtantrittVonTraeger;
                            break;
                        case EmawSendTypes.AGHMonatsabrechnung:
                                SendType = EmawSendTypes.AGHNeuMonatsabrechnung;
                            break;
                        case EmawSendTypes.AGHKorrekturMonatsabrechnung:
                                SendType = EmawSendTypes.AGHNeuKorrekturMonatsabrechnung;
                            break;
                        default:
                            if (!AghAllowedSendTypes.Contains(SendType.GetValueOrDefault()))
                            {
                                Msg.Show("EMAW-Assistent", "Ereignistyp nicht erlaubt", $"Das Ereignis \"{EmawData.ArtToText(SendType.ToString())}\" darf bei AGH-Maßnahmen nicht gesendet werden.");

                                DialogResult = false;
                                return;
                            }
                            break;
                    }
                }
                else if (Special == SpecialTyp.Anwesenheit && (IsAGH || IsAGH_Pilot))
                {
                    Msg.Show("EMAW-Assistent", "Anwesenheiten nicht erlaubt", $"Die Ereignisse Anwesenheit bzw. Anwesenheitsplanung dürfen bei AGH-Maßnahmen nicht gesendet werden.");

                    DialogResult = false;
                    return;
                }

                // With a single resolved entry, the wizard jumps directly to the finish page.
                wizard.NavigationController.GoToPage(finishPage, Raldero.Components.Wizard.WizardPageSelectionFlags.Max);
            }
            else if (EmawNummern.Length == 0)
            {
                // With no matching entry, the message names the participation or the order,
                // depending on TnvId, and the wizard closes with a false result.
                Msg.Show(Strings.EmawSchnittstelle, "Aktion nicht möglich", $"Es wurde keine EMAW-Nummern-Kombination für {(TnvId == null ? "den Auftrag" : "die Teilnahme")} gefunden. Daher können keine Nachrichten übertragen werden.<br/><br/>" +
                                                                            "Die entsprechenden Daten werden i.d.R. mit der Initialisierung der Datenübertragung ermittelt und gespeichert. Dies geschieht über eine Anmeldung durch den Auftraggeber.<br /><br/>" + 
                                                                            "Die Aktion wird abgebrochen.");
                DialogResult = false;
            }
        }
    }
}
