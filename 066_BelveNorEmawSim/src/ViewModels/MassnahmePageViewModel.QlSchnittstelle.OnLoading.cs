/*
 * Loads, when a user is logged in, the participants and events of one measure into this page view
 * model. OnLoadingAsync first moves its PropertyChanged subscription to the new measure. It then
 * queries one database context in stages: the current day, the participation records, and lookups
 * keyed by person, participation or customer id (main addresses, AGH program, weekly hours,
 * exchange data, customer events, reference numbers). These are merged in memory into one
 * TeilnehmerViewModel per person, with random values filling gaps. Finally it loads the
 * measure-level events and links each to its reference event, then sets each participant's
 * selected data set on the UI dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using BelveNor.EmawSim.HelperClasses;
using BelveNor.EmawSim.Wizards;
using BelveNor.Services;
using BelveNor.Services.PageNavigatorModule.Page;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;

namespace BelveNor.EmawSim.ViewModels;

public partial class MassnahmePageViewModel : PageViewModelBase<Views.MassnahmePageView, PageParameter.MassnahmeParameter>
{
    #region OnLoadingAsync
    /// <summary>
    /// When LoginService is null or not logged in, only the flag reset, the simulator flags and the
    /// subscription swap run, and nothing is loaded.
    /// </summary>
    protected override async Task OnLoadingAsync(PageParameter.MassnahmeParameter parameter, CancellationToken cancellationToken = default)
    {
        using var tracer = Log.Tracer(parameter, cancellationToken);

        this._LoadEreignisseStarted = false;
        // The chained assignment gives all three flags the measure's IsSimulatorCreated value.
        SendQuittung = MoveMessages = UseSimulatedCurrentDay = parameter.Massnahme.IsSimulatorCreated;
        // Unsubscribing from the previous measure before replacing it stops a measure loaded
        // earlier from still calling MassnahmeDayChanged on this view model.
        if (this._Massnahme != null)
            this._Massnahme.PropertyChanged -= MassnahmeDayChanged;
        _Massnahme = parameter.Massnahme;
        if (_Massnahme != null)
            this._Massnahme.PropertyChanged += MassnahmeDayChanged;
        if (EmawSimModule.LoginService?.IsLoggedIn() == true)
        {
            await Log.DebugAsync("Begin Loading...");

            this.parameter = parameter;
            TeilnehmerList = new List<TeilnehmerViewModel>();
            using var client = EmawSimModule.LoginService.GetNewDataClient("Lade Teilnehmer von Maßnahme");

            using var entities = EmawSimModule.LoginService.GetNewDatabaseContext("Lade Teilnehmer von Maßnahme");
            var (LastId, LastDataId, LastEreignisId) =
                (this.SelectedTn?.Id, this.SelectedTn?.SelectedData?.Daten?.Kundendaten?.CoSachID, this.SelectedEreignis?.EreignisCoSachId);

            // A measure without CoSachID aborts the load with ArgumentException. MCoSachId is the
            // key used by every measure filter below.
            MCoSachId = parameter.Massnahme.Massnahme.CoSachID ?? throw new ArgumentException("Maßnahme ohne CoSachID");
            if (FirstLoad)
                await Log.DebugAsync("Lade Datum...");

            var currentMassnahme = parameter.Massnahme;
            // The current day is the latest Uebertragungszeit among undeleted events of this
            // measure whose status is neither 10 nor 11. With no such event, DefaultIfEmpty falls
            // back to GetCurrentDay(), and only the date part is kept.
            var currentDay = await entities.Ereignisse.OfType<Priletra.life.data.EntityClasses.Ereignisse>().Where(e =>
                e.Maßnahme.CoSachID != null &&
                e.Maßnahme.CoSachID.Value == MCoSachId &&
                !e.TechDaten.Geloescht &&
                (e.Status < 10 || e.Status > 11))
                .Select(e => e.Uebertragungszeit)
                .DefaultIfEmpty(parameter.Massnahme.GetCurrentDay())
                .MaxAsync(cancellationToken);
            currentMassnahme.SetCurrentDay(currentDay.Date);

            await Log.DebugAsync("Lade Teilnehmer...");
            // Keeps undeleted participation records that have an undeleted participant and order,
            // a TeilnehmerID, and at least one undeleted EMAW number for this measure. The
            // projection reads only the columns used later.
            var rawTns = await entities.Teilnahmeverlauf.OfType<Teilnahmeverlauf>().Where(tv => !tv.TechDaten.Geloescht && !tv.Teilnehmer.TechDaten.Geloescht && !tv.Auftrag.TechDaten.Geloescht && tv.TeilnehmerID != null && tv.Auftrag.EmawNummern.Any(a => !a.TechDaten.Geloescht && a.Massnahme.CoSachID == MCoSachId))
                .Select(tv => new
                {
                    ID = tv.ID,
                    TeilnehmerID = tv.TeilnehmerID.Value,
                    Name = tv.Teilnehmer.Name,
                    Geburtsname = tv.Teilnehmer.Geburtsname,
                    Status = tv.Status,
                    Geburtsdatum = tv.Teilnehmer.Geburtsdatum,
                    Auftrag = tv.Auftrag.Anzeigename,
                    SVNr = tv.Teilnehmer.Infos.SVNr,
                    Zeitraum = tv.Zeitraum,
                    RehaFall = (tv.Teilnehmer as Priletra.life.data.EntityClasses.Teilnehmer).Zusatzinfos.RehaFall,
                    Rechtskreis = (tv.Teilnehmer as Priletra.life.data.EntityClasses.Teilnehmer).Zusatzinfos.Rechtskreis,
                    Ziel = tv.Massnahmeziele.Ziel,
                    Geschlecht = tv.Teilnehmer.Geschlecht,
                    AghFahrkosten = tv.Maßnahmedaten.AghFahrkosten,
                    AghBetragMAE = tv.Maßnahmedaten.AghBetragMAE
                }).ToArrayAsync();

            // The conversion to tuples casts Status to int? so the later anonymous rows carry a
            // nullable status.
            var tns = rawTns.Select(tn => (
                tn.ID,
                tn.TeilnehmerID,
                tn.Name,
                tn.Geburtsname,
                tn.Geburtsdatum,
                tn.Auftrag,
                tn.RehaFall,
                tn.SVNr,
                tn.Rechtskreis,
                tn.Ziel,
                Status: (int?)tn.Status,
                tn.Geschlecht,
                tn.Zeitraum,
                tn.AghFahrkosten,
                tn.AghBetragMAE
            )).ToArray();
            // PsIDs holds person ids, which repeat when a person has several participations. TvIDs
            // holds participation ids. Both serve as Contains filters in the lookups below.
            var PsIDs = tns.Select(t => t.TeilnehmerID).ToArray();
            var TvIDs = tns.Select(t => t.ID).ToArray();

            await Log.DebugAsync("Lade Adressen...");

            // Reads undeleted main addresses per person. With several per person, the first of the
            // group is used, in no set order. Persons without one are absent from the dictionary.
            var LoadAdressen = await entities.AdressenBase.
            OfType<PersonenAdressen>()
            .Where(a =>
            !a.TechDaten.Geloescht &&
            a.IstHauptanschrift == true &&
            PsIDs.Contains(a.PersonID))
            .GroupBy(r => r.PersonID)
            .Select(r => new
            {
                PersonID = r.Key,
                Anschrift = r.FirstOrDefault().Anschrift,
                Kommunikation = r.FirstOrDefault().Kommunikation
            }).ToDictionaryAsync(x => x.PersonID, x => (x.Anschrift, x.Kommunikation));
            await Log.DebugAsync("Lade AGH-Programme...");

            // Rows are sorted by billing year, then month, newest first, before grouping.
            // FirstOrDefault then takes the first program of each participation's group.
            var LoadAghProgram = await entities.AghAbrechnungenTn.
                OfType<AghAbrechnungenTn>()
                .Where(a =>
                !a.TechDaten.Geloescht && !a.Abrechnung.TechDaten.Geloescht
                && TvIDs.Contains<int>(a.TeilnahmeverlaufID))
                .OrderByDescending(a => a.Abrechnung.Jahr)
                .ThenByDescending(a => a.Abrechnung.Monat)
                .GroupBy(a => a.TeilnahmeverlaufID)
                .Select(a => new
                {
                    TeilnahmeverlaufID = a.Key,
                    Programm = a.FirstOrDefault().Programm
                }).
                ToDictionaryAsync(a => a.TeilnahmeverlaufID, a => a.Programm);

            await Log.DebugAsync("Lade Wochenzeiten...");
            // Takes working times valid on CurrentDay. Von is inclusive and Bis exclusive, and a
            // null bound is open. For example, Von on the 1st and Bis on the 10th covers days 1 to
            // 9 but not day 10.
            var LoadAghWochenzeiten = await entities.Arbeitszeiten.OfType<Arbeitszeiten>()
               .Where(a => !a.TechDaten.Geloescht && (a.Gültigkeitszeitraum.Von == null || a.Gültigkeitszeitraum.Von <= this.CurrentDay) &&
                            (a.Gültigkeitszeitraum.Bis == null || a.Gültigkeitszeitraum.Bis > this.CurrentDay) && a.TeilnahmeverlaufID != null &&
                            TvIDs.Contains(a.TeilnahmeverlaufID.Value))
               .GroupBy(a => a.TeilnahmeverlaufID)
                   .Select(a => new
                   {
                       TeilnahmeverlaufID = a.Key.Value,
                       Wochenstunden = a.FirstOrDefault().Wochenstunden
                   }).
                   ToDictionaryAsync(a => a.TeilnahmeverlaufID, a => a.Wochenstunden);

            await Log.DebugAsync("Lade Emaw-Daten...");

            // Exchange data of this measure that have a customer CoSachID, grouped by
            // RegistrierungID and matched against participation ids. Each value holds all rows of
            // that participation.
            var LoadEmawDaten = await entities.TeilnehmerEmawDaten.
                OfType<TeilnehmerEmawDaten>().
                Where(e => e.Massnahme.CoSachID != null && e.Massnahme.CoSachID.Value == MCoSachId
                && e.Kundendaten.CoSachID != null &&
                        TvIDs.Contains<int>(e.RegistrierungID)).GroupBy(r => r.RegistrierungID).ToDictionaryAsync(e => e.Key, e => e.ToArray());
            // The customer ids are nullable Guids, which is why the event query below casts to
            // Guid? for Contains.
            var CosachIds = LoadEmawDaten.Values.SelectMany(x => x.Select(EmawTeilnehmerData => EmawTeilnehmerData.Kundendaten.CoSachID)).ToArray();
            await Log.DebugAsync("Lade Ereignisse...");

            // Events of these customers, excluding status 11 and deleted rows, are grouped in
            // memory by customer CoSachID into (id, bezug, typ) tuples and stored in
            // LoadEreignisse.
            LoadEreignisse = (await entities.Ereignisse.OfType<Priletra.life.data.EntityClasses.Ereignisse>().
                    Where(e => e.Kunde.CoSachID != null
                    && e.Status != 11
                    && !e.TechDaten.Geloescht
                    && CosachIds.Contains((Guid?)e.Kunde.CoSachID.Value))
                    .Select(e => new
                    {
                        id = e.EreignisID,
                        bezug = e.BezugID,
                        KundeCoSachId = e.Kunde.CoSachID.Value,
                        typ = e.EreignisArt
                    })
                    .ToArrayAsync())
                    .GroupBy(e => e.KundeCoSachId)
                    .ToDictionary(g => g.Key, g => g.Select(e => (e.id, e.bezug, e.typ)).ToArray());

            Dictionary<int, string> LoadRefNr;
            // With no persons the reference-number query is skipped and an empty dictionary is
            // used, so GetValueOrDefault below yields null.
            if (PsIDs.Any())
            {
                await Log.DebugAsync("Lade Kundennummern...");

                // Only reference numbers whose kind has EnumID 1 are read.
                var BaNrArt = 1;
                // When a person has several matching numbers, Last() takes the final one in the
                // order the query returned them.
                LoadRefNr = (await entities.Referenznummern.OfType<Referenznummern>()
                .Where(r => r.Art.EnumID == BaNrArt && r.PersonID != null && PsIDs.Contains(r.Person.ID))
                .Select(r => new
                {
                    ID = r.ID,
                    PersonID = r.PersonID.Value,
                    Wert = r.Wert
                }).ToArrayAsync())
                    .GroupBy(r => r.PersonID)
                    .ToDictionary(r => r.Key, r => r.Last().Wert);
            }
            else
                LoadRefNr = new();
            // Builds one row per participation from the lookups. A missing key gives the default
            // value: a (null, null) address tuple, null strings or the type default. Missing
            // exchange data or events become empty arrays. CoSachID.Value is non-null here because
            // the exchange-data query required it.
            var raw_Teilnehmer = tns.Select(tn => new
            {
                tn.Name,
                tn.Geburtsname,
                tn.Geburtsdatum,
                tn.Auftrag,
                Reha = tn.RehaFall,
                tn.Rechtskreis,
                SvNummer = tn.SVNr,
                Tn = LoadAdressen.GetValueOrDefault(tn.TeilnehmerID),
                BANr = LoadRefNr.GetValueOrDefault(tn.TeilnehmerID),
                Programm = LoadAghProgram.GetValueOrDefault(tn.ID),
                tn.Geschlecht,
                TnId = tn.TeilnehmerID,
                tn.Ziel,
                Wochenstunden = LoadAghWochenzeiten.GetValueOrDefault(tn.ID),
                tn.AghFahrkosten,
                AghMae = tn.AghBetragMAE,
                tn.Status,
                tn.Zeitraum,
                daten = (LoadEmawDaten.GetValueOrDefault(tn.ID) ?? Array.Empty<TeilnehmerEmawDaten>())
                    .Select(d => new
                    {
                        Daten = d,
                        Ereignisse = LoadEreignisse.GetValueOrDefault(d.Kundendaten.CoSachID.Value) ?? Array.Empty<(Guid, Guid?, string)>()
                    }).ToArray()
            }).ToArray();
            // Grouping by person turns several participations of one person into one view model.
            var teilnehmerGroups = raw_Teilnehmer.GroupBy(t => t.TnId).ToArray();
            int LastKey = -1;
            var random = new Random();
            // Takes the first AghMae from the group with the most rows. When that is null or 0, a
            // random value from TeilnehmerViewModel.Random_AGHMae is used instead.
            var MnAghMae = teilnehmerGroups.OrderByDescending(g => g.Count()).SelectMany(g => g.Select(t => t.AghMae)).FirstOrDefault();
            if (MnAghMae.GetValueOrDefault() == 0)
                MnAghMae = TeilnehmerViewModel.Random_AGHMae();

            await Log.DebugAsync("Führe Daten zusammen...");
            foreach (var tn in teilnehmerGroups)
            {
                // Personal and address data come from the first participation row of the person.
                var first = tn.First();
                var address = first.Tn;
                // Entries that carry exchange data sort after those without, and within each part
                // by period start with a missing start counted as earliest. Last() then takes the
                // final entry of that order, and its exchange data are used for the customer
                // number.
                var kunde = tn.OrderBy(t => t.daten.Any()).ThenBy(t => t.Zeitraum.Von ?? DateTime.MinValue).Last().daten;
                // Uses the last customer number of the chosen exchange data. With no exchange
                // data, DefaultIfEmpty supplies the reference number of the first row.
                var kundenNr = kunde.Select(d => d.Daten.Kundendaten.Kundennummer).DefaultIfEmpty(first.BANr).LastOrDefault();
                // Upper-casing makes the Rechtskreis checks below independent of letter case. A
                // null value becomes empty and maps to no Rechtskreis.
                var rechtskreis = first.Rechtskreis?.ToUpper() ?? string.Empty;

                // A random city and postal code are drawn for every person but are used only where
                // the stored address lacks them.
                AdresseHelper.GetRandomCity(out string Ort, out string Plz);

                // Missing fields fall back in order. Geburtsdatum comes from the row, else from
                // existing data with the same order, else a random birthday. PostfachNr draws 1 to
                // 999999, so 123456 formats as "12 34 56"; Trim drops the leading spaces left by
                // shorter numbers. A house number is drawn only when the street is missing, so a
                // street without a number keeps null. A KundenNr shorter than 10 characters, or
                // blank, is replaced through NewKundenNr, which shares LastKey across the loop.
                // SGBIII is tested first because "SGBII" and "SGB II" also occur inside "SGBIII"
                // and "SGB III". AllgemeinerTeilnehmer is true when RehaFall is false or null.
                var vm = new TeilnehmerViewModel(this)
                {
                    Id = tn.Key,
                    Vorname = first.Name.Vorname,
                    Nachname = first.Name.Nachname,
                    Geburtsname = first.Geburtsname,
                    Geschlecht = (Geschlecht?)first.Geschlecht,
                    Geburtsdatum =
                    first.Geburtsdatum ?? this.Teilnehmer.SelectMany(t => t.Daten).Where(d => d.Auftrag == first.Auftrag).Select(d => d.Teilnehmer).FirstOrDefault()?.Geburtsdatum ?? CreateTnWizard.GetRandomGeburtstag(),
                    Ort = address.Anschrift?.Ort ?? Ort,
                    Plz = address.Anschrift?.Plz ?? Plz,
                    Postfach = !string.IsNullOrWhiteSpace(address.Anschrift?.Postfach),
                    PostfachNr = address.Anschrift?.Postfach ?? (random.Next(999999) + 1).ToString("## ## #0").Trim(),
                    Strasse = address.Anschrift?.Straße ?? BelveNor.EmawSim.HelperClasses.AdresseHelper.GetRandomStreet(),
                    Hausnummer = address.Anschrift?.HausNr ?? (string.IsNullOrWhiteSpace(address.Anschrift?.Straße) ? BelveNor.EmawSim.HelperClasses.AdresseHelper.GetRandomHouseNr() : null),
                    Zusatz = address.Anschrift?.Zustellzusatz ?? BelveNor.EmawSim.HelperClasses.AdresseHelper.GetRandomZusatz(),
                    Telefon = address.Kommunikation?.Telefon1 ?? address.Kommunikation?.Telefon2,
                    Mobil = address.Kommunikation?.Mobil1 ?? address.Kommunikation?.Mobil2,
                    Email = address.Kommunikation?.EMail1 ?? address.Kommunikation?.EMail2,
                    Fax = address.Kommunikation?.Telefax,
                    KundenNr = !string.IsNullOrWhiteSpace(kundenNr) && kundenNr.Length >= 10 ? kundenNr : this.NewKundenNr(ref LastKey),
                    AllgemeinerTeilnehmer = !first.Reha.GetValueOrDefault(false),
                    Rechtskreis = rechtskreis.Contains("SGBIII") || rechtskreis.Contains("SGB III")
                           ? Enumerationen.Rechtskreis.SGBIII
                           : rechtskreis.Contains("SGBII") || rechtskreis.Contains("SGB II")
                           ? Enumerationen.Rechtskreis.SGBII : null,
                    SvNummer = first.SvNummer
                };
                // Holds one entry per exchange-data row across all of the person's participations,
                // with a new entry from NewEmawDaten for the first row's order appended last.
                vm.Daten = new(tn.SelectMany(t => t.daten.Select(d => new EmawTeilnahmeViewModel(vm, d.Daten, d.Ereignisse))).Concat(new[] { vm.NewEmawDaten(first.Auftrag) }).ToArray());
                TeilnehmerList.Add(vm);
            }

            await Log.DebugAsync("Lade MassnahmeEreignisse...");

            // Measure-level events are those without a customer or with status 11 or 12. Each row
            // becomes an event view model through ToEreignisViewModel, paired with both Quittung
            // flags set to false.
            var f = (await entities.Ereignisse.OfType<Priletra.life.data.EntityClasses.Ereignisse>()
                .Where(e =>
                    e.Maßnahme.CoSachID != null &&
                    e.Maßnahme.CoSachID.Value == MCoSachId &&
                    !e.TechDaten.Geloescht &&
                    (e.Kunde.CoSachID == null || e.Status == 11 || e.Status == 12))
                .Select(e => new
                {
                    e.EreignisID,
                    e.BezugID,
                    e.EreignisArt,
                    e.Namenszusatz,
                    e.EreignisDatum,
                    e.Uebertragungszeit,
                    e.Kunde,
                    e.MassnahmeNr,
                    e.Status,
                    e.Dokument.Bezeichnung,
                    e.DokumentID,
                    e.Anlagen
                })
                .ToArrayAsync(cancellationToken))
                .Select(a => (Quittung: false, QuittungOld: false, EVm: ToEreignisViewModel(new EreignisZeile(a.EreignisID, a.BezugID, a.Bezeichnung, a.Namenszusatz,
                    a.Uebertragungszeit, a.EreignisDatum, a.Kunde, a.MassnahmeNr, a.DokumentID, a.EreignisArt, a.Status, a.Anlagen)).Ereignis)).ToArray();

            var Ereignisse = f.Where(e => e.Quittung).Select(e => e.EVm).ToArray();
            var EreignisseOhneQuittung = f.Where(e => !e.Quittung).Select(e => e.EVm).ToArray();

            // An unset CurrentDay becomes ten days before the measure's Von, or today when Von is
            // null. Otherwise the first load moves it one day ahead through SetCurrentDay.
            if (parameter.Massnahme.CurrentDay == DateTime.MinValue)
                parameter.Massnahme.CurrentDay = parameter.Massnahme.Von?.AddDays(-10) ?? System.DateTime.Today;
            else if (this.FirstLoad)
                parameter.Massnahme.SetCurrentDay(parameter.Massnahme.CurrentDay.AddDays(1));
            // Clearing FirstLoad here means later reloads skip both the one-day advance and the
            // "Lade Datum" log message.
            this.FirstLoad = false;
            // Each event gets this view model as MassnahmeVm. Its BezugsCoSachId is looked up
            // among the measure events just loaded, and the reference stays null when nothing
            // matches. A TnGroup without CoSachId is cleared to null.
            foreach (var erg in Ereignisse.Concat(EreignisseOhneQuittung))
            {
                erg.MassnahmeVm = this;
                if (erg.BezugsCoSachId is not null)
                    erg.BezugEreignis = Ereignisse.FirstOrDefault(v => v.EreignisCoSachId == erg.BezugsCoSachId) ??
                        EreignisseOhneQuittung.FirstOrDefault(v => v.EreignisCoSachId == erg.BezugsCoSachId);
                if (erg.TnGroup is null or { CoSachId: null })
                    erg.TnGroup = null;
            }

            // SelectedData is set through the dispatcher. Entries are sorted by Auftrag, then
            // ÄnderungZeitpunkt, both descending, and grouped by RegistrierungID. The first
            // group's last entry in that order is chosen, or null when Daten is null or empty.
            await Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                foreach (var teilnehmer in TeilnehmerList)
                    teilnehmer.SelectedData = teilnehmer.Daten?.OrderByDescending(d => d.Auftrag).ThenByDescending(d => d.ÄnderungZeitpunkt)
                    .GroupBy(d => d.Daten.RegistrierungID).Select(d => d.Last()).FirstOrDefault();
            }), System.Array.Empty<object>());
            // InitQuittung runs on each PostausgangEreignisse entry only after the dispatcher work
            // above has completed.
            foreach (var pvm in this.PostausgangEreignisse)
            {
                pvm.InitQuittung();
            }
            await Log.DebugAsync("Lade Asynchron done...");
        }
    }
    #endregion
}
