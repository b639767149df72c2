using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Caching;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Xml.Serialization;
using DevExpress.Data;
using DevExpress.Xpf.Core.Native;
using Microsoft.EntityFrameworkCore;
using seltania.controlsWPF;
using Raldero.Components.Commands;
using Raldero.Infrastructure.Collections;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;
using Priletra.life.Configurator.Data;
using Priletra.life.Configurator.Models;
using Priletra.life.Configurator.Tools;
using Priletra.life.Configurator.Tools.Conditions;
using Priletra.life.Configurator.Tools.Containers;
using Priletra.life.Content.Orga.Ressourcen.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Array = System.Array;
using SqlDbType = System.Data.SqlDbType;
using UserControl = System.Windows.Controls.UserControl;
using Visible = System.Windows.Visibility;


namespace Priletra.life.Configurator
{
    [XmlRoot(ElementName = "CustomPage"), XmlType("Priletra.common.ViewModelBase")]
    public partial class CustomPageModel : Raldero.Components.UI.ViewModelBase, Tools.IContainerTool, Tools.ITreeViewable,
        Tools.ISupportTable
    {
        /// <summary>
        /// Preset reference value used when creating a new data version.
        /// </summary>
        [XmlIgnore]
        public int? PresetReferenceId;
        private string _TableName;
        [XmlIgnore] [Browsable(false)] public bool IsLoaded;
        [XmlIgnore] [Browsable(false)] public bool IsLayoutLoaded;

        [XmlIgnore] [Browsable(false)] public int? CurrentSubTableEntryID;
        [XmlIgnore] [Browsable(false)] public Tools.TableTool CurrentSubTable;

        
        private string _TableID;
        internal bool IsSaving;
        private bool _IsLoading; // Note: only refresh the UI, don't modify any model data when this is true!!
        internal BasePage View;
        private bool IsTokensInitialized;

        private bool _HasChanges;

        private int _ZeitraumId;

        private IList<ResourceTypeViewModel> _ResourceTypes;
        private PageLayouts _PageLayouts;

        private string _RibbonTitle;
        private string _PageTitle;

        private string _Icon;
        private string _Description;
        private string _Category;

        private DataCategories _DataCategories;
        private bool _IsReadOnly;

        private bool _IsLayoutDirty;
        private string _LayoutXml;
        private string _SettingsXml;
        private CustomPageStates _State;
        private bool _IsStateChanged = false;
        private bool InitialSettingsLoaded;
        private string _InitialSettings;
        private PageConfiguration _DbEntry;
        private LayoutSettings _LayoutSettings;
        private ToolCollection _Tools;
        private string _Filter;
        private DataTable _Data;
        internal EditDialogWindow EditDialog;
        private object _SelectedItem;
        private bool _IsInDesignMode;
        private DataVersion selectedValueVersion;
        private bool _IsDataChanged;
        internal bool IsLoadingPending;
        internal bool IsLoadingPageData;
        private static XmlSerializer XmlSerializer;
        private int viewConditionUpdateDepth;
        private bool viewConditionsPending;

        private string _SoftwareVersion = App.Settings.SoftwareVersion;

        /// <summary>
        /// Das Datum der letzten Änderung
        /// </summary>
        [XmlAttribute, Browsable(false)]
        public DateTime LastModifiedDate { get; set; } = DateTime.Now;

        /// <summary>
        /// Der Nutzer, der als letztes an diesem Datum Änderungen vorgenommen hat
        /// </summary>
        [XmlAttribute, Browsable(false)]
        public string LastModifiedUser { get; set; } = MainModule.ActUser.Acronym;

        /// <summary>
        /// Das Datum der Erstellung
        /// </summary>
        [XmlAttribute, Browsable(false)]
        public DateTime CreatedDate { get; set; } = DateTime.Now;

        /// <summary>
        /// Der Nutzer, von dem diese Seite erstellt wurde
        /// </summary>
        [XmlAttribute, Browsable(false)]
        public string CreateedUser { get; set; } = MainModule.ActUser.Acronym;

        /// <summary>
        /// Die Einstellungen, die für Reportings genutzt werden
        /// </summary>
        private ReportingSettings _ReportingSettings = new ReportingSettings();
        private bool _IsVisible = true;
        private double _MaxWidth = double.PositiveInfinity;
        private GridLength _Width = new GridLength(1, GridUnitType.Star);
        [Browsable(false), XmlIgnore]
        public AdvancedObservableCollection<DataVersion> ValueVersions { get; } = new AdvancedObservableCollection<DataVersion>(c => c.OrderByDescending(i => i.ReferenceDate).ThenByDescending(i => i.ReferencePeriod));

        private HorizontalAlignment _HorizontalAlignment = HorizontalAlignment.Stretch;
        private bool _IsExpanded;
        private string _AppVersion;
        private int _Reihenfolge;
        private string _PageInternalName;
        private string _PageToolTip;
        private bool _UsePreviousData;
        private bool _IsGlobal;
        private string _AvailableFormula;
        private bool _IsPreview;
        private bool _UserCanSaveSettings;
        private string _ReferenceToolId;

        private ObjectCache CurrentDataCache = MemoryCache.Default;
        private readonly Lock viewConditionUpdateLock = new Lock();

        /// <summary>
        /// Die interne TN-ID
        /// </summary>
        [XmlIgnore]
        internal int? PersonId { get; private set; }

        /// <summary>
        /// Das Geburtsdatum des Teilnehmers
        /// </summary>
        [XmlIgnore]
        internal DateTime? PersonBirthday { get; private set; }

        /// <summary>
        /// Die ID der Teilnahme
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public int? TnId
        {
            get
            {
                return GetValue<int?>("TnId");
            }
            private set
            {
                SetValue(value, TnIdChanged, "TnId");
            }
        }

        private void TnIdChanged()
        {
            // Only a non-null TnId is passed on. Clearing the id leaves each tool with its last
            // value.
            if (TnId is int newTnID)
                foreach (var tool in AllTools.OfType<Tools.ITeilnahmeTool>())
                {
                    tool.TnId = newTnID;
                }
        }

        /// <summary>
        /// Die ID des Auftrags
        /// </summary>
        [XmlIgnore]
        internal int AuftragId { get; private set; }

        internal SqlColumn[] TechDatenColumns =
        [
            new SqlColumn(Tool: null, "TechDatenArchiviert", false, "'0'", "BIT"),
            new SqlColumn(Tool: null, "TechDatenGeloescht", false, "'0'", "BIT"),
            new SqlColumn(Tool: null, "TechDatenArchiviertDatum", true, null, "datetime"),
            new SqlColumn(Tool: null, "TechDatenGeloeschtDatum", true, null, "datetime"),
            new SqlColumn(Tool: null, "TechDatenErstelltDatum", false, "GetDate()", "datetime"),
            new SqlColumn(Tool: null, "TechDatenGeaendertDatum", true, null, "datetime"),
            new SqlColumn(Tool: null, "TechDatenArchiviertUser", true, null, "NVARCHAR(4)", 4),
            new SqlColumn(Tool: null, "TechDatenGeloeschtUser", true, null, "NVARCHAR(4)", 4),
            new SqlColumn(Tool: null, "TechDatenErstelltUser", false, "'SYS'", "NVARCHAR(4)", 4),
            new SqlColumn(Tool: null, "TechDatenGeaendertUser", true, null, "NVARCHAR(4)", 4),
        ];

        private SqlDbType[] SqlGetDateCompatibleDbTypes =
        [
            SqlDbType.DateTime2,
            SqlDbType.DateTime,
            SqlDbType.Date,
            SqlDbType.Time,
        ];

        [XmlIgnore]
        internal List<int> TnIds { get; private set; } = new List<int>();

        [XmlIgnore]
        private Lock IdLock = new Lock();

        public CustomPageModel()
        {
            PropertyChanged += CustomPageModel_PropertyChanged;
            // The theme event is weak, so this subscription does not keep the page alive.
            CommonThemeHelper.ApplicationThemeChangedWeakEvent += ThemeChanged;
            ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
        }

        public CustomPageModel(RibbonGroup Parent, bool InDesignMode) : this()
        {
            this.Parent = Parent;
            _IsInDesignMode = InDesignMode;
        }

        public CustomPageModel(string TableID, bool InDesignMode) : this()
        {
            Parent = null;
            this.TableID = TableID;
            // A page made from a TableID has no ribbon parent and is always treated as a subpage.
            IsSubPage = true;
            _IsInDesignMode = InDesignMode;
        }

        internal CustomPageModel(PageConfiguration PageConfig, bool InDesignMode) : this()
        {
            _IsInDesignMode = InDesignMode;
            DbEntry = PageConfig;
        }

        public override string ToString() => $"{PageTitle} ({TableID})";

        /// <summary>
        /// Die <see cref="ICommand"/> für die Kontexmenü-Aktionen
        /// </summary>
        [Browsable(false)]
        public RelayCommand<string> ActionCommand { get; }

        /// <summary>
        /// Any other argument throws. Only the two action names below are valid.
        /// </summary>
        private bool ActionCommandCanExecute(string Arg) => Arg ==
            "DataNewDuplicate" ? SelectedValueVersion != null :
            Arg == "DataNewApplyDefaultValues" ? true : throw new ArgumentOutOfRangeException(nameof(Arg), Arg, null);
        private void ActionCommandExecuted(string Arg)
        {
            switch (Arg)
            {
                case "DataNewDuplicate":
                    CreateNewDataVersion(SelectedValueVersion);
                    break;
                case "DataNewApplyDefaultValues":
                    CreateNewDataVersion();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Create a new data version and set it as current
        /// </summary>
        /// <param name="templateVersion">Existing tenplate data version to use for initialization or <c>null</c> for newly initializing</param>
        /// <param name="silent">If set to <c>true</c> certain messages won't be shown</param>
        internal void CreateNewDataVersion(DataVersion templateVersion = null, bool silent = false)
        {
            // While this scope is open, rebuilding the view conditions is put off. Any early
            // return inside it still ends the scope through using.
            using (BeginViewConditionUpdate())// Rebuild conditions AFTER the method is done, this improves performance
            {
                var row = new DataRow(Data);

                // Prepare reference value
                object newRef = PresetReferenceId ?? (object)DateTime.Now.Date;
                if (HasReferenceTool && ReferenceTool is TimespanTool)
                {
                    // Compute next usable timespan as the new reference, so existing ones dont't get overwritten
                    newRef = GetNextProbablyPeriod(ValueVersions.Select(x => x.ReferencePeriod));
                }

                // Check if data version already exists
                if (ValueVersions.Any(x => Equals(x.Reference, newRef)))
                {
                    if (silent == false)
                    {
                        // ReferenceTool is used here even when HasReferenceTool is false. That
                        // case is reached only with silent false.
                        Raldero.Components.Dialogs.Msg.Show(PageTitle, "Version bereits vorhanden", ReferenceTool.DisplayDuplicateWarning);
                    }
                    return;
                }

                // Copy the data from existing data version because we hate empty forms
                if (templateVersion != null)
                {
                    row.CopyFrom(templateVersion.Row);
                }

                // Apply reference value if container pattern is used
                if (HasReferenceTool)
                {
                    row[ReferenceTool].DataBaseValue = newRef;

                    // The row has to be in Data before the version wraps it and before
                    // SaveUserData runs.
                    Data.Rows.Add(row);

                    // Create the actual data version
                    var newVersion = new DataVersion(newRef, row) { IsAdded = true };
                    ValueVersions.Add(newVersion);

                    PersistCurrentDataVersion(newVersion);

                    //Insert this version into database
                    var newID = CurrentID;
                    CurrentID = null;
                    SaveUserData();
                    if (newID != null)
                    {
                        CurrentID = newID;
                    }

                    // Apply this new version => new data version is now the selected one
                    SelectedValueVersion = newVersion;

                    // initialize new fields with their default value (if any specified via generators)
                    if (templateVersion == null)
                    {
                        ApplyDefaultValues();
                    }

                    // At this point the newly created value version might have become the active one
                    ReferenceTool.Value = newRef;
                }
                else
                {
                    // When there is no reference tool, there can only be an undated single view of data.
                    // Assume new record and create a new datasest based on template dataset.
                    Data.Rows.Add(row);

                    ApplyDataVersion(null);

                    // CurrentID is cleared after ApplyDataVersion, so the undated row counts as a
                    // new record.
                    CurrentID = null;
                }
            }
        }

        /// <summary>
        /// Proposes the next period after the latest existing one that does not collide with any
        /// given period. Null entries and periods with neither bound are ignored. Returns an
        /// open-ended period starting today when nothing usable is left.
        /// </summary>
        private ZeitraumType GetNextProbablyPeriod(IEnumerable<ZeitraumType> givenPeriods)
        {
            var periods = (givenPeriods ?? Enumerable.Empty<ZeitraumType>())
                .Where(p => p != null && (p.Von is not null || p.Bis is not null))
                .OrderBy(p => p)
                .ToList();

            const int MaxTries = 500;

            if (periods.Count == 0)
            {
                var start = DateTime.Now.Date;
                return new ZeitraumType(start, null);
            }

            var lastPeriod = periods[periods.Count - 1];

            // The mode is chosen from the history of closed periods, so one odd last period does
            // not change the pattern. Example: two full months and one full year give FullMonth.
            // A pattern is only taken when the last period has the bounds it builds on.
            var mode = DetectMode(periods, lastPeriod);

            int step = 1; // wie viele Schritte vorwärts

            // Every candidate is built from the last period plus step units. Only step grows on a
            // collision, so candidates move forward from the same base and do not drift.
            var candidate = BuildCandidate(lastPeriod, mode, step);

            // wenn exakt so ein Zeitraum schon existiert → weiter nach vorn schieben
            while (periods.Any(p => p == candidate))
            {
                step++;
                candidate = BuildCandidate(lastPeriod, mode, step);

                // MaxTries caps the loop at 500 steps. After that the search switches to
                // single-day periods starting the day after the last period's end, or its start,
                // or today.
                if (step > MaxTries)
                {
                    // emergency fallback → eindeutiges neues Datum nach vorn schieben
                    var baseDate = lastPeriod.Bis ?? lastPeriod.Von ?? DateTime.Now;
                    var junk = baseDate.Date.AddDays(1);   // irgendetwas Neues
                    candidate = new ZeitraumType(junk, junk);

                    // This inner loop ends because only a finite number of periods can occupy
                    // single days.
                    while (periods.Any(p => p == candidate))
                    {
                        junk = junk.AddDays(1);
                        candidate = new ZeitraumType(junk, junk);
                    }
                    break;
                }
            }

            return candidate;


            // ---------- Lokale Funktionen ----------

            PeriodMode DetectMode(List<ZeitraumType> allPeriods, ZeitraumType lastPeriod)
            {
                // nur vollständige und gültige Zeiträume auswerten
                var clean = allPeriods.Where(p => p.Von.HasValue && p.Bis.HasValue && p.Von.Value <= p.Bis.Value).ToList();

                // historische Muster herausfinden → was wurde am häufigsten benutzt?
                if (clean.Count > 0 && lastPeriod.Von is not null)
                {
                    // Only periods with both bounds and Von <= Bis are counted here, so the ! on
                    // Von and Bis in the helper functions cannot fail.
                    int monthCount = clean.Count(IsFullMonth);
                    int yearCount = clean.Count(IsFullYear);
                    int weekCount = clean.Count(IsFullWeek);

                    // dominante Art, wie der User bisher arbeitet
                    if (monthCount > 0 && monthCount >= yearCount && monthCount >= weekCount)
                        return PeriodMode.FullMonth;
                    if (yearCount > 0 && yearCount >= monthCount && yearCount >= weekCount)
                        return PeriodMode.FullYear;
                    if (weekCount > 0 && lastPeriod.Bis is not null)
                        return PeriodMode.FullWeek;
                }

                // fallback: nach letztem Zeitraum entscheiden
                if (lastPeriod.Von is not null && lastPeriod.Bis is not null)
                    return PeriodMode.FixedLengthClosed;
                if (lastPeriod.Von is not null)
                    return PeriodMode.OpenEnd;
                if (lastPeriod.Bis is not null)
                    return PeriodMode.OpenStart;

                return PeriodMode.Unknown;
            }

            ZeitraumType BuildCandidate(ZeitraumType lastPeriod, PeriodMode mode, int step)
            {
                switch (mode)
                {
                    // Day 1 of the base month is used so AddMonths never clamps. Example: Von 31
                    // Jan plus one step gives 1 Mar to 31 Mar for step 2, and 1 Feb to 28 or 29
                    // Feb for step 1.
                    case PeriodMode.FullMonth:
                        {
                            // Basis: Monat des Von
                            var firstOfOldMonth = new DateTime(lastPeriod.Von.Value.Year, lastPeriod.Von.Value.Month, 1);
                            var newStart = firstOfOldMonth.AddMonths(step);
                            var newEnd = new DateTime(newStart.Year, newStart.Month, DateTime.DaysInMonth(newStart.Year, newStart.Month));
                            return new ZeitraumType(newStart, newEnd);
                        }

                    // This always yields a whole calendar year, even if the last period only
                    // started inside its year.
                    case PeriodMode.FullYear:
                        {
                            // Basis: Kalenderjahr des Von
                            int baseYear = lastPeriod.Von.Value.Year;
                            int newYear = baseYear + step;

                            return new ZeitraumType(
                                new DateTime(newYear, 1, 1),
                                new DateTime(newYear, 12, 31)
                            );
                        }

                    // FullWeek means any closed seven-day span, not a calendar week. It is shifted
                    // in whole multiples of 7 days, so the weekday it starts on is kept.
                    case PeriodMode.FullWeek:
                        {
                            // verschoben exakt 7 Tage weiter
                            return new ZeitraumType(
                                lastPeriod.Von.Value.AddDays(7 * step),
                                lastPeriod.Bis.Value.AddDays(7 * step)
                            );
                        }

                    // The length includes both ends. Example: 1 to 10 Mar is 10 days, so step 1
                    // gives 11 to 20 Mar. Math.Max keeps the shift at least one day even though
                    // inverted periods can reach this path.
                    case PeriodMode.FixedLengthClosed:
                        {
                            // Dauer des letzten Zeitraums merken
                            int dayCount = Math.Max(1, (lastPeriod.Bis.Value.Date - lastPeriod.Von.Value.Date).Days + 1);

                            return new ZeitraumType(
                                lastPeriod.Von.Value.AddDays(dayCount * step),
                                lastPeriod.Bis.Value.AddDays(dayCount * step)
                            );
                        }

                    // The start moves by whole months. AddMonths clamps to the month's end, so 31
                    // Jan becomes 28 or 29 Feb.
                    case PeriodMode.OpenEnd:
                        {
                            // Offene Zeiträume laufen weider
                            return new ZeitraumType(
                                lastPeriod.Von.Value.AddMonths(step),    // wie monatsweise typische Nutzung
                                null
                            );
                        }

                    case PeriodMode.OpenStart:
                        {
                            return new ZeitraumType(
                                null,
                                lastPeriod.Bis.Value.AddMonths(step)
                            );
                        }

                    // Unknown mode cannot be reached from the filtered list, which always has at
                    // least one bound. For step 1 this gives today as a single day.
                    default:
                        {
                            // letzter Fallback
                            var junk = DateTime.Now.Date.AddDays(step - 1);
                            return new ZeitraumType(junk, junk);
                        }

                }
            }

            bool IsFullMonth(ZeitraumType p)
            {
                var s = p.Von!.Value.Date;
                var e = p.Bis!.Value.Date;
                // A full month must start on day 1 and end on the month's last day. Example: 1 to
                // 30 Apr qualifies, 1 to 29 Apr does not.
                if (s.Day != 1) return false;
                var monthEnd = new DateTime(s.Year, s.Month, DateTime.DaysInMonth(s.Year, s.Month));
                return e == monthEnd;
            }

            bool IsFullYear(ZeitraumType p)
            {
                var s = p.Von!.Value.Date;
                var e = p.Bis!.Value.Date;
                return s.Month == 1 && s.Day == 1 &&
                       e.Month == 12 && e.Day == 31 &&
                       s.Year == e.Year;
            }

            bool IsFullWeek(ZeitraumType p)
            {
                // hier nehmen wir "exakt sieben Tage"
                var s = p.Von!.Value.Date;
                var e = p.Bis!.Value.Date;
                // The end date is inclusive, so a difference of 6 days means exactly seven days.
                return (e - s).Days == 6;
            }
        }

        /// <summary>
        /// Der Tabellenname wird intern und im Reportdesigner verwendet.
        /// Er sollte so gewählt werden, dass erkennbar ist, welche Daten genau enthalten sind.
        /// Der Name muss eindeutig sein und darf nicht auf "ID" enden.
        /// Weiterhin darf er keine Leer- und Sonderzeichen beinhalten und sollte nicht mehr geändert werden.
        /// </summary>
        [DisplayName("Interner Tabellenname")]
        [Category("Technisch")]
        [Description(
            "Der Tabellenname wird intern und im Reportdesigner verwendet. " +
            "Er sollte so gewählt werden, dass erkennbar ist, welche Daten genau enthalten sind. " +
            "Der Name muss eindeutig sein und darf nicht auf \"ID\" enden. " +
            "Weiterhin darf er keine Leer- und Sonderzeichen beinhalten und sollte nicht mehr geändert werden.")]
        [System.ComponentModel.DataAnnotations.Required]
        public string TableName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_TableName))
                {
                    // The name is built lazily from RibbonTitle and then stored, so later title
                    // changes do not alter it. It is null when RibbonTitle is null.
                    _TableName = RibbonTitle?.AsVariableName(true, false, true);
                }
                return _TableName;
            }
            set
            {
                // The check runs on the sanitized name, so input made only of characters that get
                // removed is rejected. A null value would fail in AsVariableName, not here.
                if (string.IsNullOrWhiteSpace(value.AsVariableName(true, false, true)))
                {
                    throw new ArgumentException("Der Tabellenname darf nicht leer sein.");
                }
                _TableName = value.AsVariableName(true, false, true);
                Changed(nameof(TableName));
            }
        }

        [Browsable(false), XmlIgnore]
        public UIElement UiInstance { get; set; }

        /// <summary>
        /// In diesem Fall ist <see cref="CurrentID"/> nicht <see langword="null"/>. Eine <see cref="CustomPageModel"/> kann sowohl Untertabelle als auch Hauptseite sein.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public int? CurrentID { get; set; }

        /// <summary>
        /// Wird verwendet, wenn ein Untertabelle nur eine Ansicht eines Haupteintrages in der eigentlichen Datenbanktabelle ist.
        /// Wenn alle Teilnahmefragen <c>false</c> ergeben und es keine und es nur eine Untertabelle gibt, wird die komplette Tabelle als Untertabelle angesehen.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public bool IsSubPage { get; private set; }

        [Category("Technisch")]
        [DisplayName("Interne ID")]
        [Description("Diese ID identifiziert diese Seite eindeutig. Sie wird automatisch festgelegt und kann nicht geändert werden.")]
        [ReadOnly(true), XmlIgnore]
        public string TableID
        {
            // The id is created on first read as 32 hex digits without dashes and then kept. It is
            // XmlIgnore, so it is not saved with the page.
            get => _TableID ??= Guid.NewGuid().ToString().Replace("-", "");
            set
            {
                if (_TableID != value)
                {
                    _TableID = value;
                    Changed(nameof(TableID));
                }
            }
        }

        internal bool IsLoading
        {
            get => _IsLoading;
            set
            {
                // The value is stored and raised even when it has not changed, so image tools are
                // notified on every assignment.
                _IsLoading = value;
                Changed(nameof(IsLoading));
                this.NotifyAllTools<Tools.ImageTool>(this, NotifyImageTool);
            }
        }

        /// <summary>
        /// Der Speicherungsmodus von <see cref="CustomPageModel"/>-Objekten
        /// </summary>
        [Browsable(false)]
        public CustomPageSaveModes SaveMode { get; set; }

        /// <summary>
        /// Den tatsächlichen Anzeigebezeichner von <see cref="PageTitle"/> aus holen
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public string NodeCaption => !string.IsNullOrEmpty(RibbonTitle) ? RibbonTitle : PageTitle;

        [XmlIgnore]
        [Browsable(false)]
        public DataTemplate NodeImage => string.IsNullOrEmpty(Icon) ? ConfiguratorPageViewModel.GetIcon("page").Value.Item2 : (ConfiguratorPageViewModel.GetIcon(Icon).Value ?? ConfiguratorPageViewModel.GetIcon("page").Value).Item2;
    }
}
