/*
 * Turns a send command from the measure page into PossibleEreignis entries and passes them to
 * SendEreignis. The command parameter picks the path. An event kind gets its context built here:
 * the billing year and month, the earlier related events, the participants it may refer to, and
 * the participant it concerns. A ready PossibleEreignis is sent as is, and the text MANUELL sends
 * an entry with no type. MultiEmawSendenExecute sends the references of a type that are flagged
 * for sending.
 */
using System;
using System.Linq;

using DevExpress.Mvvm;


using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.HelperClasses;
using BelveNor.EmawSim.PageParameter;
using BelveNor.EmawSim.Views;
using BelveNor.EmawSim.Wizards;
using BelveNor.Services.PageNavigatorModule.Page;

using Priletra.emaw.Core;




namespace BelveNor.EmawSim.ViewModels;
public partial class MassnahmePageViewModel : PageViewModelBase<MassnahmePageView, MassnahmeParameter>
{
    private void EmawSendenExecute(object? parameter)
    {
        using (Log.Tracer(parameter))
        {
            if (parameter is BAEreignisse ereignisArt)
            {
                // A contact registration becomes AGHAnmeldung when the measure's Verfahrenszweig
                // is "06". For Korrektur, the corrected kind is parsed from the selected event's
                // EreignisArt with its dashes removed, since enum names cannot contain dashes.
                // With no selected event or a failed parse, the correction type is null.
                var ereignisse = new CreateEmawWizardHelper.EreignisTyp(ereignisArt == BAEreignisse.AnmeldungKontakt && PageParameter.Massnahme.Verfahrenszweig == "06" ? BAEreignisse.AGHAnmeldung : ereignisArt, ereignisArt == BAEreignisse.Korrektur && Enum.TryParse<BAEreignisse>(SelectedEreignis?.EreignisArt.Replace("-", ""), out var kErezeugerEreignis) ? kErezeugerEreignis : null);

                // -1 means no billing month. Both the range check before the previous-event filter
                // and the BezugTnUse condition reject it.
                int jahr = -1;
                int monat = -1;
                if (SelectedEreignis != null
                    && (ereignisse.BasisTyp == BAEreignisse.AGHNeuBeanstandungMonatsabrechnung
                        || ereignisse.BasisTyp == BAEreignisse.AGHNeuAuszahlungMonatsabrechnung))
                {
                    // Beanstandung and Auszahlung answer an existing billing event, so the month
                    // comes from that event's XML. A missing value leaves -1.
                    jahr = SelectedEreignis.GetXmlData().Root["ereignis"]["jahr"].GetInteger() ?? -1;
                    monat = SelectedEreignis.GetXmlData().Root["ereignis"]["monat"].GetInteger() ?? -1;
                }
                else if (ereignisse.BasisTyp == BAEreignisse.AGHNeuAnforderungMonatsabrechnung)
                {
                    // Moving to the 1st before subtracting a month gives the previous calendar
                    // month without day clamping. On the 31st, for example, the 1st is reached
                    // first and then the month before.
                    jahr = CurrentDay.AddDays(1 - CurrentDay.Day).AddMonths(-1).Year;
                    monat = CurrentDay.AddDays(1 - CurrentDay.Day).AddMonths(-1).Month;
                }

                EmawEreignisViewModel[] vorherigeEreignisse;
                if (jahr >= 2000 && monat >= 1 && monat <= 12)
                {
                    // Keeps the monthly-billing events whose Namenszusatz is empty, has no slash,
                    // or matches "monat/jahr" without zero padding. Transferred events, and those
                    // with DokumentId 0, sort by TransferDatum. The others sort as if dated
                    // CurrentDay.
                    vorherigeEreignisse = MassnahmeEreignisse
                    .Where(e => (string.IsNullOrWhiteSpace(e.Namenszusatz) || !e.Namenszusatz.Contains('/') || e.Namenszusatz == $"{monat}/{jahr}")
                             && (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHNeuAnforderungMonatsabrechnung).Replace("-", "")
                               || e.EreignisArt == EmawTypAttribute.GetEmawArt(TraegerEreignisse.AGHNeuMonatsabrechnung).Replace("-", "")
                               || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHNeuBeanstandungMonatsabrechnung).Replace("-", "")
                               || e.EreignisArt == EmawTypAttribute.GetEmawArt(TraegerEreignisse.AGHNeuKorrekturMonatsabrechnung).Replace("-", "")
                               || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHNeuMonatsabrechnungOhneBeanstandung).Replace("-", "")
                               || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHNeuAuszahlungMonatsabrechnung).Replace("-", "")))
                    .OrderBy(d => d.Transfer || d.DokumentId == 0 ? d.TransferDatum : CurrentDay).ToArray();
                }
                else if (ereignisse.BasisTyp == BAEreignisse.AsAAufforderungBegleitungsstunden)
                {
                    var von = GetMassnahme().Von;

                    // Uses the previous month, moved forward to the measure start Von when the
                    // measure begins later.
                    var datum = CurrentDay.AddDays(1 - CurrentDay.Day).AddMonths(-1);

                    if (von!=null && von > datum) datum = von.Value;

                    jahr = datum.Year;
                    monat = datum.Month;
                    // Searches the events of every participant data record together with the
                    // measure events.
                    vorherigeEreignisse = CollectEreignisse(ereignisse.BasisTyp.Value, ereignisse.KorrekturTyp, Teilnehmer.SelectMany(tn => tn.Daten).SelectMany(tn => tn.Ereignisse).Concat(MassnahmeEreignisse).ToArray(), this.CurrentDay);
                }
                else
                {
                    // For participant events, the events of the selected event's Teilnahme, or
                    // else of the selected participant's data, are added to the measure events.
                    // When neither exists, only the measure events are searched.
                    vorherigeEreignisse = CollectEreignisse(ereignisse.BasisTyp.Value, ereignisse.KorrekturTyp, TnEreignisAttribute.IsTnEreignis(ereignisse.KorrekturTyp ?? ereignisse.BasisTyp) ? (SelectedEreignis?.Teilnahme ?? SelectedTn?.SelectedData)?.Ereignisse?.Concat(MassnahmeEreignisse) ?? MassnahmeEreignisse : MassnahmeEreignisse, this.CurrentDay);
                }

                // Reference participants are saved records, not NewDaten, that have entered or
                // left.
                var bezugTns = Teilnehmer
                    .SelectMany(tn => tn.Daten)
                    .Where(tn => !tn.NewDaten && (tn.CoSachStatus == CoSachStatus.Eingetreten || tn.CoSachStatus == CoSachStatus.Ausgetreten))
                    .ToArray();

                // The participant is set only for participant events. It is the selected event's
                // Teilnahme, then the selected participant's data. Failing both, with an event
                // selected, it is looked up by CoSachID taken from TnGroup or the parsed
                // TnCoSachId. When neither holds an ID, it is looked up by a Kundennummer that
                // matches TnGroup's BaNr.
                CreateEmawWizardHelper.PossibleEreignis[] ereignisListe = new CreateEmawWizardHelper.PossibleEreignis[]
                {
                    new CreateEmawWizardHelper.PossibleEreignis(
                        this,
                        ereignisse,
                        SelectedEreignis,
                        TnEreignisAttribute.IsTnEreignis(ereignisse.KorrekturTyp ?? ereignisse.BasisTyp) ? SelectedEreignis?.Teilnahme ?? SelectedTn?.SelectedData ?? (SelectedEreignis == null ? null : SelectedEreignis.TnGroup?.CoSachId == null && !Guid.TryParse(SelectedEreignis.TnCoSachId, out var tnCoSachId) ? (SelectedEreignis.TnGroup == null ? null : Teilnehmer.SelectMany(t => t.Daten).FirstOrDefault(d => d.Daten.Kundendaten.Kundennummer == SelectedEreignis.TnGroup.Value.BaNr)) : Teilnehmer.SelectMany(t => t.Daten).FirstOrDefault(d => d.Daten.Kundendaten.CoSachID == (SelectedEreignis.TnGroup?.CoSachId ?? Guid.Parse(SelectedEreignis.TnCoSachId)))) : null)
                            {
                                // BezugTnUse runs parallel to BezugTns. Entered participants
                                // always count, and left ones count only with an end date on or
                                // after the first of the billing month. The jahr and monat checks
                                // come first, so -1 never reaches the DateTime constructor.
                                BezugTns = bezugTns,
                                BezugTnUse = bezugTns.Select(tn => tn.CoSachStatus == CoSachStatus.Eingetreten || (tn.CoSachStatus == CoSachStatus.Ausgetreten && tn.Zeitraum.Bis.HasValue && jahr > 0 && monat > 0 && tn.Zeitraum.Bis.Value >= new DateTime(jahr, monat, 1))).ToArray(),
                                BezugCount = bezugTns.Length,
                                AbrechnungJahr = jahr,
                                AbrechnungMonat = monat,
                                MassnahmeBerichtAngefordert = MassnahmeEreignisse.Any(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnforderungMassnahmebericht)),
                                VorherigeEreignisse = vorherigeEreignisse,
                            }
                };
                SendEreignis(ereignisListe);
            }
            else if (parameter is CreateEmawWizardHelper.PossibleEreignis ereignis)
            {
                SendEreignis(new CreateEmawWizardHelper.PossibleEreignis[] { ereignis });
            }
            else if (parameter?.ToString() == "MANUELL")
            {
                // In the participant mailbox mode, the selected event is dropped when it belongs
                // to a participant other than the selected one, and the participant is always the
                // selected one. In other modes, the event's Teilnahme takes precedence.
                SendEreignis(new CreateEmawWizardHelper.PossibleEreignis[] { new CreateEmawWizardHelper.PossibleEreignis(this, new CreateEmawWizardHelper.EreignisTyp(null, null), 
                    CurrentModus == MassnahmePageModus.TeilnehmerPostfach && SelectedEreignis?.Teilnahme != SelectedTn?.SelectedData ? null : SelectedEreignis, 
                    CurrentModus != MassnahmePageModus.TeilnehmerPostfach ? SelectedEreignis?.Teilnahme ?? SelectedTn?.SelectedData : SelectedTn?.SelectedData) {VorherigeEreignisse = new EmawEreignisViewModel[] { } } });
            }
        }
    }

    /// <summary>
    /// Sends only the references of the given type whose Senden is true, skipping those that are
    /// unset or false.
    /// </summary>
    private void MultiEmawSendenExecute(object? parameter)
    {
        using (Log.Tracer(parameter))
            if (parameter is CreateEmawWizardHelper.EreignisTyp ereignis)
                SendEreignis(ereignis.Bezüge.Where(e => e.Senden.HasValue && e.Senden.Value).ToArray());
    }
}
