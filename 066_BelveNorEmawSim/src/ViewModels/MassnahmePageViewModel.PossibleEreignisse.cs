/*
 * Builds, for the VerlaufsNachrichten mode of the measure page, the list of event types that can
 * be created next. Each type carries its candidate Bezüge (PossibleEreignis entries), tied to
 * participant data or to measure events. The getter first starts loading any participant data not
 * yet loaded. It then collects fixed candidates in a local list: registrations for participants
 * without events, withdrawals, and branch-specific entries for AsA (hour-count changes, requests
 * for accompaniment hours, deletion notices) or AGH (billing requests, complaints, payouts,
 * reports, contact-team changes). Next it derives more types from each existing event's
 * GetAnswers(), merges them with the fixed list, removes duplicates, sorts by base type and may
 * append a shortened registration type. Nothing is cached: the array is rebuilt from Teilnehmer,
 * MassnahmeEreignisse, CurrentDay and the page parameter on every read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using BelveNor.EmawSim.PageParameter;
using BelveNor.EmawSim.Views;
using BelveNor.EmawSim.Wizards;
using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.HelperClasses;
using BelveNor.Services.PageNavigatorModule.Page;
using static BelveNor.EmawSim.Wizards.CreateEmawWizard;
using Priletra.emaw.Core;
using DevExpress.Xpf.WindowsUI;
using System.Drawing.Printing;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Xps.Packaging;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid.TreeList;
using Control = System.Windows.Controls.Control;
using Priletra.connect.DataClient;

namespace BelveNor.EmawSim.ViewModels
{
    public partial class MassnahmePageViewModel : PageViewModelBase<MassnahmePageView, MassnahmeParameter>
    {
        /// <summary>
        /// Outside the VerlaufsNachrichten mode this returns null. Otherwise it returns an array of
        /// EreignisTyp, each with its Bezüge already filled, and never null.
        /// </summary>
        public IEnumerable<CreateEmawWizardHelper.EreignisTyp> PossibleEreignisse
        {
            get
            {
                // Other page modes get null, and for them no loading of participant data is
                // started.
                if (CurrentModus != MassnahmePageModus.VerlaufsNachrichten)
                    return null;

                // The flag is set before the change notification is raised. Loading therefore runs
                // once per view model unless PossibleEreignisseNeedsLoading reports more work on a
                // later read.
                if (!_LoadEreignisseStarted || PossibleEreignisseNeedsLoading)
                {
                    _LoadEreignisseStarted = true;
                    RaisePropertyChanged(nameof(PossibleEreignisseNeedsLoading));
                    // Only data entries with IsLoaded false are collected, and a null Teilnehmer
                    // yields an empty array so the loop is skipped. The loop checks IsLoaded and
                    // IsLoading again, so an entry that is already loading is not started a second
                    // time.
                    var tnen = Teilnehmer?.SelectMany(tn => tn.Daten).Where(d => !d.IsLoaded)?.ToArray() ?? new EmawTeilnahmeViewModel[0];
                    foreach (var tn in tnen)
                        if (!tn.IsLoaded && !tn.IsLoading)
                            tn.StartLoad();
                }

                // Fixed candidate types; they are merged later with the types derived from event
                // answers.
                var EreignisTypen = new List<CreateEmawWizardHelper.EreignisTyp>();

                // Data entries whose Ereignisse are null or empty still need a first registration.
                // This stays null when Teilnehmer is null, and it is reused at the end for the
                // shortened registration.
                EmawTeilnahmeViewModel[] AnmeldungenTnM = Teilnehmer?.SelectMany(tn => tn.Daten)
                    .Where(ed => ed.Ereignisse == null || !ed.Ereignisse.Any()).ToArray();
                if (AnmeldungenTnM != null && AnmeldungenTnM.Any())
                {
                    // Verfahrenszweig "06" registers directly with AnmeldungAMP. Every other
                    // branch starts with AnmeldungKontakt here and gets a branch-specific shortcut
                    // appended at the end.
                    var anmeldungen = new CreateEmawWizardHelper.EreignisTyp(PageParameter.Massnahme.Verfahrenszweig == "06"
                        ? Enumerationen.BAEreignisse.AnmeldungAMP
                        : Enumerationen.BAEreignisse.AnmeldungKontakt);
                    // StdSendenValue is true when the entry is not new, or when all entries of the
                    // same Tn are new. Example: a Tn with one old and one new entry gets false for
                    // the new one. No earlier events exist, so VorherigeEreignisse is empty.
                    anmeldungen.Bezüge = AnmeldungenTnM.Select(e => new CreateEmawWizardHelper.PossibleEreignis(this, anmeldungen, null, e)
                    {
                        StdSendenValue =
                            !e.NewDaten || e.Tn.Daten.All(d => d.NewDaten),
                        VorherigeEreignisse = new EmawEreignisViewModel[0]
                    }).ToArray();
                    EreignisTypen.Add(anmeldungen);

                }

                // Withdrawal candidates are data entries that have events, with at least one event
                // art starting with "Anmeldung", and whose CoSachStatus compares below
                // Ausgetreten.
                var TnForRuecktritt = Teilnehmer?.SelectMany(tn => tn.Daten).Where(ed =>
                    ed.Ereignisse != null && ed.CoSachStatus < Enumerationen.CoSachStatus.Ausgetreten &&
                    ed.Ereignisse.Any(e => e.EreignisArt.StartsWith("Anmeldung"))).ToArray();
                if (TnForRuecktritt != null && TnForRuecktritt.Any())
                {
                    CreateEmawWizardHelper.EreignisTyp ruecktritt = new (Enumerationen.BAEreignisse.Mitteilung);
                    // Senden is preselected only when CoSachStatus is also below
                    // KurzZeitigAusgefallen. Entries between that status and Ausgetreten are
                    // offered but not preselected.
                    ruecktritt.Bezüge = TnForRuecktritt.Select(e => 
                        new CreateEmawWizardHelper.PossibleEreignis(this, ruecktritt, null, e)
                        {
                            Senden = e.CoSachStatus < Enumerationen.CoSachStatus.KurzZeitigAusgefallen,
                        }).ToArray();
                    EreignisTypen.Add(ruecktritt);
                }

                // AsA ab xsd 2.12
                if (IsAsA && new Version(Wizards.CreateEmawWizard.Schema.EmawVersion) >= new Version("2.12"))
                {
                    // The schema check above compares versions numerically per component, so "2.9"
                    // counts as lower than "2.12". A plain string comparison would order them the
                    // other way.
                    var aenderungStundenanzahlTyp = new CreateEmawWizardHelper.EreignisTyp(BAEreignisse.AsAMitteilungAenderungStundenanzahl);
                    // The hour-count change has a single Bezug with neither a reference event nor
                    // a Teilnahme.
                    aenderungStundenanzahlTyp.Bezüge = new[] { new CreateEmawWizardHelper.PossibleEreignis(this, aenderungStundenanzahlTyp, null, null)
                    {
                        // Its history comes from CollectEreignisse over the measure events only,
                        // with no KorrekturTyp and with CurrentDay passed along.
                        VorherigeEreignisse = CollectEreignisse(BAEreignisse.AsAMitteilungAenderungStundenanzahl, null, MassnahmeEreignisse, CurrentDay)
                    } };
                    EreignisTypen.Add(aenderungStundenanzahlTyp);

                    // Everything below reads participant data, so it is skipped when Teilnehmer is
                    // null. The hour-count change above is still offered in that case.
                    if (Teilnehmer != null)
                    {
                        // Active Tn are those that are not new, with CoSachStatus above AufDemWeg
                        // and at most KurzZeitigAusgefallen. The request for accompaniment hours
                        // exists only if there is at least one of them.
                        var aktiveTns = Teilnehmer.SelectMany(t => t.Daten).Where(tn => !tn.NewDaten &&
                                tn.CoSachStatus > Enumerationen.CoSachStatus.AufDemWeg &&
                                tn.CoSachStatus <= Enumerationen.CoSachStatus.KurzZeitigAusgefallen).ToArray();
                        if (aktiveTns.Any())
                        {
                            // The billing month follows the latest earlier request. Each request
                            // event whose Namenszusatz contains "/" is parsed with DateTime.Parse
                            // and moved one month forward, and the newest result wins. Without
                            // such events the fallback is the measure's Von, or one month before
                            // CurrentDay.
                            var monat = MassnahmeEreignisse.Where(e =>
                                    e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AsAAufforderungBegleitungsstunden) &&
                                    e.Namenszusatz != null && e.Namenszusatz.Contains("/"))
                                .Select(e => DateTime.Parse(e.Namenszusatz).AddMonths(1))
                                .OrderByDescending(e => e)
                                .DefaultIfEmpty(GetMassnahme().Von ?? CurrentDay.AddMonths(-1))
                                .FirstOrDefault();
                            // The result is raised to at least one month before CurrentDay.
                            // Example: the latest request parses to the 1st of month 2, so monat
                            // starts as the 1st of month 3. With CurrentDay on the 20th of month
                            // 7, the 20th of month 6 is later, so monat becomes that date. Only
                            // its year and month are used below.
                            if (CurrentDay.AddMonths(-1) >= monat)
                                monat = CurrentDay.AddMonths(-1);

                            var aufforderungTyp = new CreateEmawWizardHelper.EreignisTyp(BAEreignisse.AsAAufforderungBegleitungsstunden);
                            // A single Bezug covers all active Tn. BezugTns lists them, BezugUse
                            // holds one flag per Tn in the same order, and BezugCount equals their
                            // number. Its history is CollectEreignisse over all Tn events plus the
                            // measure events.
                            aufforderungTyp.Bezüge = new[] { new CreateEmawWizardHelper.PossibleEreignis(this, aufforderungTyp, null, null)
                            {
                                Senden = true,
                                BezugTns = aktiveTns,
                                BezugTnUse = aktiveTns.Select(tn =>
                                {
                                    // A Tn with CoSachStatus Eingetreten always takes part in the
                                    // billed month.
                                    if (tn.CoSachStatus == Enumerationen.CoSachStatus.Eingetreten)
                                        return true;
                                    // An Ausgetreten Tn counts only if its Zeitraum ends on or
                                    // after the 1st of the billing month. Example: Bis on the 10th
                                    // of month 6 with monat in month 6 gives true; Bis anywhere in
                                    // month 5 gives false.
                                    if (tn.CoSachStatus == Enumerationen.CoSachStatus.Ausgetreten &&
                                        tn.Zeitraum.Bis.HasValue && monat.Year > 0 && monat.Month > 0)
                                        return tn.Zeitraum.Bis.Value >= new DateTime(monat.Year, monat.Month, 1);
                                    // Any other status, and an Ausgetreten Tn without an end date,
                                    // is excluded.
                                    return false;
                                }).ToArray(),
                                BezugCount = aktiveTns.Length,
                                AbrechnungJahr = monat.Year,
                                AbrechnungMonat = monat.Month,
                                VorherigeEreignisse = CollectEreignisse(BAEreignisse.AsAAufforderungBegleitungsstunden, null,
                                    Teilnehmer.SelectMany(tn => tn.Daten).Where(tn => tn.Ereignisse != null).SelectMany(tn => tn.Ereignisse).Concat(MassnahmeEreignisse).ToArray(),
                                    CurrentDay)
                            } };
                            EreignisTypen.Add(aufforderungTyp);
                        }

                        // Deletion notices for reported accompaniment hours reuse the Mitteilung
                        // base type, with their own label and description.
                        string art = EmawTypAttribute.GetEmawArt(BAEreignisse.AsAMeldungBegleitungsstunden);
                        var AsaLöschungBegleitungsstundenTyp = new CreateEmawWizardHelper.EreignisTyp(BAEreignisse.Mitteilung, null,
                            "AsA Meldung Begleitungsstunden Löschmitteilung",
                            "Löschmitteilung für eine Meldung der Begleitungsstunden eines AsA-Tn erstellen", true);
                        // One Bezug is created per Tn event of the AsAMeldungBegleitungsstunden
                        // art whose answers include Mitteilung, tied to that event's Teilnahme.
                        // None of them is preselected for sending.
                        AsaLöschungBegleitungsstundenTyp.Bezüge = Teilnehmer.SelectMany(t => t.Daten).Where(tn => tn.Ereignisse != null).SelectMany(tn => tn.Ereignisse)
                            .Where(e => e.EreignisArt == art && e.GetAnswers().Contains(BAEreignisse.Mitteilung))
                            .Select(e => new CreateEmawWizardHelper.PossibleEreignis(this, AsaLöschungBegleitungsstundenTyp, e, e.Teilnahme)
                            {
                                Senden = false
                            }).ToArray();
                        // The deletion type is added only when at least one such report exists.
                        if (AsaLöschungBegleitungsstundenTyp.Bezüge.Any())
                        {
                            EreignisTypen.Add(AsaLöschungBegleitungsstundenTyp);
                        }
                    }
                }
                // AGH MonatsAbrechnung
                else if (IsAgh)
                {
                    // Billing events of the six AGH arts whose Namenszusatz is blank, or does not
                    // split into exactly two parts at "/", cannot be assigned to a month. They are
                    // appended to every month's history in the payout and complaint Bezüge below.
                    EmawEreignisViewModel[] nichtZugeordneteAbrechnungen = MassnahmeEreignisse.Where(mn =>
                        (String.IsNullOrWhiteSpace(mn.Namenszusatz) || mn.Namenszusatz.Split('/').Length != 2)
                        && (mn.EreignisArt == Enumerationen.TraegerEreignisse.AGHNeuMonatsabrechnung.ToString()
                            || mn.EreignisArt == Enumerationen.TraegerEreignisse.AGHNeuKorrekturMonatsabrechnung.ToString()
                            || mn.EreignisArt == Enumerationen.BAEreignisse.AGHNeuAnforderungMonatsabrechnung.ToString()
                            || mn.EreignisArt == Enumerationen.BAEreignisse.AGHNeuBeanstandungMonatsabrechnung.ToString()
                            || mn.EreignisArt == Enumerationen.BAEreignisse.AGHNeuMonatsabrechnungOhneBeanstandung.ToString()
                            || mn.EreignisArt == Enumerationen.BAEreignisse.AGHNeuAuszahlungMonatsabrechnung.ToString())
                    ).ToArray();
                    // These are the same six arts, but with a two-part Namenszusatz (month first,
                    // year second), grouped by billing month. The XML values ereignis/jahr and
                    // ereignis/monat take precedence when jahr is present. Within a month, events
                    // are ordered by TransferDatum when transferred or when DokumentId is 0, and
                    // otherwise by CurrentDay. Ties go to incoming events first, then to
                    // EreignisOrder, so Last() is the month's latest state. Months whose latest
                    // event is a payout are dropped.
                    var meldungen = (from mn in MassnahmeEreignisse
                        where !String.IsNullOrWhiteSpace(mn.Namenszusatz) && mn.Namenszusatz.Split('/').Length == 2
                        && (mn.EreignisArt == Enumerationen.TraegerEreignisse.AGHNeuMonatsabrechnung.ToString()
                             || mn.EreignisArt == Enumerationen.TraegerEreignisse.AGHNeuKorrekturMonatsabrechnung.ToString()
                             || mn.EreignisArt == Enumerationen.BAEreignisse.AGHNeuAnforderungMonatsabrechnung.ToString()
                             || mn.EreignisArt == Enumerationen.BAEreignisse.AGHNeuBeanstandungMonatsabrechnung.ToString()
                             || mn.EreignisArt == Enumerationen.BAEreignisse.AGHNeuMonatsabrechnungOhneBeanstandung.ToString()
                             || mn.EreignisArt == Enumerationen.BAEreignisse.AGHNeuAuszahlungMonatsabrechnung.ToString())
                        select new { Abrechnung = !mn.GetXmlData().Root["ereignis"]["jahr"].IsNull()
                            ? new DateTime(mn.GetXmlData().Root["ereignis"]["jahr"].GetInteger().Value, mn.GetXmlData().Root["ereignis"]["monat"].GetInteger().Value, 01)
                            : new DateTime(int.Parse(mn.Namenszusatz.Split('/')[1]), int.Parse(mn.Namenszusatz.Split('/')[0]), 01), mn}
                    ).GroupBy(a => a.Abrechnung).Select(a =>
                        new
                        {
                            Abrechnungsdatum = a.Key, Ereignisse =
                                a.Select(d => d.mn).OrderBy(d => d.Transfer || d.DokumentId == 0 ? d.TransferDatum : CurrentDay)
                                    .ThenByDescending(d => d.SendStatus == Enumerationen.SendStatus.Eingehend)
                                    .ThenBy(d => d.EreignisOrder).ToArray()
                        }).Where(a => a.Ereignisse.Last().EreignisArt != Enumerationen.BAEreignisse.AGHNeuAuszahlungMonatsabrechnung.ToString()).ToArray() ;

                    // Only months containing at least one Träger Monatsabrechnung or Korrektur are
                    // kept. Each reply below takes such an event as its reference through
                    // Last(predicate), which would throw without one.
                    meldungen = meldungen.Where(a => a.Ereignisse.Any(e =>
                        e.EreignisArt == Enumerationen.TraegerEreignisse.AGHNeuMonatsabrechnung.ToString() ||
                        e.EreignisArt == Enumerationen.TraegerEreignisse.AGHNeuKorrekturMonatsabrechnung.ToString())).ToArray();
                    var AuszahlungTyp = new CreateEmawWizardHelper.EreignisTyp(BAEreignisse.AGHNeuAuszahlungMonatsabrechnung);
                    // A payout is offered for months whose latest event is OhneBeanstandung and
                    // for which HatTnMitBeanstandung reports no complained Tn.
                    AuszahlungTyp.Bezüge = meldungen.Where(a => a.Ereignisse.Last().EreignisArt == BAEreignisse.AGHNeuMonatsabrechnungOhneBeanstandung.ToString()
                                                                && !HatTnMitBeanstandung(a.Ereignisse)).Select(a =>
                    {
                        // Candidate Tn are those that are not new and have CoSachStatus above
                        // AufDemWeg. Unlike the AsA list, there is no upper bound on the status.
                        var tns = Teilnehmer.SelectMany(tn => tn.Daten).Where(tn => !tn.NewDaten && tn.CoSachStatus > Enumerationen.CoSachStatus.AufDemWeg).ToArray();
                        // The reference is the month's latest Träger billing or correction, in the
                        // ordering built above.
                        var bez = a.Ereignisse.Last(e =>
                                e.EreignisArt == Enumerationen.TraegerEreignisse.AGHNeuMonatsabrechnung
                                    .ToString() ||
                                e.EreignisArt == Enumerationen.TraegerEreignisse.AGHNeuKorrekturMonatsabrechnung
                                    .ToString());
                        // For each Tn, the ApAa XML values of all the month's events are passed to
                        // FirstSelectedOrDefault. It matches on the monatsabrechnung reference
                        // equal to the Tn's Refernr, with a null fallback, and a null result makes
                        // the Tn included (true).
                        return new CreateEmawWizardHelper.PossibleEreignis(this, AuszahlungTyp, bez)
                        {
                            BezugTns = tns,
                            BezugTnUse = tns.Select(tn=>FirstSelectedOrDefault(a.Ereignisse.Select(e=>e.GetApAa(tn.Refernr).XmlWerte).SelectMany(w=>w.ToArray()).ToArray(), w=>w.GetReference("monatsabrechnung")==tn.Refernr, (w=>(bool?)null)) ?? true).ToArray(),
                            BezugCount = tns.Length,
                            AbrechnungJahr = a.Abrechnungsdatum.Year, AbrechnungMonat = a.Abrechnungsdatum.Month,
                            VorherigeEreignisse = a.Ereignisse.Concat(nichtZugeordneteAbrechnungen).ToArray(),
                            AbrechnungTnOhneBeanstandung = TnOhneBeanstandung(a.Ereignisse)
                        };
                    }).ToArray();

                    // The payout type is added only if some month qualifies.
                    if (AuszahlungTyp.Bezüge.Any())
                    {
                        EreignisTypen.Add(AuszahlungTyp);
                    }

                    // Beanstandung:
                    var offeneMeldungen = meldungen.Where(a =>
                        a.Ereignisse.Last().EreignisArt !=
                        Enumerationen.BAEreignisse.AGHNeuMonatsabrechnungOhneBeanstandung.ToString() &&
                        (a.Ereignisse.Last().EreignisArt !=
                         Enumerationen.BAEreignisse.AGHNeuBeanstandungMonatsabrechnung.ToString() ||
                         HatTnOhneBeanstandung(a.Ereignisse))).ToArray();

                    // A month is open when its latest event is neither OhneBeanstandung nor
                    // Beanstandung, or when it is a Beanstandung while HatTnOhneBeanstandung still
                    // finds Tn without one. Both reply types are offered exactly for these months.
                    if (offeneMeldungen.Any())
                    {
                        var BeanstandungTyp = new CreateEmawWizardHelper.EreignisTyp(BAEreignisse.AGHNeuBeanstandungMonatsabrechnung);
                        var OhneBeanstandungTyp = new CreateEmawWizardHelper.EreignisTyp(BAEreignisse.AGHNeuMonatsabrechnungOhneBeanstandung);
                        // Complaint Bezüge are built like the payout ones: the same Tn list, usage
                        // flags, reference event and history.
                        BeanstandungTyp.Bezüge = offeneMeldungen.Select(a =>
                        {
                            var tns = Teilnehmer.SelectMany(tn => tn.Daten).Where(tn => !tn.NewDaten && tn.CoSachStatus > Enumerationen.CoSachStatus.AufDemWeg).ToArray();
                            var bez = a.Ereignisse.Last(e =>
                                e.EreignisArt == Enumerationen.TraegerEreignisse.AGHNeuMonatsabrechnung.ToString() ||
                                e.EreignisArt == Enumerationen.TraegerEreignisse.AGHNeuKorrekturMonatsabrechnung.ToString());
                            return new CreateEmawWizardHelper.PossibleEreignis(this, BeanstandungTyp, bez)
                            {
                                BezugTns = tns,
                                BezugTnUse = tns.Select(tn=>FirstSelectedOrDefault(a.Ereignisse.Select(e=>e.GetApAa(tn.Refernr).XmlWerte).SelectMany(w=>w.ToArray()).ToArray(), w=>w.GetReference("monatsabrechnung")==tn.Refernr, (w=>(bool?)null)) ?? true).ToArray(),
                                BezugCount = tns.Length,
                                AbrechnungJahr = a.Abrechnungsdatum.Year, AbrechnungMonat = a.Abrechnungsdatum.Month,
                                VorherigeEreignisse = a.Ereignisse.Concat(nichtZugeordneteAbrechnungen).ToArray(),
                                AbrechnungTnOhneBeanstandung = TnOhneBeanstandung(a.Ereignisse)
                            };
                        }).ToArray();
                        // Bezüge without a complaint carry only the reference event and the
                        // billing month, with no Tn selection.
                        OhneBeanstandungTyp.Bezüge = offeneMeldungen.Select(a =>
                            new CreateEmawWizardHelper.PossibleEreignis(this, OhneBeanstandungTyp, a.Ereignisse.Last(e =>
                                e.EreignisArt == Enumerationen.TraegerEreignisse.AGHNeuMonatsabrechnung.ToString() ||
                                e.EreignisArt == Enumerationen.TraegerEreignisse.AGHNeuKorrekturMonatsabrechnung.ToString()))
                            {
                                AbrechnungJahr = a.Abrechnungsdatum.Year, AbrechnungMonat = a.Abrechnungsdatum.Month
                            }).ToArray();

                        // The two types are added as a pair, each with one Bezug per open month.
                        EreignisTypen.Add(BeanstandungTyp);
                        EreignisTypen.Add(OhneBeanstandungTyp);
                    }

                    // The search for a billing month to request starts at the measure's Von.
                    // Without Von it starts at the 1st of the previous month: for CurrentDay on
                    // the 17th, AddDays(-16) gives the 1st of this month, and then one month is
                    // subtracted.
                    DateTime start = GetMassnahme()?.Von ?? CurrentDay.AddDays(1 - CurrentDay.Day).AddMonths(-1);
                    // A missing Bis leaves the loop below without an end date.
                    DateTime bis = GetMassnahme()?.Bis ?? DateTime.MaxValue;


                    // This Tn list matches the AsA one: not new, CoSachStatus above AufDemWeg and
                    // at most KurzZeitigAusgefallen.
                    var tnList = Teilnehmer.SelectMany(tn => tn.Daten).Where(tn => !tn.NewDaten &&
                                                          tn.CoSachStatus > Enumerationen.CoSachStatus.AufDemWeg &&
                                                          tn.CoSachStatus <= Enumerationen.CoSachStatus.KurzZeitigAusgefallen).ToArray();
                    var Anmeldung = new CreateEmawWizardHelper.EreignisTyp(BAEreignisse.AGHNeuAnforderungMonatsabrechnung);
                    // bezuege receives at most one entry. Its history holds measure events of the
                    // six billing arts that are unassigned or belong to that month, ordered by
                    // transfer date as above.
                    List<CreateEmawWizardHelper.PossibleEreignis> bezuege = new();
                    
                    // The condition bezuege.Count < 1 stops the loop after the first month without
                    // a request, so only the earliest open month is offered. AddMonths keeps Von's
                    // day where possible: a Von on the 31st drops to the 28th or 29th in February
                    // and stays there for later months.
                    for (var abr = start; abr < bis && bezuege.Count < 1; abr = abr.AddMonths(1))
                    {
                        if(GetMassnahme().Von != null && abr < GetMassnahme().Von)
                            continue;
                        // A month counts as requested when a measure event of the request art
                        // (compared with "-" removed from the art name) has Namenszusatz
                        // "month/year", with the month written without a leading zero.
                        if( !MassnahmeEreignisse.Any(e=>e.Namenszusatz == $"{abr.Month}/{abr.Year}" 
                                                        && e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHNeuAnforderungMonatsabrechnung).Replace("-", "")))
                            bezuege.Add(new CreateEmawWizardHelper.PossibleEreignis(this, Anmeldung, null, null)
                            {
                                AbrechnungJahr = abr.Year, 
                                AbrechnungMonat = abr.Month, 
                                VorherigeEreignisse = MassnahmeEreignisse.Where(e=>(String.IsNullOrWhiteSpace(e.Namenszusatz) || !e.Namenszusatz.Contains("/") || e.Namenszusatz == $"{abr.Month}/{abr.Year}")
                                                                                   && (  e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHNeuAnforderungMonatsabrechnung).Replace("-", "")
                                                                                       || e.EreignisArt == EmawTypAttribute.GetEmawArt(TraegerEreignisse.AGHNeuMonatsabrechnung).Replace("-", "")
                                                                                       || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHNeuBeanstandungMonatsabrechnung).Replace("-", "")
                                                                                       || e.EreignisArt ==
                                                                                       EmawTypAttribute.GetEmawArt(
                                                                                           TraegerEreignisse
                                                                                               .AGHNeuKorrekturMonatsabrechnung)
                                                                                           .Replace("-", "")
                                                                                                        || e.EreignisArt ==
                                                                                                        EmawTypAttribute.GetEmawArt(
                                                                                                            BAEreignisse
                                                                                                                .AGHNeuMonatsabrechnungOhneBeanstandung)
                                                                                                            .Replace(
                                                                                                                "-", "")
                                                                                                        || e.EreignisArt ==
                                                                                                        EmawTypAttribute.GetEmawArt(
                                                                                                            BAEreignisse
                                                                                                                .AGHNeuAuszahlungMonatsabrechnung)
                                                                                       .Replace("-", "")))
                                    .OrderBy(d => d.Transfer || d.DokumentId == 0 ? d.TransferDatum : CurrentDay).ToArray(),
                                BezugTns = tnList,
                                BezugTnUse = tnList.Select(tn =>
                                {
                                    // This uses the same inclusion rule as for AsA. An Ausgetreten
                                    // Tn's Bis is compared with abr itself, which carries Von's
                                    // day of month rather than the 1st.
                                    if (tn.CoSachStatus == Enumerationen.CoSachStatus.Eingetreten)
                                        return true;
                                    if (tn.CoSachStatus == Enumerationen.CoSachStatus.Ausgetreten &&
                                        tn.Zeitraum.Bis.HasValue && abr.Year > 0 && abr.Month > 0 &&
                                        tn.Zeitraum.Bis.Value >= abr)
                                        return true;
                                    return false;
                                }).ToArray(),
                                BezugCount = tnList.Length
                            });
                    }

                    // Bezüge is set only after the loop, and the type is added only when a month
                    // was found.
                    if (bezuege.Any())
                    {
                        Anmeldung.Bezüge = bezuege.ToArray();
                        EreignisTypen.Add(Anmeldung);
                    }

                    // A report request is offered unless one already exists with DokumentId 0 or
                    // with Namenszusatz "zum Ende der Maßnahme".
                    if (!MassnahmeEreignisse.Any(e =>
                            e.EreignisArt ==
                            EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnforderungMassnahmebericht) &&
                            (e.DokumentId == 0 || e.Namenszusatz == "zum Ende der Maßnahme"))
                       )
                    {
                        var massnahmeBerichtTyp = new CreateEmawWizardHelper.EreignisTyp(BAEreignisse.AGHAnforderungMassnahmebericht);
                        // MassnahmeBerichtAngefordert is true when any report request exists at
                        // all, whatever its DokumentId or Namenszusatz.
                        massnahmeBerichtTyp.Bezüge = new[] { new CreateEmawWizardHelper.PossibleEreignis(this, massnahmeBerichtTyp) 
                        { MassnahmeBerichtAngefordert = MassnahmeEreignisse.Any(e=>e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnforderungMassnahmebericht))}};
                        EreignisTypen.Add(massnahmeBerichtTyp);
                    }

                    // A contact-team change is offered unless one with DokumentId 0 already
                    // exists.
                    if (!MassnahmeEreignisse.Any(e =>
                            e.DokumentId == 0 &&
                            e.EreignisArt ==
                            EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungAnsprechpartnerTraegerteam)))
                    {
                        // This takes the newest earlier change by EreignisDatum, as an array of at
                        // most one. It serves both as the reference event (null when there is
                        // none) and as the whole history.
                        var EmawEreignisViewModels = MassnahmeEreignisse.Where(e => e.EreignisArt ==
                                                           EmawTypAttribute.GetEmawArt(
                                                               BAEreignisse.AGHAenderungAnsprechpartnerTraegerteam))
                            .OrderByDescending(e => e.EreignisDatum).Take(1).ToArray();
                        var AenderungAT = new CreateEmawWizardHelper.EreignisTyp(BAEreignisse.AGHAenderungAnsprechpartnerTraegerteam);
                        AenderungAT.Bezüge = new[] { new CreateEmawWizardHelper.PossibleEreignis(this, AenderungAT, EmawEreignisViewModels.FirstOrDefault(), null)
                        {
                            VorherigeEreignisse = EmawEreignisViewModels
                        }
                        };
                        EreignisTypen.Add(AenderungAT);
                    }
                }

                // check if xsd 2.12 -> AsA
                var xsdAsA2_0 = Raldero.emaw.dyn.EditViewModels.EmawViewModel.Schemas.Select((KeyValuePair<string, Raldero.emaw.dyn.xsdSchema.XsdSchema> s) => new Version(s.Key)).OrderByDescending((Version v) => v).Last() >= new Version("2.12");
                // xsdAsA2_0 sorts the versions of all registered schemas in descending order, and
                // Last then takes the smallest one. The check therefore holds only when even the
                // oldest registered schema is 2.12 or later. Schemas must not be empty, because
                // Last throws on an empty sequence.
                if (xsdAsA2_0 && IsAsA)
                {
                    //  check if Massnahme doesn't contain a Mitteilung with AsA-Kontingent:
                    if (!MassnahmeEreignisse.Any(e =>
                            e.EreignisArt ==
                            EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.AsAAufforderungBegleitungsstunden) &&
                            e.DokumentId == 0))
                    {
                        // A bare request type with one Bezug and no reference is added when no
                        // AsAAufforderungBegleitungsstunden event with DokumentId 0 exists. It
                        // does not depend on the Tn-based request built earlier.
                        CreateEmawWizardHelper.EreignisTyp AsAAufforderungBegleitungsstundenTyp = new (Enumerationen.BAEreignisse.AsAAufforderungBegleitungsstunden);
                        AsAAufforderungBegleitungsstundenTyp.Bezüge = new[]{new  CreateEmawWizardHelper.PossibleEreignis(this, AsAAufforderungBegleitungsstundenTyp)};
                        EreignisTypen.Add(AsAAufforderungBegleitungsstundenTyp);
                    }
                }

                // Any non-AGH measure may get a capacity-increase notice, unless one with
                // DokumentId 0 exists already.
                if (!IsAgh)
                {
                    // check if Mitteilung "Aufstockung Platzkapazität" already created
                    if (!MassnahmeEreignisse.Any(e =>
                            e.EreignisArt ==
                            EmawTypAttribute.GetEmawArt(BAEreignisse.MitteilungAufstockungPlatzkapazitaet) &&
                            e.DokumentId == 0))
                    {
                        CreateEmawWizardHelper.EreignisTyp MitteilungAufstockungPlatzkapazitaet = new (Enumerationen.BAEreignisse.MitteilungAufstockungPlatzkapazitaet);
                        MitteilungAufstockungPlatzkapazitaet.Bezüge = new[]{new  CreateEmawWizardHelper.PossibleEreignis(this, MitteilungAufstockungPlatzkapazitaet)};
                        EreignisTypen.Add(MitteilungAufstockungPlatzkapazitaet);
                    }
                }

                // Every Tn event and measure event adds one EreignisTyp per answer from
                // GetAnswers() whose base type is not yet in EreignisTypen. A Korrektur answer
                // also gets a KorrekturTyp: the event's art parsed case-insensitively, or for
                // "Korrektur" events the longest BaEreignisartTypen Bez prefixing Namenszusatz. An
                // AsAMeldungBegleitungsstunden answer from an event of that art gets the
                // "Änderung" label and true as last argument; from a Zustimmung event it gets true
                // only. The whole chain is null when Teilnehmer is null.
                var ret = Teilnehmer?.SelectMany(tn => tn.Daten).Where(ed => ed.Ereignisse != null).SelectMany(ed => ed.Ereignisse)
                    .Concat(MassnahmeEreignisse).SelectMany(e =>
                        e.GetAnswers().Except(EreignisTypen.Where(f => f.BasisTyp.HasValue).Select(f => f.BasisTyp.Value))
                            .Select(a => new CreateEmawWizardHelper.EreignisTyp(a,
                                a != Enumerationen.BAEreignisse.Korrektur
                                    ? default(Enumerationen.BAEreignisse?)
                                    : e.EreignisArt != "Korrektur"
                                        ? Enum.Parse<Enumerationen.BAEreignisse>(e.EreignisArt, true)
                                        : EmawEreignisViewModel.BaEreignisartTypen.Values
                                            .OrderByDescending(t => t.Bez.Length)
                                            .Where(t => e.Namenszusatz.StartsWith(t.Bez))
                                            .Select(t => t.Ereignis).First(),
                                (a == Enumerationen.BAEreignisse.AsAMeldungBegleitungsstunden &&
                                 e.EreignisArt == EmawTypAttribute.GetEmawArt(a)
                                    ? "Änderung für AsA-Stundenkontingent"
                                    : null),
                                (a == Enumerationen.BAEreignisse.AsAMeldungBegleitungsstunden &&
                                 e.EreignisArt == EmawTypAttribute.GetEmawArt(a)
                                    ? "Erstellt eine neue Mitteilung Begleitungsstunden für ein schon einmal gesendetes Kontingent"
                                    : null),
                                a == Enumerationen.BAEreignisse.AsAMeldungBegleitungsstunden &&
                                (e.EreignisArt == EmawTypAttribute.GetEmawArt(a) ||
                                 e.EreignisArt == EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.Zustimmung))
                            )))
                    .Distinct()
                    .Select(a =>
                    {
                        // Each derived type gets as Bezüge the events answering its BasisTyp. For
                        // Anmeldung types, a new entry's events count only if every entry of that
                        // Tn is new, has no events, or already has that art. Korrektur types need
                        // an event of the KorrekturTyp art, or a Korrektur whose Namenszusatz
                        // starts with that Bezeichnung. AsAMeldungBegleitungsstunden types split
                        // on FixedBezug: null takes neither AsAMeldung nor Zustimmung events, true
                        // with an "Änderung" label takes AsAMeldung events, and other true types
                        // take Zustimmung events.
                        a.Bezüge = Teilnehmer.SelectMany(tn => tn.Daten)
                            .Where(ed => ed.Ereignisse != null &&
                                         (!a.BasisTyp.HasValue || !Anmeldungen.Contains(a.BasisTyp.Value) || !ed.NewDaten ||
                                          ed.Tn.Daten.All(d => d.NewDaten || d.Ereignisse == null ||
                                                               d.Ereignisse.Any(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(a.BasisTyp)))))
                            .SelectMany(ed => ed.Ereignisse).Concat(MassnahmeEreignisse)
                            .Where(e =>
                                a.BasisTyp.HasValue && e.GetAnswers().Contains(a.BasisTyp.Value) &&
                                (a.BasisTyp != Enumerationen.BAEreignisse.Korrektur ||
                                 (a.KorrekturTyp.HasValue &&
                                  (e.EreignisArt == EmawTypAttribute.GetEmawArt(a.KorrekturTyp.Value) ||
                                   (e.EreignisArt == EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.Korrektur) &&
                                    e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(a.KorrekturTyp.Value)))))))
                            .Where(e =>
                                a.BasisTyp != Enumerationen.BAEreignisse.AsAMeldungBegleitungsstunden ||
                                (a.FixedBezug == null &&
                                 e.EreignisArt != EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.AsAMeldungBegleitungsstunden) &&
                                 e.EreignisArt != EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.Zustimmung)) ||
                                (a.FixedBezug == true && a.Bezeichnung.StartsWith("Änderung") &&
                                 e.EreignisArt == EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.AsAMeldungBegleitungsstunden)) ||
                                (a.FixedBezug == true && !a.Bezeichnung.StartsWith("Änderung") &&
                                 e.EreignisArt == EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.Zustimmung)))
                            .Select(e => new CreateEmawWizardHelper.PossibleEreignis(this, a, e, e.Teilnahme){
                                 VorherigeEreignisse =
                                     a.BasisTyp.HasValue
                                     ? CollectEreignisse(a.BasisTyp.Value,
                                         a.KorrekturTyp,
                                         TnEreignisAttribute.IsTnEreignis(a.KorrekturTyp ?? a.BasisTyp)
                                             ? (e.Teilnahme?.Ereignisse ??
                                                MassnahmeEreignisse)
                                             : MassnahmeEreignisse,
                                         CurrentDay)
                                     : new EmawEreignisViewModel[0],
                                MassnahmeBerichtAngefordert = MassnahmeEreignisse.Any(emawEreignisViewModel => emawEreignisViewModel.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnforderungMassnahmebericht)),
                                StdSendenValue = !a.BasisTyp.HasValue ||
                                                 (a.FixedBezug != true
                                                  && (!Anmeldungen.Contains(a.BasisTyp.Value)
                                                      || e.Teilnahme == null
                                                      || e.Teilnahme.Ereignisse.Any(x =>
                                                          x.EreignisArt == "RueckmeldungKontakt")))
                            }).Distinct().ToArray();
                        // Each Bezug's history is CollectEreignisse over the Teilnahme's events
                        // when the KorrekturTyp or BasisTyp is a Tn event type, and over the
                        // measure events otherwise. StdSendenValue is true without a BasisTyp.
                        // Otherwise it is true only for types without a fixed Bezug that are not
                        // registrations, have no Teilnahme, or whose Teilnahme has a
                        // RueckmeldungKontakt.
                        return a;
                    })
                    .Concat(EreignisTypen).Distinct().OrderBy(e => e.BasisTyp).ToArray();

                // Without Teilnehmer the derived part is null, so only the fixed candidates are
                // returned, in insertion order and unsorted.
                if (ret == null)
                    ret = EreignisTypen.ToArray();

                // Shortened registration: for branches other than "06", Tn data without events may
                // also be registered directly with the branch's own Anmeldung type.
                if (AnmeldungenTnM != null && AnmeldungenTnM.Any() && PageParameter.Massnahme.Verfahrenszweig != "06")
                {
                    BAEreignisse anmeldungTyp;
                    // Branches "00", "02" and "08" use AnmeldungBVB. Branch "01" uses AnmeldungABH
                    // when the measure Typ contains "abh" in any letter case, and AnmeldungBAE
                    // otherwise. Every other branch uses AnmeldungAMP.
                    switch (PageParameter.Massnahme.Verfahrenszweig)
                    {
                        case "00":
                        case "02":
                        case "08":
                            anmeldungTyp = BAEreignisse.AnmeldungBVB;
                            break;
                        case "01":
                            anmeldungTyp = PageParameter.Massnahme.Typ.ToLower().Contains("abh")
                                ? BAEreignisse.AnmeldungABH
                                : BAEreignisse.AnmeldungBAE;
                            break;
                        default:
                            anmeldungTyp = BAEreignisse.AnmeldungAMP;
                            break;
                    }

                    // Named arguments give this type its own label and description, separate from
                    // any derived type with the same base.
                    var anmeldungen = new CreateEmawWizardHelper.EreignisTyp(anmeldungTyp, Bezeichnung: "verkürztes Anmeldeverfahren", Beschreibung: "Maßnahmeanmeldung ohne vorherige Kontaktanmeldung für einen Tn erstellen.");
                    // These art names let a new entry through once its Tn's other entries already
                    // have a contact registration or a registration of the chosen type.
                    var langeAnmeldungArt = EmawTypAttribute.GetEmawArt(BAEreignisse.AnmeldungKontakt);
                    var AnmeldungArt = EmawTypAttribute.GetEmawArt(anmeldungTyp);
                    // An entry qualifies if it is not new, or if each entry of its Tn is new, has
                    // no events, or carries one of those two registration arts. The Concat adds
                    // whatever Bezüge the type held before this assignment, or nothing when that
                    // was null.
                    anmeldungen.Bezüge = AnmeldungenTnM.Where(e => !e.NewDaten || e.Tn.Daten.All(d => d.NewDaten || d.Ereignisse == null || d.Ereignisse.Any(erg => erg.EreignisArt == langeAnmeldungArt || erg.EreignisArt == AnmeldungArt))).Select(e => new CreateEmawWizardHelper.PossibleEreignis(this, anmeldungen, null, e)
                    {
                        StdSendenValue =
                            !e.NewDaten || e.Tn.Daten.All(d => d.NewDaten),
                        VorherigeEreignisse = new EmawEreignisViewModel[0]
                    }).Concat(anmeldungen.Bezüge ?? new CreateEmawWizardHelper.PossibleEreignis[0]).ToArray();
                    // The type is appended after sorting, so it always comes last in the result.
                    if (anmeldungen.Bezüge.Any())
                    {
                        ret = ret.Concat(new[] { anmeldungen }).ToArray();
                    }
                }

                // A freshly built array on each read; only the mode check at the top returns null.
                return ret;
            }
        }
    }
}
