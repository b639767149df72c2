using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using BelveNor.EmawSim.Enumerationen;
using BelveNor.Mvvm;
using BelveNor.Services;

namespace BelveNor.EmawSim.ViewModels
{

    public class EmawTeilnahmeViewModel : LoadingViewModelBase<EmawTeilnahmeViewModel.LoadParam>
    {
        private readonly Nullable<TeilnahmestatusBase> Status;
        internal CoSachStatus CoSachStatus
        {
            get => GetValue<CoSachStatus>();
            // CanSendMessage depends on this status, so bindings are notified when it changes.
            set => SetValue(value, _ => RaisePropertiesChanged(nameof(CanSendMessage)));
        }
        public string Bezeichnung => NewDaten ? "Neue COSACH-Id anlegen" : $"{Status?.ToString() ?? "Angelegt"} ({Zeitraum})";
        public bool CanSendMessage
        {
            get
            {
                var s = CoSachStatus;
                // Sending is allowed from Erzeugt up to, but not including, Beendet; this relies
                // on the enum values being ordered.
                return s >= CoSachStatus.Erzeugt && s < CoSachStatus.Beendet;
            }
        }
        private readonly string Auftragsname;
        public string Auftrag => Auftragsname;
        internal decimal AghWochenstunden;
        internal TeilnehmerViewModel Tn;
        public EmawTeilnahmeViewModel(
            TeilnehmerViewModel tn,
            string auftragsname,
            MassnahmeViewModel massnahmeDaten,
            string ziel,
            ZeitraumType zeitraum,
            TeilnahmestatusBase status,
            TeilnehmerEmawDaten daten)
            : this(tn, auftragsname, massnahmeDaten, ziel, daten)
        {
            using var logTracer = this.Log.Tracer(tn, auftragsname, massnahmeDaten, ziel, zeitraum, status, daten);
            // A null period keeps the one derived from the measure dates in the other constructor.
            Zeitraum = zeitraum ?? Zeitraum;
            NewDaten = false;
            Status = status;
        }
        public ObservableCollection<EmawEreignisViewModel> Ereignisse { get; } = new ObservableCollection<EmawEreignisViewModel>();

        internal bool SvGesendet;
        internal decimal AghMae;
        internal Guid? SelectEreignisId;
        internal ZeitraumType Zeitraum;
        internal decimal AghFahrkosten;
        internal string AghProgramm;
        internal string Ziel;
        public TeilnehmerEmawDaten Daten { get; }
        public bool NewDaten { get; set; }


        public EmawTeilnahmeViewModel(
            TeilnehmerViewModel tn,
            string auftragsname,
            MassnahmeViewModel massnahmeDaten,
            string ziel,
            TeilnehmerEmawDaten daten) : base(daten.ID == 0)
        {
            using var logTracer = this.Log.Tracer(tn, auftragsname, massnahmeDaten, ziel, daten);
            DateTime von = massnahmeDaten.Von ?? massnahmeDaten.CurrentDay;
            // The start is never earlier than the measure's current day, even when the measure
            // itself began earlier.
            if (von < massnahmeDaten.CurrentDay) von = massnahmeDaten.CurrentDay;
            // Without an end date the period runs three years minus one day, e.g. a start on 1
            // March 2024 gives an end of 28 February 2027.
            var bis = massnahmeDaten.Bis ?? von.AddYears(3).AddDays(-1);
            // Only a record not yet stored (ID 0) takes its procedure branch, measure and provider
            // from the measure; stored records keep their own values.
            if (daten.ID == 0)
            {
                daten.VerfahrenszweigNummer = massnahmeDaten.Verfahrenszweig;
                daten.Massnahme = massnahmeDaten.Massnahme;
                daten.Traeger = massnahmeDaten.Träger;
            }
            Zeitraum = new(von, bis);
            Auftragsname = auftragsname;
            NewDaten = true;
            Daten = daten;
            Ziel = ziel;
            Tn = tn;
        }

        public void StartLoad()
        {
            using var logTracer = Log.Tracer();
            StartLoading(new LoadParam());
        }
        protected override async Task OnLoadingAsync(LoadParam parameter, CancellationToken cancellationToken)
        {
            using var logTracer = Log.Tracer(parameter, cancellationToken);
            // Without a logged-in session loading ends quietly and leaves the list as it is.
            if (EmawSimModule.LoginService?.IsLoggedIn() != true) return;
            await Log.DebugAsync("Init Loading (Emaw-Tn)...");
            using var dbCtx = EmawSimModule.LoginService.GetNewDatabaseContext("Lade Ereignisse");
            // Both COSACH ids are needed to filter the events; a missing one aborts the load with
            // an exception.
            if (!Daten.Massnahme.CoSachID.HasValue) throw new ArgumentException("Maßnahme ohne COSACH-Id");
            if (!Daten.Kundendaten.CoSachID.HasValue) throw new ArgumentException("Kunde ohne COSACH-Id");

            await Log.DebugAsync("Lade Ereignisse (Emaw-Tn)...");

            var m = Daten.Massnahme.CoSachID.Value;
            var k = Daten.Kundendaten.CoSachID.Value;
            var tnEreignisse = await dbCtx.Ereignisse.OfType<Ereignisse>()
                .Where(e => e.Maßnahme.CoSachID != null && e.Maßnahme.CoSachID == m && e.Kunde.CoSachID != null &&
                            e.Kunde.CoSachID == k && !e.TechDaten.Geloescht).Select(e =>
                new { e.EreignisID, e.BezugID, e.EreignisArt, e.Namenszusatz, e.EreignisDatum, e.Uebertragungszeit, e.Kunde, e.MassnahmeNr, e.Status, e.Dokument.Bezeichnung, e.DokumentID, e.Anlagen }).ToArrayAsync(cancellationToken);
            // Flattens the projection into a value tuple of 16 elements; elements past the seventh
            // land in Rest and Rest.Rest, so Rest.Item5 is Status, Rest.Item6 the document name,
            // Rest.Item7 the document id, Rest.Rest.Item1 the attachments and Rest.Rest.Item2 the
            // unsigned flag. Reordering the tuple silently shifts every Item/Rest access below.
            var ereignisse = tnEreignisse.Select(d => (d.EreignisID, d.BezugID, d.EreignisArt, d.Namenszusatz, d.EreignisDatum, d.Uebertragungszeit, d.Kunde.Kundennummer, d.Kunde.CoSachID, d.Kunde.Name, d.Kunde.Vorname, d.MassnahmeNr, d.Status, d.Bezeichnung, d.DokumentID, d.Anlagen.Select(a => new EmawAnlagenViewModel() { DokumentId = a.DokumentID, Typ = a.DokumentTyp, ReadableBezeichnung = a.Bezeichnung }).ToArray(), d.Anlagen.Any(a => a.Signiert != true))).ToArray();
            await Log.DebugAsync("Ereignisse geladen (Emaw-Tn)...");
            parameter.Ereignisse = ereignisse.Select(d => new EmawEreignisViewModel()
            {
                Teilnahme = this,
                Dateiname = d.Rest.Item6,
                TransferDatum = d.Item6,
                EreignisDatum = d.Item5,
                DokumentId = d.Rest.Item7,
                EreignisCoSachId = d.Item1,
                BezugsCoSachId = d.Item2,
                EreignisArt = d.Item3,
                Namenszusatz = d.Item4,
                Transfer = d.Rest.Item5 is < (int)TransferStatus.Erzeugt or > (int)TransferStatus.Erfolgreich,
                MassnahmeCoSachId = m,
                Auftrag = Auftragsname,
                Status = d.Rest.Item5,
                Unsigned = d.Rest.Rest.Item2,
                Anlagen = d.Rest.Rest.Item1,
                MassnahmeNr = $"{new MRF(d.Rest.Item4).ToString(MrfFormat.MrfnrOnly)}/{Daten.VerfahrenszweigNummer}",
                Verfahrenszweig = Daten.VerfahrenszweigNummer,
                TnGroup = new EmawEreignisViewModel.TnGroupObj()
                { BaNr = d.Item7, CoSachId = d.Rest.Item1, Nachname = d.Rest.Item2, Vorname = d.Rest.Item3 }
            }).ToArray();
            await Log.DebugAsync("Setzte Bezugseregnisse (Emaw-Tn)...");
            // Replies are linked to their original only within the events loaded here; if the
            // referenced event is not among them, BezugEreignis stays null.
            foreach (var ereignis in parameter.Ereignisse)
            {
                ereignis.InitQuittung();

                if (ereignis.BezugsCoSachId != null)
                    ereignis.BezugEreignis = parameter.Ereignisse.FirstOrDefault(e => e.EreignisCoSachId == ereignis.BezugsCoSachId);
            }
            await Log.DebugAsync("Fertig geladen (Emaw-Tn)...");
        }
        protected override void OnLoadCompleted(LoadParam parameter, CancellationToken cancellationToken)
        {
            using var logTracer = Log.Tracer(parameter, cancellationToken);
            var erEs = new Dictionary<Guid, (string Quittung, string ErrorText)>();
            {
                // PostausgangEreignisse is shared by all participants of the measure page, so the
                // remove-then-re-add of this participant's entries happens under one lock to keep
                // other readers from seeing a half-updated outbox.
                lock (Tn.MassnahmePageViewModel.PostausgangEreignisse)
                {
                    if (Daten.Kundendaten.CoSachID != null)
                    {
                        // Takes out only this customer's loaded entries (DokumentId not 0) and
                        // remembers their acknowledgement and error text by event id, so the fresh
                        // copies added below keep them after a reload.
                        foreach (var e in Tn.MassnahmePageViewModel.PostausgangEreignisse.Where(e =>
                                     e.DokumentId != 0 && e.TnGroup?.CoSachId.HasValue == true &&
                                     e.TnGroup.Value.CoSachId!.Value ==
                                     Daten.Kundendaten.CoSachID.Value).ToArray())
                        {
                            // Add throws on a duplicate event id, so the outbox must hold at most
                            // one entry per event for this customer.
                            erEs.Add(e.EreignisCoSachId!.Value, (e.SetQuittung, e.ErrorText));
                            Tn.MassnahmePageViewModel.PostausgangEreignisse.Remove(e);
                        }
                    }

                    if (parameter.Ereignisse != null)
                    {
                        // Only events still Erzeugt or Erfolgreich go back into the outbox; the
                        // stored acknowledgement and error are copied onto the new instance when
                        // the event id was there before.
                        var newPostausgangEreignisse = parameter.Ereignisse.Where(ne =>
                            ne.Status is (int)TransferStatus.Erzeugt or (int)TransferStatus.Erfolgreich);
                        foreach (var ne in newPostausgangEreignisse)
                        {
                            if (erEs.ContainsKey(ne.EreignisCoSachId!.Value))
                            {
                                ne.SetQuittung = erEs[ne.EreignisCoSachId!.Value].Quittung;
                                ne.ErrorText = erEs[ne.EreignisCoSachId!.Value].ErrorText;
                            }
                            Tn.MassnahmePageViewModel.PostausgangEreignisse.Add(ne);
                        }
                    }
                }
            }
            
            // Entries with DokumentId 0 stay in the list; only loaded documents are replaced by
            // the fresh set.
            foreach (var ereignis in Ereignisse.Where(d => d.DokumentId != 0).ToArray())
                Ereignisse.Remove(ereignis);
            if(parameter.Ereignisse != null)
                Ereignisse.AddRange(parameter.Ereignisse);
            // A pending selection is applied once after the list is rebuilt and then cleared, so
            // later reloads do not change the selection again.
            if (SelectEreignisId.HasValue)
            {
                Tn.MassnahmePageViewModel.SelectedEreignis = Ereignisse.FirstOrDefault(e =>
                    e.EreignisCoSachId.HasValue && e.EreignisCoSachId.Value == SelectEreignisId.Value);
                SelectEreignisId = null;
            }
            Tn.MassnahmePageViewModel.TnLoaded();
        }
        public class LoadParam
        {

            public IEnumerable<EmawEreignisViewModel>? Ereignisse;
            public override string ToString() => $"LoadParam[Ereignisse.Count: {Ereignisse?.Count() ?? 0}]";
        }
    }
}
