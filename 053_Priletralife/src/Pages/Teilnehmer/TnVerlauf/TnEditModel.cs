/*
 * Holds the state of a dialog that edits or creates a participation step (Teilnahmeverlauf): the
 * old step is set through AlteTNV, and the entered values sit in NeueWerte, alongside lists and
 * flags held as plain properties. Setting AlteTNV rebuilds AlteTnvVm. Setting NeueStufe derives
 * the planned period of the new stage, and the proposed end of the last section, from the old
 * stage's dates. For that reason AlteTNVStufe or AlteAuftragsStufe must already be set before
 * NeueStufe is assigned. The three Create… flags read true only when IsEmaw is set and no contact
 * reply is needed; the two attendance flags also require the exit date to fall in the window
 * checked by NeedsCurrentAnwesenheit or NeedsPreviousAnwesenheit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Grid;
using Priletra.Navigator;
using Priletra.life.Content.Personen.Teilnahme;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.emawUi;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using Raldero.Types.Enums;

using ZeitraumType = Priletra.life.data.ValueTypeClasses.ZeitraumType;

namespace Priletra.life.Pages.Teilnehmer.TnVerlauf;

public class TnEditModel : ViewModelBase
{
    private string _AdditionalDeleteInfo;
    /// <summary>
    /// These raw user choices start true, but the public getters combine them with other flags, so
    /// a stored true can still read as false.
    /// </summary>
    private bool _CreateAustritt = true;
    private bool _CreateCurrentAnwesenheit = true;
    private bool _CreatePreviousAnwesenheit = true;
    private TnEditModel.StufenwechselStufe _NeueStufe;

    protected override bool ChangeTrackingEnabled => false;
    public Raldero.Types.Enums.Geschlecht Geschlecht { get; set; } = Geschlecht.männlich;
    public NeueWerte NeueWerte { get; set; } = new();
    public bool AllowNewTNV { get; set; } = true;
    public ObservableCollection<FilterfelderTn> FilterfelderTnEintraege { get; set; } = [];
    public IEnumerable<AufträgeDebitorenViewModel> Debitoren { get; set; } = [];
    public bool NeedsRueckmeldungKontakt { get; set; } = true;
    public bool CanSendRueckmeldungKontakt { get; set; } = true;
    public bool NeedsAGHAustritt { get; set; } = true;
    public string TextBezeichnung { get; set; } = "Abschnittsbezeichnung (keine Stufe):";
    public string TextEndeVorherigeStufe { get; set; } = "Ende der vorherigen Stufe:";
    public string TextBeginnNeueStufe { get; set; } = "Einstieg in die neue Stufe:";
    public string TextPlanEndeNeueStufe { get; set; } = "Planm. Ende der neuen Stufe:";

    /// <summary>
    /// Modus is stored through the base GetValue/SetValue, and SetValue receives OnModusChanged so
    /// the dependent visibility properties get refreshed.
    /// </summary>
    public TnEditModus Modus
    {
        get => this.GetValue<TnEditModus>();
        set => SetValue(value, OnModusChanged);
    }

    private void OnModusChanged()
    {
        // Both visibility properties are computed from Modus, so they must be raised here or bound
        // views keep showing the old visibility.
        RaisePropertyChanged(nameof(ModusNeuVisibility));
        RaisePropertyChanged(nameof(DokuÜbernahmeVisibility));
    }

    public Visibility ModusNeuVisibility => (Modus == TnEditModus.MaßnahmeNeu).ToVisibility();

    /// <summary>
    /// This is visible only in MaßnahmeNeu mode with at least one earlier measure; a null
    /// VorMassnahmenInkl makes the lifted comparison false.
    /// </summary>
    public Visibility DokuÜbernahmeVisibility => (Modus == TnEditModus.MaßnahmeNeu && VorMassnahmenInkl?.Length > 0).ToVisibility();

    public EmawSendTypes EmawType { get; set; }

    /// <summary>
    /// The old step's order wins; the Maßnahme chosen in NeueWerte is used only when AlteTNV is
    /// null or yields no AuftragID.
    /// </summary>
    public int? CurrentAuftragID => AlteTNV?.AuftragID ?? NeueWerte.MaßnahmeID;

    public bool IsEmaw { get; set; }
    public bool IsAutoAw { get; set; }
    public bool IsWaiting { get; set; }
    public bool NeedsEintrittNichtAntritt { get; set; }
    public bool IsAgh { get; set; }
    public bool IsAsa { get; set; }
    public bool IsAsaPhaseI { get; set; }
    public bool HasAghAbrechnung { get; set; }

    /// <summary>
    /// The setter raises the change on every assignment, even when the value is unchanged.
    /// </summary>
    public string AdditionalDeleteInfo
    {
        get => this._AdditionalDeleteInfo;
        set
        {
            this._AdditionalDeleteInfo = value;
            Changed(nameof(AdditionalDeleteInfo));
        }
    }

    public bool SendAbsage { get; set; }

    private Priletra.life.data.EntityClasses.Teilnahmeverlauf alteTNV;
    /// <summary>
    /// Every assignment, including null, rebuilds AlteTnvVm; Vorname, Nachname and TnFormatKurz
    /// read through AlteTNV and give null when it or the participant's name is missing.
    /// </summary>
    public Priletra.life.data.EntityClasses.Teilnahmeverlauf AlteTNV
    {
        get => this.alteTNV;
        set
        {
            this.alteTNV = value;
            OnAlteTNVChanged();
        }
    }

    private void OnAlteTNVChanged()
    {
        if (AlteTNV != null)
            AlteTnvVm = new TeilnahmeViewModel(AlteTNV);
        else
            AlteTnvVm = null;
    }

    public TeilnahmeViewModel AlteTnvVm { get; set; }
    public TeilnahmeverlaufsStufen AlteTNVStufe { get; set; }
    public string Vorname => AlteTNV?.Teilnehmer?.Name?.Vorname;
    public string Nachname => AlteTNV?.Teilnehmer?.Name?.Nachname;
    public string TnFormatKurz => AlteTNV?.Teilnehmer?.Name?.ToString(NameType.NameFormat.NachnameVorname);
    /// <summary>The appointment proposed and the wishes of the contact that the old participation answers.</summary>
    public DateTime? AlteTerminvorschlag { get; set; }
    public string AlteWunschdaten { get; set; }
    /// <summary>When the programme moves to the next law: the agency is also told that the old one has ended.</summary>
    public bool MassnahmeZumNächstenGesetzKopieren { get; set; }
    public Priletra.life.data.EntityClasses.Massnahmeergebnisse Ergebnis { get; set; }
    public StufenwechselStufe AlteAuftragsStufe { get; set; }

    /// <summary>
    /// Assigning a stage proposes the new planned period and the end of the last section; assigning
    /// null only stores it and raises the change.
    /// </summary>
    public StufenwechselStufe NeueStufe
    {
        get => this._NeueStufe;
        set
        {
            this._NeueStufe = value;
            if (_NeueStufe != null)
            {
                // Datum alte Stufe und Auftragsstufe laden
                DateTime? alteStufeBeginnZeitraum = AlteTNVStufe?.RealerZeitraum?.Von ?? AlteAuftragsStufe?.Zeitraum?.Von;
                // The real dates of the old step's stage are preferred, with the order stage's
                // period as the fallback; the planned end is read separately for the case where
                // the real end is still open.
                DateTime? alteStufeEndeZeitraum = AlteTNVStufe?.RealerZeitraum?.Bis ?? AlteAuftragsStufe?.Zeitraum?.Bis;
                DateTime? alteAuftragsStufeEndeZeitraum = AlteTNVStufe?.GeplanterZeitraum?.Bis ?? AlteAuftragsStufe?.Zeitraum?.Bis;

                // The stage's own dates win over values already in NeueWerte, and a missing start
                // falls back to today, so Von is never null after this line.
                NeueWerte.GeplanterZeitraum.Von = _NeueStufe.Zeitraum.Von ?? NeueWerte.GeplanterZeitraum.Von ?? DateTime.Now.Date;
                NeueWerte.GeplanterZeitraum.Bis = _NeueStufe.Zeitraum.Bis ?? NeueWerte.GeplanterZeitraum.Bis;

                // A new start on or before the old start is moved to the day after the old stage.
                // Example: old stage day 1 to day 10, new stage day 1 to day 5 gives a day-after
                // of day 11, so the end moves to day 11 + 4 = day 15, the start becomes day 11 and
                // the last section ends on day 10.
                if (alteStufeBeginnZeitraum != null && NeueWerte.GeplanterZeitraum.Von <= alteStufeBeginnZeitraum)
                {
                    // With no real end, a planned end already in the past gives the day after it;
                    // otherwise the result is today if today is after the old start, else the day
                    // after the old start. A null planned end compares false and falls through.
                    DateTime tagNachAlteStufe = alteStufeEndeZeitraum.HasValue
                        ? alteStufeEndeZeitraum.Value.AddDays(1)
                        : alteAuftragsStufeEndeZeitraum < DateTime.Now.Date
                            ? alteAuftragsStufeEndeZeitraum.Value.AddDays(1)
                            : DateTime.Now.Date > alteStufeBeginnZeitraum.Value
                                ? DateTime.Now.Date
                                : alteStufeBeginnZeitraum.Value.AddDays(1);
                    // Shifting keeps the period's length, and this must run before Von is
                    // overwritten because the span is measured from the old Von.
                    if (NeueWerte.GeplanterZeitraum.Bis != null && NeueWerte.GeplanterZeitraum.Bis < tagNachAlteStufe)
                    {
                        DateTime neuerBeginn = tagNachAlteStufe;
                        //Zeitraum.Bis der neuen Stufe entsprechend der Differenz des bisherigen verschieben.
                        
                        NeueWerte.GeplanterZeitraum.Bis = neuerBeginn + (NeueWerte.GeplanterZeitraum.Bis - NeueWerte.GeplanterZeitraum.Von);
                    }
        
                    NeueWerte.GeplanterZeitraum.Von = tagNachAlteStufe;
                    
                    NeueWerte.EndeLetzterAbschnitt = tagNachAlteStufe.AddDays(-1);
                        
                    //Tag nach der Stufe als vorgeschlagener Tag in der letzten TNV
                }
                else
                {
                    //Ende der letzten TNV vorschlagen
                    NeueWerte.EndeLetzterAbschnitt = alteStufeEndeZeitraum ?? alteAuftragsStufeEndeZeitraum ?? NeueWerte.GeplanterZeitraum.Von.Value.AddDays(-1);
            
                    // The proposal (real end, else planned end, else the day before the new start)
                    // is clamped. Example: old start day 1, no real end, planned end day 30, new
                    // start day 20 gives 30, which is after 20, so it becomes day 19; that is not
                    // before day 1, so it stays.
                    if(NeueWerte.GeplanterZeitraum.Von != null && NeueWerte.EndeLetzterAbschnitt > NeueWerte.GeplanterZeitraum.Von.Value)
                    {
                        NeueWerte.EndeLetzterAbschnitt = NeueWerte.GeplanterZeitraum.Von.Value.AddDays(-1);
                    }
            
                    // A proposal before the old stage's start is raised to that start.
                    if (alteStufeBeginnZeitraum != null && NeueWerte.EndeLetzterAbschnitt < alteStufeBeginnZeitraum)
                    {
                        NeueWerte.EndeLetzterAbschnitt = alteStufeBeginnZeitraum;
                    }
                }
            }
            // This is raised even when the stage is null; the changes made to NeueWerte are not
            // announced by this setter.
            Changed(nameof(NeueStufe));
        }
    }

    public string NeueStufeName { get; set; }

    public virtual bool NeedsReasonToExit => App.ClientDbSettings.NeedsReasonToExit;

    /// <summary>
    /// This is false when stages are not in use, when the list is null, or when it is empty.
    /// </summary>
    public bool HasStufen => VerwendetStufen && StufenwechselStufen != null && StufenwechselStufen.Any();

    public IEnumerable<StufenwechselStufe> StufenwechselStufen
    {
        get => this.GetValue<IEnumerable<StufenwechselStufe>>();
        set => this.SetValue(value);
    }
    public Priletra.life.data.EntityClasses.TeilnahmeverlaufsStufen EditTNVStufe
    {
        get => this.GetValue<Priletra.life.data.EntityClasses.TeilnahmeverlaufsStufen>();
        set => this.SetValue(value);
    }
    public Array VorMassnahmen
    {
        get => this.GetValue<Array>();
        set => this.SetValue(value);
    }
    public Array VorMassnahmenInkl
    {
        get => this.GetValue<Array>();
        set => this.SetValue(value);
    }
    public IEnumerable DokuMassnahmen
    {
        get => this.GetValue<IEnumerable>();
        set => this.SetValue(value);
    }
    public IEnumerable DokuMassnahmenChange
    {
        get => this.GetValue<IEnumerable>();
        set => this.SetValue(value);
    }
    
    public tvdata[] Teilnahmeverläufe { get; set; }
    
    public AuftragAbschnittModel[] Stufen { get; set; }
    
    public StandortModel[] Standorte { get; set; }
    
    public bool IsAdd { get; set; }
    public bool IsEdit { get; set; }
    public bool VerwendetStufen { get; set; }

    public Visibility MitarbeiterVisibility { get; set; }

    public bool CreateAustritt
    {
        // The getter combines the stored choice with IsEmaw and NeedsRueckmeldungKontakt, so a
        // bound checkbox can read false right after being set true.
        get => this.IsEmaw && !this.NeedsRueckmeldungKontakt && this._CreateAustritt;
        set
        {
            this._CreateAustritt = value;
            // The change is posted to the dispatcher at Background priority instead of being
            // raised inside the setter, so bound views re-read the combined getter after the
            // current input has been processed.
            App.Dispatcher.BeginInvoke(() => Changed(nameof(CreateAustritt)), DispatcherPriority.Background);
        }
    }

    public bool CreateCurrentAnwesenheit
    {
        get => this.IsEmaw && !this.NeedsRueckmeldungKontakt && this._CreateCurrentAnwesenheit && this.NeedsCurrentAnwesenheit;
        set
        {
            this._CreateCurrentAnwesenheit = value;
            App.Dispatcher.BeginInvoke(() => Changed(nameof(CreateCurrentAnwesenheit)), DispatcherPriority.Background);
        }
    }

    public bool CreatePreviousAnwesenheit
    {
        get => this.IsEmaw && !this.NeedsRueckmeldungKontakt && this.NeedsPreviousAnwesenheit && this._CreatePreviousAnwesenheit;
        set
        {
            this._CreatePreviousAnwesenheit = value;
            App.Dispatcher.BeginInvoke(() => Changed(nameof(CreatePreviousAnwesenheit)), DispatcherPriority.Background);
        }
    }

    /// <summary>
    /// This is true when the exit date is on or after the first of the current month: on day 17,
    /// AddDays(1 - 17) goes back 16 days to day 1. A null exit date gives false.
    /// </summary>
    public bool NeedsCurrentAnwesenheit => this.NeueWerte.Ausstiegsdatum != null && this.NeueWerte.Ausstiegsdatum.Value >= DateTime.Now.Date.AddDays(1 - DateTime.Now.Date.Day);

    /// <summary>
    /// This parses as (!IsAutoAw || Day &lt; 10) ? … : false, so with IsAutoAw set the previous
    /// month counts only up to the 9th; the window then starts on the first of the previous month.
    /// </summary>
    public bool NeedsPreviousAnwesenheit => !this.IsAutoAw || DateTime.Now.Date.Day < 10 ? this.NeueWerte.Ausstiegsdatum != null && this.NeueWerte.Ausstiegsdatum.Value >= DateTime.Now.Date.AddDays(1 - DateTime.Now.Date.Day).AddMonths(-1) : false;

    /// <summary>
    /// Zeitraum must not be null when an instance is assigned to NeueStufe, whose setter reads its
    /// Von and Bis directly; those two may be null.
    /// </summary>
    public class StufenwechselStufe
    {
        public int? ID;

        public int? AuftragsStufeID;

        public string Bezeichnung { get; set; }

        public string Kürzel;

        public ZeitraumType Zeitraum;
    }

    public class tvdata
    {
        public int ID { get; set; }
        public int? FolgeVonID { get; set; }
        public int Status { get; set; }
        public ZeitraumType Zeitraum { get; set; }
        public string Auftragname { get; set; }
    }
}
