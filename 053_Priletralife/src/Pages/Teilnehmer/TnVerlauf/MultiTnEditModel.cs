/*
 * Extends TnEditModel to edit many participations at once. tvids lists the selected
 * participations, and the Has* flags describe the mix of statuses among them. The GUID lists
 * collect pending deletions and added events. PseudoTnv stands for the merged values of the whole
 * batch: a null field in it never counts as a change in HasChanged. EmawTnv exposes the EMAW rows
 * and can optionally replace those not active or not waiting with deactivated copies.
 * InactiveTnsToEdit reads the inactive participations anew and wraps each one in its own edit
 * model that shares this model's mode and NeueWerte.
 */
using Raldero.Components.UI;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.DataAccess;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Priletra.life.Pages.Teilnehmer.TnVerlauf
{
    public class MultiTnEditModel : TnEditModel
    {
        public IErgebnisChange ErgebnisChanges;
        public bool CheckNeedsReasonToExit = false;

        private bool _WaitingEmawSend = true;
        public List<Guid> ToDelete { get; set; } = new List<Guid>();
        public List<Guid> DeletedKorrekturen { get; set; } = new List<Guid>();

        public List<Guid> AddedEreignisse { get; set; } = new List<Guid>();

        public bool HasOnlyFinishedTnWithoutAGHAbrechnung { get; set; }
        public bool HasOnlyActiveTnWithActiveTyp { get; set; }
        public bool HasNoneFinishedTnWithRueckmeldungKontakt { get; set; }
        public bool HasNoneFinishedTn { get; set; }
        public bool HasFinishedTn { get; set; }
        public bool HasTnWithoutTv { get; set; }
        public bool HasDeactivatedTn { get; set; }
        public bool HasInactivTn { get; set; }
        public bool HasWaitingTn { get; set; }
        public bool SameAuftrag { get; set; }
        /// <summary>
        /// True only when both this model's flag and the client database setting are set.
        /// </summary>
        public override bool NeedsReasonToExit => CheckNeedsReasonToExit && App.ClientDbSettings.NeedsReasonToExit;


        /// <summary>
        /// Declared with new, so code holding a TnEditModel reference reaches the base member
        /// instead of this one. ActiveTyp below behaves the same way.
        /// </summary>
        new public bool NeedsCheckToChange { get; set; }

        public bool WaitingEmawSend
        {
            get => _WaitingEmawSend;
            set
            {
                _WaitingEmawSend = value;
                Changed(nameof(WaitingEmawSend));
            }
        }
        IEnumerable<TnMassnahmeWizardWindow.EmawTvViewModel> _EmawTnv;
        private bool _OnlyShowActiveTnv;
        private bool _OnlyShowWaitingTnv;
        /// <summary>
        /// The two filters exclude each other: setting one to true clears the other, while setting
        /// it to false leaves the other alone. Both setters raise the change for EmawTnv because
        /// its result depends on them.
        /// </summary>
        internal bool OnlyShowActiveTnv { get => _OnlyShowActiveTnv; set { if (value) _OnlyShowWaitingTnv = false; _OnlyShowActiveTnv = value; Changed(nameof(EmawTnv)); } }
        internal bool OnlyShowWaitingTnv { get => _OnlyShowWaitingTnv; set { if (value) _OnlyShowActiveTnv = false; _OnlyShowWaitingTnv = value; Changed(nameof(EmawTnv)); } }
        public IEnumerable<TnMassnahmeWizardWindow.EmawTvViewModel> EmawTnv
        {
            // With no rows assigned it returns an empty array. With a filter on, it builds a new
            // array on each read, in which rows whose StatusEnum does not match are swapped for
            // DeactivatedCopy. With no filter, it returns the stored sequence unchanged.
            get
            {
                if (_EmawTnv == null)
                {
                    return Array.Empty<TnMassnahmeWizardWindow.EmawTvViewModel>();
                }

                if (OnlyShowActiveTnv)
                {
                    return _EmawTnv.Select(x => x.StatusEnum == Teilnahmestatus.Aktiv ? x : x.DeactivatedCopy()).ToArray();
                }
                if (OnlyShowWaitingTnv)
                {
                    return _EmawTnv.Select(x => x.StatusEnum == Teilnahmestatus.Wartet ? x : x.DeactivatedCopy()).ToArray();
                }
                return _EmawTnv;
            }
            set { _EmawTnv = value; Changed(nameof(EmawTnv)); }
        }

        private bool _IsEmawSend;
        public bool IsEmawSend
        {
            get => _IsEmawSend;
            set
            {
                _IsEmawSend = value;
                Changed(nameof(IsEmawSend));
            }
        }

        new public AuftraegeTypen ActiveTyp { get; set; }

        /// <summary>
        /// Visible only for a new participation (no AlteTNV) that needs the check. WPF's Hidden
        /// still reserves layout space.
        /// </summary>
        public Visibility OverwriteWarningVisibility => (AlteTNV == null && NeedsCheckToChange) ? Visibility.Visible : Visibility.Hidden;

        public PseudoTnv PseudoMultiTNV { get; set; } = new PseudoTnv();

        /// <summary>
        /// Must be non-null before InactiveTnsToEdit is read, because the query calls Contains on
        /// it.
        /// </summary>
        public IEnumerable<int> tvids { get; set; }

        /// <summary>
        /// The inactive participations of the batch, each as its own edit model with its last stage and the
        /// batch's mode and new values; read anew from the database on each access.
        /// </summary>
        public IEnumerable<TnEditModel> InactiveTnsToEdit
        {
            get
            {
                // The context is disposed when the getter returns, so the query is materialized by
                // ToList first and the edit models are built in memory. The stage is the one with
                // the highest ID among stages not marked Geloescht, or null if there is none.
                // Every model receives the same NeueWerte instance.
                using var db = ConnectionManager.NewDataContext();
                return db.Teilnahmeverlauf.Include(t => t.Teilnehmer).ThenInclude(p => (p as Priletra.life.data.EntityClasses.Teilnehmer).Zusatzinfos).Include(t => t.Auftrag).Include(t => t.EmawDaten).Include(t => t.Qualifizierungsstufen)
                    .Where(t => tvids.Contains(t.ID) && t.Status == (int)Teilnahmestatus.Inaktiv).ToList()
                    .Select(t => new TnEditModel { AlteTNV = t, AlteTNVStufe = t.Qualifizierungsstufen.Where(s => !s.TechDaten.Geloescht).OrderBy(s => s.ID).LastOrDefault(),
                        Modus = Modus, NeueWerte = NeueWerte, MassnahmeZumNächstenGesetzKopieren = MassnahmeZumNächstenGesetzKopieren }).ToList();
            }
        }

        /// <summary>
        /// Holds the batch's combined values as nullable fields, which allows an "unset" state next
        /// to each real value. SaveState snapshots them as the baseline for HasChanged and
        /// RestoreState.
        /// </summary>
        public class PseudoTnv : ViewModelBase
        {
            int? _Status;
            int? _OriginalStatus;
            public int? Status { get => _Status; set { _Status = value; Changed(nameof(Status)); } }

            DateTime? _StatusSeit;
            DateTime? _OriginalStatusSeit;
            public DateTime? StatusSeit { get => _StatusSeit; set { _StatusSeit = value; Changed(nameof(StatusSeit)); } }

            int? _AuftragID;
            int? _OriginalAuftragID;
            public int? AuftragID { get => _AuftragID; set { _AuftragID = value; Changed(nameof(AuftragID)); } }
            public int? OriginalAuftragID => _OriginalAuftragID;

            bool? _EmawAktiv;
            bool? _OriginalEmawAktiv;
            public bool? EmawAktiv { get => _EmawAktiv; set { _EmawAktiv = value; Changed(nameof(EmawAktiv)); } }

            public bool ThreeState { get; private set; } = true;
            public Visibility StufenVisibility { get; private set; } = Visibility.Hidden;
            /// <summary>
            /// Only OriginalAuftragID has a public getter, so it is the only original value whose
            /// change is raised.
            /// </summary>
            public void SaveState()
            {
                _OriginalStatusSeit = StatusSeit;
                _OriginalAuftragID = AuftragID;
                _OriginalEmawAktiv = EmawAktiv;
                _OriginalStatus = Status;
                Changed(nameof(OriginalAuftragID));
            }
            /// <summary>
            /// Writes back through the setters, so each property raises its change notification.
            /// </summary>
            public void RestoreState()
            {
                StatusSeit = _OriginalStatusSeit;
                AuftragID = _OriginalAuftragID;
                EmawAktiv = _OriginalEmawAktiv;
                Status = _OriginalStatus;
            }
            /// <summary>
            /// A field counts as changed only if it has a value that differs from a missing or
            /// different original. For example, Status null never counts, and AuftragID 7 against
            /// an original 5 returns true. StatusSeit compares the original with the current
            /// value's Date part, so a time part on the current value is ignored.
            /// </summary>
            public bool HasChanged()
            {
                if (Status.HasValue && (!_OriginalStatus.HasValue || _OriginalStatus.Value != Status.Value))
                {
                    return true;
                }
                if (StatusSeit.HasValue && (!_OriginalStatusSeit.HasValue || _OriginalStatusSeit.Value != StatusSeit.Value.Date))
                {
                    return true;
                }
                if (AuftragID.HasValue && (!_OriginalAuftragID.HasValue || _OriginalAuftragID.Value != AuftragID.Value))
                {
                    return true;
                }
                if (EmawAktiv.HasValue)
                {
                    if (!_OriginalEmawAktiv.HasValue)
                    {
                        return true;
                    }
                    if (_OriginalEmawAktiv.Value != EmawAktiv.Value)
                    {
                        return true;

                    }
                }
                return false;
            }
            /// <summary>
            /// Applies the HasChanged rule to AuftragID alone: null means unchanged.
            /// </summary>
            public bool HasAuftragChanged()
            {
                if (AuftragID.HasValue)
                {
                    if (!_OriginalAuftragID.HasValue)
                    {
                        return true;
                    }
                    if (_OriginalAuftragID.Value != AuftragID.Value)
                    {
                        return true;
                    }
                }
                return false;
            }

            protected override bool ChangeTrackingEnabled => false;
        }

    }
}
