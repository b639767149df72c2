/*
 * Holds a page's list of LeistungViewModel items along with its state: mode, selected group, time
 * span, period and lookups keyed by an id. Gruppen, VisibleLeistungen and CanSend are recomputed
 * from Leistungen on every read. Setting SelectedGruppeId raises notifications and GroupChanged,
 * then resolves SelectedGruppe from Gruppen. Setting Period raises PeriodChanged. Setting
 * TimeSpanEditValue may copy dates from ActiveRegistration. Clear drops the lookups and empties
 * Leistungen, so the lookups must be assigned again before they return anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raldero.Components.Editors;
using Raldero.Components.UI;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using DevExpress.Xpf.Editors;
using Priletra.life.data.EntityClasses;
using System.Windows;
using DevExpress.XtraRichEdit.API.Native;
using System.Collections.ObjectModel;
using Priletra.life.Reporting;
using DevExpress.Utils.Extensions;

namespace Priletra.life
{
    public class LeistungenViewModel : ViewModelBase
    {
        internal Leistungsart? LastSelectedLeistungsart;
        /// <summary>
        /// Keyed by TvID. It can be null, for example after Clear.
        /// </summary>
        public Dictionary<int, ArbeitszeitenContainer> _Arbeitszeiten;

        public ArbeitszeitenContainer get_Arbeitszeiten(int TvID)
        {
            // A null dictionary makes the null-conditional yield null, which is not true, so a
            // missing dictionary and a missing key both return null.
            if (_Arbeitszeiten?.ContainsKey(TvID) != true)
            {
                return null;
            }
            return _Arbeitszeiten[TvID];
        }

		private bool _SupportsTnv;
        public bool SupportsTnv
        {
            get { return _SupportsTnv; }
            set { _SupportsTnv = value; }
        }

		private bool _IsOrderLbrActive;

		[DontShowInReport]
		public bool IsOrderLbrActive
        {
			get
			{
                return _IsOrderLbrActive;
			}
			set
			{
                _IsOrderLbrActive = value;
			}
		}

        public bool get_IstLbrAktiv(int TvID)
        {
            // Returns false both when the set is null and when the id is absent.
            return LbrAktivTnvIds?.Contains(TvID) == true;
        }

        public HashSet<int> LbrAktivTnvIds;

        private LeistungenPage.PageMode _Modus;
		public LeistungenPage.PageMode Modus
		{
			get { return _Modus; }
			set
			{
				_Modus = value;
				// ShowEmpfänger is derived from Modus, so both names are raised to refresh
				// bindings.
				Changed("Modus");
				Changed("ShowEmpfänger");
			}
		}

		public bool ShowEmpfänger
		{
			get { return Modus == LeistungenPage.PageMode.Allgemein; }
		}

		public IEnumerable<LeistungViewModel> Gruppen
        {
			// Each read builds a new array snapshot of the group items.
			get { return Leistungen?.Where(x => x.IsGruppe).ToArray(); }
        }

		public IEnumerable<LeistungViewModel> VisibleLeistungen
		{
			// Unlike Gruppen, this is lazy and enumerates the live collection each time it is
			// iterated.
			get { return Leistungen?.Where(x => x.IsVisible); }
		}

		[DontShowInReport]
		public bool CanSend
        {
			// True if at least one item has a FullLBRCode. It is false for an empty list.
			get { return Leistungen?.Any(x => x.FullLBRCode != null) == true; }
		}

        private LeistungViewModel _CurrentLeistung;
        [DontShowInReport]
        public LeistungViewModel CurrentLeistung
        {
            get { return _CurrentLeistung; }
            set { _CurrentLeistung = value; Changed("CurrentLeistung"); }
        }

        public event PeriodChangedEventHandler PeriodChanged;
        public delegate void PeriodChangedEventHandler(
            object sender,
             EventArgs e);

        private LeistungViewModel _SelectedGruppe;
        [DontShowInReport]
        public LeistungViewModel SelectedGruppe
        {
            get { return _SelectedGruppe; }
            set
            {
                // Skips the assignment and notification when the same group is set again.
                if (!Equals(value, _SelectedGruppe))
                {
                    _SelectedGruppe = value;
                    Changed("SelectedGruppe");
                }
            }
        }

        private int? _SelectedGruppeId;
        [DontShowInReport]
        public int? SelectedGruppeId
        {
            get { return _SelectedGruppeId; }
            set
            {
                if (!Equals(value, _SelectedGruppeId))
                {
                    _SelectedGruppeId = value;
                    Changed("SelectedGruppeId");
                    Changed("IsGroupView");
                    // GroupChanged fires before SelectedGruppe is updated, so handlers still see
                    // the previous group there.
                    GroupChanged?.Invoke(this, EventArgs.Empty);
                    if (value != null)
                    {
                        // The id must match exactly one entry in Gruppen, or Single throws
                        // InvalidOperationException.
                        SelectedGruppe = Gruppen.Single(x => x.Id == value.Value);
                    }
                    else
                    {
                        SelectedGruppe = null;
                    }
                }
            }
        }

		public bool IsGroupView
		{
			get { return SelectedGruppeId != null; }
		}

		[DontShowInReport]
		public Visibility IsInTestmodeVisibility
		{
			get
			{
                // Collapsed and Visible are swapped relative to IsInProductivmodeVisibility, so
                // exactly one of the two is visible.
                return !App.ClientDbSettings.EnableLbrTestEnvironment ? Visibility.Collapsed : Visibility.Visible;
			}
		}

		[DontShowInReport]
		public Visibility IsInProductivmodeVisibility
		{
			get
			{
				return App.ClientDbSettings.EnableLbrTestEnvironment ? Visibility.Collapsed : Visibility.Visible;
			}
		}

        private TimeSpanComboEditItemViewModel _TimeSpanEditValue;
        public TimeSpanComboEditItemViewModel TimeSpanEditValue
        {
            get { return _TimeSpanEditValue; }
            set
            {
                _TimeSpanEditValue = value;
                Changed("TimeSpanEditValue");
                // Listeners are notified before the dates below are adjusted.
                TimeSpanEditValueChanged();
            }
        }

        private void TimeSpanEditValueChanged()
        {         
            // Applies only to Tnv-type values flagged IsTnvIndepending while a registration is
            // set.
            if (TimeSpanEditValue != null &&
                TimeSpanEditValue?.Type == PeriodType.Tnv &&
                TimeSpanEditValue?.IsTnvIndepending == true &&
                ActiveRegistration != null)
            {
                if (ActiveRegistration.Zeitraum.Von != null)
                {
                    // Dates are copied only when both Von and Bis are set. If either is null, the
                    // item keeps its own Startdate and Enddate.
                    if (ActiveRegistration.Zeitraum.Bis != null)
                    {
                        TimeSpanEditValue.Startdate = ActiveRegistration.Zeitraum.Von.Value;
                        TimeSpanEditValue.Enddate = ActiveRegistration.Zeitraum.Bis.Value;
                    }
                }

            }
        }


        /// <summary>
        /// Assigning this does not re-run TimeSpanEditValueChanged. Dates are copied only when
        /// TimeSpanEditValue is set.
        /// </summary>
        public Teilnahmeverlauf ActiveRegistration { get; set; } //für die GesamtZeiträume

        public bool HasAgreement { get; set; }

        public event GroupChangedEventHandler GroupChanged;
        public delegate void GroupChangedEventHandler(
            object sender,
             EventArgs e);

		public void Clear()
		{
            // LbrAktivTnvIds and _Arbeitszeiten become null, so their getters return false and
            // null. TvUEDict and Leistungen are emptied in place, and the ObservableCollection
            // notifies bound views.
            LbrAktivTnvIds = null;
            _Arbeitszeiten?.Clear();
            _Arbeitszeiten = null;
            TvUEDict.Clear();

            Leistungen.Clear();
		}

		public Dictionary<int, int> TvUEDict = new Dictionary<int, int>();

        public ObservableCollection<LeistungViewModel> Leistungen { get; private set; } = new ObservableCollection<LeistungViewModel>();
		private DevExpress.XtraScheduler.TimeInterval _Period = DevExpress.XtraScheduler.TimeInterval.Empty;
		public DevExpress.XtraScheduler.TimeInterval Period
		{
			get { return _Period; }
			set
			{
				_Period = value;
				Changed("Period");
				// Raised on every assignment, even when the value is unchanged.
				if (PeriodChanged != null)
				{
					PeriodChanged(this, EventArgs.Empty);
				}
			}
		}

		public IEnumerable<object> SelectedLeistungen { get; set; } = new System.Collections.ObjectModel.ObservableCollection<object>();

		protected override bool ChangeTrackingEnabled => false;

        internal bool IsInVisibleGroup(LeistungViewModel Item)
        {
            // An item without a GruppeId is tested with -1, so it counts as visible only if some
            // group has Id -1.
            return Gruppen.Any(x => x.Id == Item.GruppeId.GetValueOrDefault(-1));
        }
    }
}
