/*
 * Collects the new values entered for a participation change as observable properties. Most are
 * stored by name through GetValue/SetValue. The three ZeitraumType periods and Unterbrechungsgrund
 * use backing fields with the ref overload of SetValue instead. The optional TnEditModel
 * back-reference lets a change of Ausstiegsdatum refresh that model's two attendance properties.
 * Reset clears the dates, periods, interruption, waiting date, DokuID, FolgeVonId and optionally
 * BetreuerID, so the instance can be refilled for another entry.
 */
using Raldero.Components.UI;
using Raldero.Types.Enums;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Content.Auftrag.Stammdaten;
using System;

namespace Priletra.life.Pages.Teilnehmer.TnVerlauf
{
    public class NeueWerte : ViewModelBase
    {
        /// <summary>
        /// May be null, in which case OnAusstiegsdatumChanged does nothing.
        /// </summary>
        public TnEditModel TnEditModel;
        public int? FolgeVonId
        {
            get => GetValue<int?>(nameof(FolgeVonId));
            set => SetValue<int?>(value);
        }
        public bool AustrittKorrigieren
        {
            get => GetValue<bool>(nameof(AustrittKorrigieren));
            set => SetValue<bool>(value);
        }

        public Teilnahmestatus Status
        {
            get => GetValue<Teilnahmestatus>(nameof(Status));
            set => SetValue<Teilnahmestatus>(value);
        }
        /// <summary>
        /// Created up front so that Reset and bindings can set Von and Bis without a null check.
        /// The setter replaces the whole instance.
        /// </summary>
        ZeitraumType _Förderzeitraum = new ZeitraumType();
        public ZeitraumType Förderzeitraum
        {
            get => _Förderzeitraum;
            set => SetValue<ZeitraumType>(ref _Förderzeitraum, value);
        }
        ZeitraumType _GeplanterZeitraum = new ZeitraumType();
        public ZeitraumType GeplanterZeitraum
        {
            get => _GeplanterZeitraum;
            set => SetValue<ZeitraumType>(ref _GeplanterZeitraum, value);
        }
        public DateTime? EndeLetzterAbschnitt
        {
            get => GetValue<DateTime?>(nameof(EndeLetzterAbschnitt));
            set => SetValue<DateTime?>(value);
        }
        public DateTime? WartetSeit
        {
            get => GetValue<DateTime?>(nameof(WartetSeit));
            set => SetValue<DateTime?>(value);
        }
        public DateTime? Einstiegsdatum
        {
            get => GetValue<DateTime?>(nameof(Einstiegsdatum));
            set => SetValue<DateTime?>(value);
        }
        public DateTime? Ausstiegsdatum
        {
            get => GetValue<DateTime?>(nameof(Ausstiegsdatum));
            // Passes OnAusstiegsdatumChanged to SetValue together with the new value.
            set => SetValue<DateTime?>(value, OnAusstiegsdatumChanged);
        }

        /// <summary>
        /// Raises change notifications on the owning TnEditModel for NeedsCurrentAnwesenheit and
        /// NeedsPreviousAnwesenheit, so bindings re-read them.
        /// </summary>
        private void OnAusstiegsdatumChanged()
        {
            if (TnEditModel == null)
                return;

            TnEditModel.Changed(nameof(TnEditModel.NeedsCurrentAnwesenheit));
            TnEditModel.Changed(nameof(TnEditModel.NeedsPreviousAnwesenheit));
        }

        public int? MaßnahmeID { get => GetValue<int?>(nameof(MaßnahmeID)); set => SetValue<int?>(value); }
        public int? EinstiegsstufeID
        {
            get => GetValue<int?>(nameof(EinstiegsstufeID));
            set => SetValue<int?>(value);
        }
        public string Abschnittsname { get => GetValue<string>(nameof(Abschnittsname)); set => SetValue<string>(value); }
        public string WarteAbschnittsname { get => GetValue<string>(nameof(WarteAbschnittsname)); set => SetValue<string>(value); }
        public int? StandortID { get => GetValue<int?>(nameof(StandortID)); set => SetValue<int?>(value); }
        public bool StandortExtern { get => GetValue<bool>(nameof(StandortExtern)); set => SetValue<bool>(value); }

        public bool Unterbrechung
        {
            get => GetValue<bool>(nameof(Unterbrechung));
            set => SetValue<bool>(value);
        }
        public bool ShowUnterbrechung { get => GetValue<bool>(nameof(ShowUnterbrechung)); set => SetValue<bool>(value); }
        public DateTime? EMAWAbgemeldetAm { get => GetValue<DateTime?>(nameof(EMAWAbgemeldetAm)); set => SetValue<DateTime?>(value); }
        /// <summary>
        /// Get-only, so the list instance is fixed while its contents can change. Reset does not
        /// clear it.
        /// </summary>
        public List<EMAWAbbruchgrund> EMAWAbbruchgruende { get; } = new();
        public string EMAWAbbruchbegruendung { get => GetValue<string>(nameof(EMAWAbbruchbegruendung)); set => SetValue<string>(value); }
        string _Unterbrechungsgrund;
        public string Unterbrechungsgrund
        {
            get => _Unterbrechungsgrund;
            set => SetValue<string>(ref _Unterbrechungsgrund, value);
        }

        ZeitraumType _Unterbrechungszeitraum = new ZeitraumType();
        public ZeitraumType Unterbrechungszeitraum
        {
            get => _Unterbrechungszeitraum;
            set => SetValue<ZeitraumType>(ref _Unterbrechungszeitraum, value);
        }

        public int? BetreuerID
        {
            get => GetValue<int?>(nameof(BetreuerID));
            set => SetValue<int?>(value);
        }

        public bool UseResp { get => GetValue<bool>(nameof(UseResp)); set => SetValue<bool>(value); }

        public int? DokuID
        {
            get => GetValue<int?>(nameof(DokuID));
            set => SetValue<int?>(value);
        }

        public int? OrgDokuID { get => GetValue<int?>(nameof(OrgDokuID)); set => SetValue<int?>(value); }
        public int? DebitorID
        {
            get => GetValue<int?>(nameof(DebitorID));
            set => SetValue<int?>(value);
        }
        /// <summary>
        /// Write-only. It stores the view model's DebitorId under the name DebitorKontaktID, and a
        /// null view model stores null. DebitorKontaktID has only a getter, so this is the only
        /// setter shown for it.
        /// </summary>
        public DebitorViewModel AuftraegeDebitorVM
        {
            set => SetValue(value?.DebitorId, nameof(this.DebitorKontaktID));
        }
        public int? DebitorKontaktID
        {
            get => GetValue<int?>(nameof(DebitorKontaktID));
        }

        public int? DebitorAPID
        {
            get => GetValue<int?>(nameof(DebitorAPID));
            set => SetValue<int?>(value);
        }
        public int? MassnahmeBetrID
        {
            get => GetValue<int?>(nameof(MassnahmeBetrID));
            set => SetValue<int?>(value);
        }
        public int? MassnahmeBetrApID
        {
            get => GetValue<int?>(nameof(MassnahmeBetrApID));
            set => SetValue<int?>(value);
        }

        /// <summary>
        /// Clears the periods by setting Von and Bis in place rather than replacing the
        /// ZeitraumType objects, so anything bound to those instances keeps them. Passing true
        /// keeps BetreuerID. Status, MaßnahmeID, EinstiegsstufeID, StandortID, the debtor and care
        /// IDs, the section names and the EMAW fields are left as they were.
        /// </summary>
        public void Reset(bool SuppressBetreuerReset = false)
        {
            Einstiegsdatum = null;
            Ausstiegsdatum = null;
            Förderzeitraum.Von = null;
            Förderzeitraum.Bis = null;
            GeplanterZeitraum.Von = null;
            GeplanterZeitraum.Bis = null;
            Unterbrechung = false;
            Unterbrechungszeitraum.Von = null;
            Unterbrechungszeitraum.Bis = null;
            if (!SuppressBetreuerReset)
            {
                BetreuerID = null;
            }
            WartetSeit = null;
            DokuID = null;
            FolgeVonId = null;
        }
        protected override bool ChangeTrackingEnabled => false;
    }
}
