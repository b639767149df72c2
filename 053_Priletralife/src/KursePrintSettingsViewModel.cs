namespace Priletra.life
{
    using Raldero.Components.Extensions;
    using Priletra.life.data.ValueTypeClasses;
    using System.Windows;

    /// <summary>
    /// Class KursePrintSettingsViewModel.
    /// </summary>
    public class KursePrintSettingsViewModel : Raldero.Components.UI.ViewModelBase
    {
        /// <summary>
        /// The course view model supplies the log view mode and the selected calendar week.
        /// </summary>
        private readonly KursViewModel Parent;

        /// <summary>
        /// Initializes a new instance of the <see cref="KursePrintSettingsViewModel" /> class.
        /// </summary>
        /// <param name="Parent">The parent.</param>
        public KursePrintSettingsViewModel(KursViewModel Parent)
        {
            this.Parent = Parent;
        }

        /// <summary>
        /// Initializes the print period from the selected calendar week.
        /// </summary>
        public void Initialize()
        {
            // For Day and Week view the print period is taken from the selected calendar week. In
            // any other mode Zeitraum keeps its previous value, which may be null on first use.
            if (this.Parent.KursbuchViewMode == KursbuchViewModes.Day | (int)this.Parent.KursbuchViewMode == (int)KursbuchViewModes.CalendarWeek)
            {
                this.Zeitraum = new ZeitraumType(this.Parent.SelectedKalenderwoche.From, this.Parent.SelectedKalenderwoche.To);
            }
        }

        /// <value>The enhanced visibility.</value>
        public System.Windows.Visibility EnhancedVisibility
        {
            get
            {
                // Visibility follows EnhancedReport only.
                return this.EnhancedReport.ToVisibility();
            }
        }

        /// <summary>
        /// Gets or sets the zeitraum.
        /// </summary>
        /// <value>The zeitraum.</value>
        public ZeitraumType Zeitraum
        {
            get { return _Zeitraum; }
            set
            {
                _Zeitraum = value;
                this.Changed("Zeitraum");
            }
        }

        private ZeitraumType _Zeitraum;

        /// <summary>
        /// Gets or sets a value indicating whether [enhanced report].
        /// </summary>
        /// <value><c>true</c> if [enhanced report]; otherwise, <c>false</c>.</value>
        public bool EnhancedReport
        {
            get { return this._EnhancedReport; }
            set
            {
                this._EnhancedReport = value;
                this.Changed("EnhancedReport");
                // The visibility depends on this flag, so bound views must be told to re-read it.
                this.Changed("EnhancedVisibility");
            }
        }

        private bool _EnhancedReport;

        /// <summary>
        /// Gets or sets a value indicating whether [standard report].
        /// </summary>
        /// <value><c>true</c> if [standard report]; otherwise, <c>false</c>.</value>
        public bool StandardReport
        {
            get { return this._StandardReport; }
            set
            {
                this._StandardReport = value;
                this.Changed("StandardReport");
                // Raised here as well so the visibility is re-read whenever either report option
                // is toggled.
                this.Changed("EnhancedVisibility");
            }
        }

        /// <summary>
        /// The standard report is the default choice. The enhanced one starts off.
        /// </summary>
        private bool _StandardReport = true;

        /// <summary>
        /// Gets or sets a value indicating whether [preview].
        /// </summary>
        /// <value><c>true</c> if [preview]; otherwise, <c>false</c>.</value>
        public bool Preview { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [design].
        /// </summary>
        /// <value><c>true</c> if [design]; otherwise, <c>false</c>.</value>
        public bool Design { get; set; }

        /// <summary>
        /// Gets or sets the min rows per day.
        /// </summary>
        /// <value>The min rows per day.</value>
        public int MinRowsPerDay
        {
            get { return _MinRowsPerDay; }
            set { _MinRowsPerDay = value; this.Changed("MinRowsPerDay"); }
        }

        /// <summary>
        /// Default minimum number of log rows per day in the enhanced report. Days with fewer
        /// entries are padded with blank rows up to this number.
        /// </summary>
        private int _MinRowsPerDay = 4;
        /// <summary>
        /// Gets or sets a value indicating whether [print weekend].
        /// </summary>
        /// <value><c>true</c> if [print weekend]; otherwise, <c>false</c>.</value>
        public bool PrintWeekend
        {
            get { return _PrintWeekend; }
            set { _PrintWeekend = value; this.Changed("PrintWeekend"); }
        }

        private bool _PrintWeekend;

        /// <summary>
        /// These print options are not tracked as changes, so editing them never marks the course
        /// as modified.
        /// </summary>
        protected override bool ChangeTrackingEnabled
        {
            get { return false; }
        }
    }
}
