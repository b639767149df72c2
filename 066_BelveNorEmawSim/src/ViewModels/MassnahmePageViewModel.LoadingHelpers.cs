/*
 * Holds the row types, the cached lookup tables and the small conversion and selector methods that
 * this page model uses while it loads participants and events. Raw participation tuples go through
 * ToTeilnahmeZeile, which joins them with the Load… dictionaries and attaches event tuples through
 * ToEmawDatenMitEreignissen. Event rows go through ToEreignisViewModel, which links each event to
 * a participation already held in Teilnehmer or TeilnehmerList. The lookup dictionaries, MCoSachId
 * and parameter must be assigned before these conversions run. The one-line methods serve as named
 * selectors and predicates for LINQ queries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BelveNor.EmawSim.Enumerationen;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace BelveNor.EmawSim.ViewModels
{
    public partial class MassnahmePageViewModel : BelveNor.Services.PageNavigatorModule.Page.PageViewModelBase<BelveNor.EmawSim.Views.MassnahmePageView, BelveNor.EmawSim.PageParameter.MassnahmeParameter>
    {
        /// <summary>
        /// Pairs one participant data set with the event tuples looked up for its customer
        /// CoSachID; the array is empty, not null, when nothing matched.
        /// </summary>
        sealed record EmawDatenMitEreignissen(TeilnehmerEmawDaten data, (Guid emawID, Guid? CoSachID, string bezeichnung)[] ereignisse);

        /// <summary>
        /// One flattened row per participation, combining the queried fields with contact,
        /// reference and AGH values from the lookup dictionaries and the data sets in Daten.
        /// </summary>
        sealed record TeilnahmeZeile(NameType Name, string BaNr, DateTime? Geburtsdatum, string Geschlecht, bool? Aktiv,
            string Kostenstelle, string Bemerkung, (AdressenType Adresse, KommunikationType Kommunikation) Kontakt,
            string RefNr, string Massnahmenr, int? Splitnummer, int TeilnehmerID, string AghProgramm,
            double? AghWochenzeit, decimal? AGHMae, decimal? AGHStunden, int? Status, ZeitraumType Zeitraum,
            EmawDatenMitEreignissen[] Daten);

        /// <summary>
        /// Flattened event row that ToEreignisViewModel turns into a view model; Kunde.CoSachID
        /// decides whether the event gets a participation and a TnGroup.
        /// </summary>
        sealed record EreignisZeile(Guid EreignisID, Guid? BezugID, string Bezeichnung, string Namenszusatz,
            DateTime Uebertragungszeit, DateTime EreignisDatum, KundeTyp Kunde, string MassnahmeNr, int DokumentID,
            string EreignisArt, int Status, List<EreignisseAnlagen> Anlagen);

        /// <summary>
        /// Polls every 500 ms until SelectedEreignis.Url is no longer null, reading
        /// SelectedEreignis again on each pass. An empty or whitespace result shows
        /// EmptySelectionHtml instead. It does not return while Url stays null.
        /// </summary>
        async Task DelayedSetter()
        {
            string html;
            while ((html = SelectedEreignis.Url) == null)
                await Task.Delay(500);
            EreignisUrl = string.IsNullOrWhiteSpace(html) ? EmptySelectionHtml : html;    
        }


        EmawEreignisViewModel[] EreignisseOhneQuittung;

        EmawEreignisViewModel[] Ereignisse;

        int? LastId = null;

        Guid? LastDataId = null;

        Guid? LastEreignisId = null;

        BelveNor.EmawSim.PageParameter.MassnahmeParameter parameter;

        List<TeilnehmerViewModel> TeilnehmerList;

        int GetTeilnehmerId(TeilnahmeZeile t)
        {
            return t.TeilnehmerID;
        }

        int GetKey(IGrouping<int, TeilnahmeZeile> g)
        {
            return g.Key;
        }

        /// <summary>
        /// Newest Von first; rows with a null Von come last, because a null compares lower than any
        /// date.
        /// </summary>
        IEnumerable<decimal?> GetAghMaeNachDatum(IGrouping<int, TeilnahmeZeile> g)
        {
            return g.OrderByDescending(d => d.Zeitraum.Von).Select(d => d.AGHMae);
        }

        /// <summary>
        /// True only when Status is exactly 0; a null Status gives false.
        /// </summary>
        bool IsStatusNull(TeilnahmeZeile t)
        {
            return t.Status == 0;
        }

        /// <summary>
        /// Falls back from Von to Bis, and to DateTime.MinValue when both are null, so rows without
        /// any date sort first in ascending order.
        /// </summary>
        DateTime GetStichtag(TeilnahmeZeile t)
        {
            return t.Zeitraum.Von ?? t.Zeitraum.Bis ?? DateTime.MinValue;
        }

        string GetKundennummer(EmawDatenMitEreignissen d)
        {
            return d.data.Kundendaten.Kundennummer;
        }

        IEnumerable<EmawTeilnahmeViewModel> GetTeilnahmen(TeilnehmerViewModel x)
        {
            return x.Daten;
        }

        TeilnehmerViewModel GetTn(EmawTeilnahmeViewModel t)
        {
            return t.Tn;
        }

        IEnumerable<EmawTeilnahmeViewModel> GetTeilnahmen2(TeilnehmerViewModel t)
        {
            return t.Daten;
        }

        /// <summary>
        /// A null Signiert counts as unsigned, just as false does.
        /// </summary>
        bool IsUnsigniert(EreignisseAnlagen a)
        {
            return !a.Signiert.HasValue || a.Signiert == false;
        }

        EmawAnlagenViewModel ToAnlage(EreignisseAnlagen a)
        {
            return new EmawAnlagenViewModel()
            {
                DokumentId = a.DokumentID,
                Typ = a.DokumentTyp,
                ReadableBezeichnung = a.Bezeichnung
            };
        }

        bool IsOhneKunde((bool OhneKunde, bool NichtUebertragen, EmawEreignisViewModel Ereignis) e)
        {
            return e.OhneKunde;
        }

        EmawEreignisViewModel GetEreignis((bool OhneKunde, bool NichtUebertragen, EmawEreignisViewModel Ereignis) e)
        {
            return e.Ereignis;
        }

        bool IsNichtUebertragen((bool OhneKunde, bool NichtUebertragen, EmawEreignisViewModel Ereignis) e)
        {
            return e.NichtUebertragen;
        }

        EmawEreignisViewModel GetEreignis2((bool OhneKunde, bool NichtUebertragen, EmawEreignisViewModel Ereignis) e)
        {
            return e.Ereignis;
        }

        IEnumerable<EmawTeilnahmeViewModel> GetDaten(TeilnehmerViewModel tn)
        {
            return tn.Daten;
        }

        /// <summary>
        /// True when the data set has no ID yet and is not flagged as new.
        /// </summary>
        bool IsUngespeichert(EmawTeilnahmeViewModel tn)
        {
            return !tn.NewDaten && tn.Daten.ID == 0;
        }

        /// <summary>
        /// True when the data set has no ID but at least one of its events already refers to a
        /// document.
        /// </summary>
        bool HasDokumentOhneId(EmawTeilnahmeViewModel tn)
        {
            return tn.Daten.ID == 0 && tn.Ereignisse.Any(e => e.DokumentId != 0);
        }

        Guid? GetEreignisCoSachId(EmawEreignisViewModel e)
        {
            return e.EreignisCoSachId;
        }

        (string SetQuittung, string ErrorText) GetQuittung(EmawEreignisViewModel e)
        {
            return (e.SetQuittung, e.ErrorText);
        }

        bool HasDokument(EmawEreignisViewModel e)
        {
            return e.DokumentId != 0;
        }

        bool HasDokument2(EmawEreignisViewModel e)
        {
            return e.DokumentId != 0;
        }

        Erg ToErg(Priletra.life.data.EntityClasses.Ereignisse e)
        {
            return new Erg(e);
        }

        /// <summary>
        /// Keeps participations that are entered, or exited with an end date on or after
        /// Abrechnungsdatum. For example, with an end of 31 March and Abrechnungsdatum 1 March the
        /// participation is kept, but with Abrechnungsdatum 1 April it is dropped. An exit without
        /// an end date is dropped.
        /// </summary>
        bool AbrechnungsmonatFilterDelegate(EmawTeilnahmeViewModel tn, DateTime Abrechnungsdatum)
        {
            return tn.CoSachStatus == CoSachStatus.Eingetreten || (tn.CoSachStatus == CoSachStatus.Ausgetreten && tn.Zeitraum.Bis.HasValue && tn.Zeitraum.Bis.Value >= Abrechnungsdatum);
        }

        bool AbrechnungsmonatFilterDelegateByRkv(EmawTeilnahmeViewModel tn, DateTime Abrechnungsdatum)
        {
            return tn.CoSachStatus == CoSachStatus.Eingetreten || (tn.CoSachStatus == CoSachStatus.Ausgetreten && tn.Zeitraum.Bis.HasValue && tn.Zeitraum.Bis.Value >= Abrechnungsdatum);
        }

        Guid MCoSachId;

        int[] PsIDs;
        int[] TvIDs;
        Guid?[] CosachIds;
        /// <summary>
        /// The lookup tables below are keyed by TeilnehmerId, except LoadEmawDaten, which is keyed
        /// by TvId, and LoadEreignisse, which is keyed by customer CoSachID.
        /// </summary>
        Dictionary<int, (AdressenType Adresse, KommunikationType Kommunikation)> LoadAdressen;
        Dictionary<int, string> LoadRefNr;
        Dictionary<int, string> LoadAghProgram;
        Dictionary<int, double?> LoadAghWochenzeiten;
        Dictionary<int, TeilnehmerEmawDaten[]> LoadEmawDaten;
        Dictionary<Guid, (Guid emawID, Guid? CoSachID, string bezeichnung)[]> LoadEreignisse;

        decimal? MnAghMae;

        TeilnahmeZeile ToTeilnahmeZeile((int TvId, int TeilnehmerId, NameType Name, string BaNr, DateTime? Geburtsdatum,
            string Geschlecht, bool? Aktiv, string Kostenstelle, string Bemerkung, string Massnahmenr, int? Splitnummer,
            int? Status, ZeitraumType Zeitraum, decimal? AGHMae, decimal? AGHStunden) tv)
        {
            (AdressenType Adresse, KommunikationType Kommunikation) kontakt =
                LoadAdressen.TryGetValue(tv.TeilnehmerId, out var adresse)
                    ? (adresse.Adresse, adresse.Kommunikation)
                    : (null, null);

            var refNr = LoadRefNr.TryGetValue(tv.TeilnehmerId, out var nr) ? nr : null;
            var aghProgramm = LoadAghProgram.TryGetValue(tv.TeilnehmerId, out var programm) ? programm : null;
            double? aghWochenzeit = LoadAghWochenzeiten.TryGetValue(tv.TeilnehmerId, out var wochenzeit) ? wochenzeit : null;
            // This lookup uses TvId, not TeilnehmerId, so each participation keeps its own data
            // sets.
            var emawDaten = LoadEmawDaten.TryGetValue(tv.TvId, out var daten) ? daten : new TeilnehmerEmawDaten[0];

            return new TeilnahmeZeile(tv.Name, tv.BaNr, tv.Geburtsdatum, tv.Geschlecht, tv.Aktiv, tv.Kostenstelle,
                tv.Bemerkung, kontakt, refNr, tv.Massnahmenr, tv.Splitnummer, tv.TeilnehmerId, aghProgramm,
                aghWochenzeit, tv.AGHMae, tv.AGHStunden, tv.Status, tv.Zeitraum,
                emawDaten.Select(ToEmawDatenMitEreignissen).ToArray());
        }

        EmawDatenMitEreignissen ToEmawDatenMitEreignissen(TeilnehmerEmawDaten ed)
        {
            // Returns an empty event array both when the customer has no CoSachID and when no
            // events were loaded for it.
            return new EmawDatenMitEreignissen(ed,
                ed.Kundendaten.CoSachID.HasValue && LoadEreignisse.TryGetValue(ed.Kundendaten.CoSachID.Value, out var ereignisse)
                    ? ereignisse
                    : new (Guid, Guid?, string)[0]);
        }

        (bool OhneKunde, bool NichtUebertragen, EmawEreignisViewModel Ereignis) ToEreignisViewModel(EreignisZeile e)
        {
            // The two flags go into the returned tuple, so callers can split events with
            // IsOhneKunde and IsNichtUebertragen without opening the view model.
            var ohneKunde = !e.Kunde.CoSachID.HasValue;
            // Status 11 or 12 sets nichtUebertragen and clears Transfer below, so the two values
            // are always opposites.
            var nichtUebertragen = e.Status == 11 || e.Status == 12;

            var ereignis = new EmawEreignisViewModel()
            {
                Teilnahme = e.Kunde.CoSachID.HasValue
                    ? Teilnehmer.Concat(TeilnehmerList).SelectMany(GetTeilnahmen2)
                        .FirstOrDefault(tn => tn.Daten.Kundendaten.CoSachID == e.Kunde.CoSachID)
                    : null,
                Dateiname = e.Bezeichnung,
                DokumentId = e.DokumentID,
                EreignisCoSachId = e.EreignisID,
                BezugsCoSachId = e.BezugID,
                EreignisArt = e.EreignisArt,
                Namenszusatz = e.Namenszusatz,
                TransferDatum = e.Uebertragungszeit,
                EreignisDatum = e.EreignisDatum,
                Transfer = e.Status != 11 && e.Status != 12,
                MassnahmeCoSachId = MCoSachId,
                Auftrag = parameter.Massnahme.AuftragName,
                Unsigned = e.Anlagen.Any(IsUnsigniert),
                Anlagen = e.Anlagen.Select(ToAnlage),
                Status = e.Status,
                MassnahmeNr = new MRF(e.MassnahmeNr).ToString(MrfFormat.Lang) + "/" + parameter.Massnahme.Verfahrenszweig,
                Verfahrenszweig = parameter.Massnahme.Verfahrenszweig
            };

            // TnGroup is filled from the event's own customer fields only when a customer CoSachID
            // exists; otherwise it is null, like Teilnahme.
            ereignis.TnGroup = e.Kunde.CoSachID.HasValue
                ? new EmawEreignisViewModel.TnGroupObj()
                {
                    BaNr = e.Kunde.Kundennummer,
                    CoSachId = e.Kunde.CoSachID,
                    Nachname = e.Kunde.Name,
                    Vorname = e.Kunde.Vorname
                }
                : (EmawEreignisViewModel.TnGroupObj?)null;

            return (ohneKunde, nichtUebertragen, ereignis);
        }
    }
}
