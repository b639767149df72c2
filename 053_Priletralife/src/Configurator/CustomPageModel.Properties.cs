/*
 * Holds the bindable properties of a configurator page, where most setters store a backing field
 * and then call Changed for the property and for the properties derived from it, such as
 * visibilities, edit flags and the settings name. DataCategory drives the others: it can force the
 * table layout, decides which ID property may be set, and selects the ID that PersonListProfileID
 * or RessourcenArtId decode from PageDescription. PageTitle can carry over into RibbonTitle, and
 * PageInternalName falls back to a name derived from the titles. LayoutSettings and Tools are
 * created on first read. Set DataCategory before assigning either of those two IDs, because their
 * setters throw in any other category.
 */
#nullable disable

using System;
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Models;
using Raldero.Types.Enums;
using Priletra.common.Enums.Personen;
using Priletra.life.Configurator.Models;
using Priletra.life.Configurator.Tools;
using Priletra.life.Configurator.Tools.OtherElements;
using Priletra.life.Configurator.Tools.TableNodes;
using Priletra.life.Configurator.Tools.TableNodes.Columns;
using Priletra.life.Configurator.Tools.TableNodes.Columns.ColumnTools;
using Priletra.life.Configurator.Tools.TableNodes.DelegatedPageNode;
using Priletra.life.Configurator.ViewModels;
using Priletra.life.Content.ModuleHelpers.Reporting;
using Priletra.life.Content.Orga.Ressourcen.ViewModels;
using Priletra.life.Core.Repositories;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Fachwerte.Models.Personenliste;
using Priletra.life.Managers.Permissions;
using Priletra.life.Model;
using Priletra.life.ViewModels;
using Priletra.life.ViewModels.Kunden;
using Priletra.life.Types.UIExtensions;

namespace Priletra.life.Configurator
{
    public partial class CustomPageModel : ViewModelBase, IContainerTool, ITreeViewable, ISupportTable
    {
        #region Properties

        /// <summary>
        /// Unlike most setters here, this one calls Changed even when the value is the same.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public bool IsExpanded { get => _IsExpanded; set { _IsExpanded = value; Changed(nameof(IsExpanded)); } }

        /// <summary>
        /// Speichert die Version, in der diese Seite erstellt wurde.
        /// </summary>
        [XmlAttribute, Browsable(false)]
        public string AppVersion
        {
            get { return _AppVersion; }
            set { if (_AppVersion != value) { _AppVersion = value; Changed(nameof(AppVersion)); } }
        }

        /// <summary>
        /// Gets/sets the sort order which is respected when generating the page collection instance of the
        /// actual configurator page (model). Applies to the view, not the data base (DB).
        /// </summary>
        [Category("Allgemein"),
         DisplayName("Reihenfolge"),
         Description("Gibt die Sortierreihenfolge der Seiten in der Menübandgruppe vor."),
         DefaultValue(0)]
        public int Reihenfolge
        {
            get { return _Reihenfolge; }
            set { _Reihenfolge = value; Changed(nameof(Reihenfolge)); }
        }

        /// <summary>
        /// Gets/sets the title to be displayed in the ribbon.
        /// If a page title is set and a ribbon title has not yet been specified,
        /// the page title will be also set as final ribbon title for this page.
        /// </summary>
        [Category("Allgemein"), DisplayName("Titel im Menüband"),
         Description("Geben Sie hier den Namen ein, der für diese Seite im Menüband verwendet werden soll. " +
                     "Der Name sollte nicht allzu lang sein.")]
        public string RibbonTitle
        {
            get { return _RibbonTitle; }
            set
            {
                // Only a real change is signalled, and TableName is signalled along with
                // RibbonTitle.
                if (_RibbonTitle != value)
                {
                    _RibbonTitle = value;
                    Changed(nameof(RibbonTitle));
                    Changed(nameof(TableName));
                }
            }
        }

        [Category("Allgemein"), DisplayName("Seitentitel"),
         Description("Geben Sie hier den Namen ein, der für diese Seite in der Navigationsleiste (Registerkarte) verwendet werden soll.")]
        public string PageTitle
        {
            get { return _PageTitle; }
            set
            {
                // The ribbon title follows the page title while it is empty or still equal to the
                // old page title, which is compared before _PageTitle is overwritten. Example:
                // page "A" and ribbon "A", then set page "B", and the ribbon becomes "B". With
                // ribbon "X" and page "A", setting page "B" leaves the ribbon at "X".
                if (String.IsNullOrWhiteSpace(RibbonTitle) || _RibbonTitle == _PageTitle)
                    RibbonTitle = value;
                if (_PageTitle != value)
                {
                    _PageTitle = value;
                    Changed(nameof(PageTitle));
                }
            }
        }

        /// <summary>
        /// Gets/sets the internal name. Defaults to the page title with all special characters removed.
        /// </summary>
        [Category("Allgemein"), DisplayName("Seitenname"),
         Description("Geben Sie hier den Namen ein, der für diese Seite als interner (Variablen-)Name verwendet wird, wie z.B. in Platzhaltern.")]
        public string PageInternalName
        {
            // The getter falls back to the page title, or else the ribbon title, passed through
            // AsVariableName, without storing that fallback.
            get { return !string.IsNullOrWhiteSpace(_PageInternalName) ? _PageInternalName : (_PageTitle ?? _RibbonTitle).AsVariableName(); }
            // An empty value is replaced by the derived name. The stored value and the comparison
            // both use the AsVariableName form, so assigning a raw name that normalises to the
            // current one signals nothing.
            set { if (string.IsNullOrWhiteSpace(value)) value = (_PageTitle ?? _RibbonTitle)?.AsVariableName(); if (_PageInternalName != (value?.AsVariableName())) { _PageInternalName = value?.AsVariableName(); Changed(nameof(PageInternalName)); } }
        }


        [XmlIgnore, Browsable(false)]
        public string PageDescription
        {
            get { return _Description; }
            // PageDescription also stores the ID properties as text, so a change also signals
            // whichever ID property belongs to the current DataCategory.
            set { if (_Description != value) { _Description = value; Changed(nameof(PageDescription)); if (DataCategory == DataCategories.PersonenListeProfil) Changed(nameof(PersonListProfileID)); if (DataCategory == DataCategories.Ressourcenart) Changed(nameof(RessourcenArtId)); } }
        }

        /// <summary>
        /// Tooltip shown in ribbon when mouse pointer hovers over the page button.
        /// </summary>
        [Category("Allgemein"), DisplayName("Seiten-Tooltipp im Menüband"),
         Description("Dieser Hinweistext wird dem Benutzer angezeigt, wenn er den Mauszeiger im Menüband über die Schaltfläche bewegt.")]
        [PropertyEditor("MemoTemplate")]
        public string PageToolTip
        {
            get { return _PageToolTip; }
            set { if (_PageToolTip != value) { _PageToolTip = value; Changed(nameof(PageToolTip)); } }
        }
        /// <summary>
        /// Gets/sets the kind of data stored on this page.
        /// </summary>
        [Category("Daten"), DisplayName("Enthaltene Daten"),
         Description("Geben Sie hier an, welche Art von Daten auf dieser Seite gespeichert werden. Nach der Veröffentlichung kann diese Eigenschaft nicht mehr geändert werden.")]
        [ReadOnly(false), RefreshProperties(RefreshProperties.All)]
        [PropertyEditor("DataCategoryTemplate")]
        public DataCategories DataCategory
        {
            get { return _DataCategories; }
            set
            {
                if (_DataCategories != value)
                {
                    _DataCategories = value;
                    // Categories in ForceTableLayoutCategories switch the layout to Tabelle.
                    // Leaving such a category later does not switch the layout back.
                    if (ForceTableLayoutCategories.Contains(_DataCategories)) PageLayout = PageLayouts.Tabelle;
                    // PersonListProfileID is marked read-only for every category except
                    // PersonenListeProfil.
                    ChangeReadOnly(nameof(PersonListProfileID), _DataCategories != DataCategories.PersonenListeProfil);
                    Changed(nameof(DataCategory)); Changed(nameof(PersonListProfileVisibility)); Changed(nameof(SeitenlayoutVisibility)); Changed(nameof(MandantenVisibility));
                    Changed(nameof(RessourcenartVisibility)); Changed(nameof(EigeneSeiteVisibility));
                    Changed(nameof(IsPagelayoutEditable));
                }
            }
        }

        [Category("Daten"), DisplayName("Vorangegangene Tn berücksichtigen"),
         Description("Geben Sie hier an, ob Dokumentationsdaten von vorangegangenen Teilnahmen in Folgeteilnahmen verfügbar sein sollen. " +
                     "Dies hat nur Auswirkung, wenn \"Enthaltene Daten\" \"Teilnahmedaten\" oder \"Fall-Dokumentationsdaten\" sind und das \"Layout\" das \"Tabellenlayout\" ist.")]
        [DefaultValue(false)]
        public bool UsePreviousData
        {
            get { return _UsePreviousData; }
            set { if (_UsePreviousData != value) { _UsePreviousData = value; Changed(nameof(UsePreviousData)); } }
        }


        /// <summary>
        /// Resource types are loaded by the first read and cached in _ResourceTypes. Later reads
        /// return the same list and do not reload it.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public IList<ResourceTypeViewModel> Ressourcenarten => _ResourceTypes ?? (_ResourceTypes = GetRessourcenarten());

        [XmlIgnore, Browsable(false)]
        public Visibility PersonListProfileVisibility => (DataCategory == DataCategories.PersonenListeProfil).ToVisibility();

        /// <summary>
        /// The page layout and client selectors share one rule: they are hidden only for the
        /// Ressourcenart category.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public Visibility SeitenlayoutVisibility => (DataCategory != DataCategories.Ressourcenart).ToVisibility();
        [XmlIgnore, Browsable(false)]
        public Visibility MandantenVisibility => (DataCategory != DataCategories.Ressourcenart).ToVisibility();
        [XmlIgnore, Browsable(false)]
        public Visibility RessourcenartVisibility => (DataCategory == DataCategories.Ressourcenart).ToVisibility();
        [XmlIgnore, Browsable(false)]
        public Visibility EigeneSeiteVisibility => (DataCategory == DataCategories.EigeneSeite).ToVisibility();


        [Category("Daten"),
         DisplayName("Listenprofil-ID"),
         Description("Dies ist die interne ID des gewählten Listenprofils. Diese kann nur geändert werden, wenn als Datenherkunft die Personenliste ausgewählt wurde."),
         PropertyEditor("PersonListProfileIdTemplate")]
        [ReadOnly(false), RefreshProperties(RefreshProperties.None)]
        [XmlIgnore]
        public int? PersonListProfileID
        {
            // A number comes back only in the PersonenListeProfil category with a numeric
            // PageDescription. Example: description "42" gives 42, and "abc" gives null. Any other
            // category gives null even if the description is "42".
            get => DataCategory == DataCategories.PersonenListeProfil && !string.IsNullOrEmpty(PageDescription) && PageDescription.IsNumeric() ? int.Parse(PageDescription) : null;
            set
            {
                // The category is checked first, so DataCategory must already be
                // PersonenListeProfil before this ID is assigned.
                if (DataCategory != DataCategories.PersonenListeProfil) throw new InvalidOperationException("Setting PersonListProfileID is only allowed in data category 'PersonenListeProfil'.");
                PageDescription = value?.ToString();
                // NotifyForToolChanges is skipped while IsLoading is true, so assignments made
                // during loading do not trigger it.
                if (!IsLoading)
                    NotifyForToolChanges();
                Changed(nameof(PersonListProfileID));
            }
        }

        [Category("Daten"),
         DisplayName("Ressourcenart"),
         Description("Dies ist die interne ID des gewählten Ressourcenart. Diese kann nur geändert werden, wenn als Datenherkunft die Ressourcenart ausgewählt wurde."),
         PropertyEditor("RessourcenartIdTemplate")]
        [ReadOnly(false), RefreshProperties(RefreshProperties.None)]
        [XmlIgnore]
        public int? RessourcenArtId
        {
            // Decodes the same PageDescription text as PersonListProfileID, but only in the
            // Ressourcenart category. For example, "7" gives 7, while a non-numeric or empty
            // description gives null.
            get => DataCategory == DataCategories.Ressourcenart && !string.IsNullOrEmpty(PageDescription) && PageDescription.IsNumeric() ? int.Parse(PageDescription) : null;
            set
            {
                // The setter throws outside the Ressourcenart category, so set DataCategory first.
                if (DataCategory != DataCategories.Ressourcenart) throw new InvalidOperationException("Setting RessourcenArtId is only allowed in data category 'Ressourcenart'.");
                PageDescription = value?.ToString();
                if (!IsLoading)
                    NotifyForToolChanges();
                Changed(nameof(RessourcenArtId));
            }
        }

        [Category("Daten"),
         DisplayName("Seiten-Id"),
         Description("Dies ist die interne ID der gewählten Seite. Diese kann nur geändert werden, wenn als Datenherkunft die 'Eigene Seite' ausgewählt wurde."),
         ReadOnly(false), RefreshProperties(RefreshProperties.None)]
        public Guid? CustomPageId
        {
            // Unlike the other two IDs, this value is kept through GetValue/SetValue rather than
            // in PageDescription, and its setter does not check DataCategory.
            get => GetValue<Guid?>();
            set => SetValue(value, CustomPageIdChanged);
        }

        /// <summary>
        /// This callback is passed to SetValue for CustomPageId. It calls NotifyForToolChanges only
        /// when the page is not loading.
        /// </summary>
        private void CustomPageIdChanged()
        {
            if (!IsLoading)
                NotifyForToolChanges();
        }

        /// <summary>
        /// The layout can be edited for every category that is not in NoPageDesCategories.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public bool IsPagelayoutEditable => !NoPageDesCategories.Contains(DataCategory);
        /// <summary>
        /// The explicit interface member forwards to PageLayout, and GetPageLayout reads it back
        /// through the interface, so both return the same value.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        PageLayouts IContainerTool.PageLayout => PageLayout;
        [XmlIgnore, Browsable(false)]
        public PageLayouts GetPageLayout => ((IContainerTool)this).PageLayout;

        [Category("Darstellung"), DisplayName("Layout"), Description("Gibt an, wie die Seite aussehen soll. Im Formularlayout kann genau ein Datensatz gespeichert werden, in Tabellen beliebig viele. Im Tabellenlayout können Sie Anpassungen am Tabellendesign in der Seitenvorschau vornehmen und als Voreinstellung speichern.")]
        public PageLayouts PageLayout
        {
            get { return _PageLayouts; }
            // LayoutSettings is signalled as well, because its getter swaps the settings object to
            // match the new layout on its next read.
            set { if (_PageLayouts != value) { _PageLayouts = value; Changed(nameof(LayoutSettings)); Changed(nameof(PageLayout)); Changed(nameof(TableDesignNoteVisibility)); } }
        }

        [Category("Auswertung, Formulare und Ausgabe"), DisplayName("Einstellungen"), Description("Dies sind Eigenschaften, die sich auf das Auswertungssystem, also das Füllen von Formularen, die Ausgabe und den Druck betreffen."),
         ReadOnly(true), TypeConverter(typeof(ExpandableObjectConverter))]
        public ReportingSettings ReportingSettings
        {
            get => _ReportingSettings;
            set
            {
                if (_ReportingSettings != value)
                {
                    // The handler is removed from the old Templates collection before the
                    // reference is replaced. Otherwise changes to the old collection would keep
                    // calling NotifyForToolChanges.
                    if (_ReportingSettings != null) _ReportingSettings.Templates.CollectionChanged -= ReportingSettingsTemplatesCollectionChanged;

                    _ReportingSettings = value;
                    if (_ReportingSettings != null) _ReportingSettings.Templates.CollectionChanged += ReportingSettingsTemplatesCollectionChanged;
                    // After a change, PageLayout and TableDesignNoteVisibility are signalled, not
                    // ReportingSettings itself.
                    Changed(nameof(PageLayout)); Changed(nameof(TableDesignNoteVisibility));
                }
            }
        }

        /// <summary>
        /// Every change to the templates collection calls NotifyForToolChanges, with no IsLoading
        /// check, unlike the ID setters.
        /// </summary>
        private void ReportingSettingsTemplatesCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            NotifyForToolChanges();
        }

        [Category("Auswertung, Formulare und Ausgabe"), DisplayName("Erweiterte Auswertungen"),
         Description("Wenn aktiviert, stehen dem Auswertungssystem weitaus mehr Daten zur Verfügung, der Druckvorgang ist langsamer. " +
                     "Wenn deaktiviert, stehen nur die auf dieser Seiten enthaltenen Daten zur Verfügung.")]
        public bool UserEnhancedPrintData { get => GetValue<bool>(); set { SetValue(value); } }


        [Category("Darstellung"), DisplayName("Layout-Einstellungen"),
         Description("Enthält layoutspezifische Einstellungen."),
         ReadOnly(true), TypeConverter(typeof(ExpandableObjectConverter))]
        public LayoutSettings LayoutSettings
        {
            get
            {
                // On read, a settings object whose type does not match the layout is discarded and
                // replaced. Example: after switching from Formular to Tabelle, the stored
                // FormLayoutSettings is dropped and a new TableLayoutSettings is returned. For any
                // other layout the stored object is returned unchanged, even if it is null.
                if (PageLayout == PageLayouts.Formular && (_LayoutSettings == null || !(_LayoutSettings is FormLayoutSettings)))
                    _LayoutSettings = new FormLayoutSettings();
                if (PageLayout == PageLayouts.Tabelle && (_LayoutSettings == null || !(_LayoutSettings is TableLayoutSettings)))
                    _LayoutSettings = new TableLayoutSettings();
                return _LayoutSettings;
            }
            set { if (_LayoutSettings != value) { _LayoutSettings = value; Changed(nameof(LayoutSettings)); } }
        }

        [Category("Daten"), DisplayName("Mandantenübergreifend"), Description("Gibt an, ob diese Seite auch anderen Mandanten zur Verfügung steht oder nicht. Standardwert: Nein")]
        public bool IsGlobal { get { return _IsGlobal; } set { if (_IsGlobal != value) { _IsGlobal = value; Changed(nameof(IsGlobal)); } } }


        /// <summary>
        /// Contains compiled language code to define availability rules of this page in "live" state.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public string AvailableFormula { get { return _AvailableFormula; } set { if (_AvailableFormula != value) { _AvailableFormula = value; Changed(nameof(AvailableFormula)); } } }

        /// <summary>
        /// Gets/sets the ribbon icon which will be shown for this page if it is configured to show in the ribbon.
        /// </summary>
        [Category("Darstellung"), DisplayName("Symbol"), Description("Hier können Sie das Symbol bestimmen, das auf dem Menüband verwendet wird.")]
        [PropertyEditor("IconComboTemplate")]
        public string Icon
        {
            // An empty icon is read as "page". The setter also stores "page" for empty input and
            // signals NodeImage alongside Icon.
            get { return !string.IsNullOrWhiteSpace(_Icon) ? _Icon : "page"; }
            set { _Icon = string.IsNullOrWhiteSpace(value) ? "page" : value; Changed(nameof(Icon)); Changed(nameof(NodeImage)); }
        }

        /// <summary>
        /// Gets/sets the state of this page.
        /// </summary>
        [Category("Allgemein"), DisplayName("Status"), Description("Der Status der Seite bestimmt, inwiefern eine Seite bearbeitbar und verwendbar ist."), XmlIgnore, ReadOnly(true), PropertyEditor("PageStateTemplate")]
        public CustomPageStates State
        {
            get { return _State; }
            set
            {
                // No equality check is made, so every assignment reruns UpdateReadOnly and signals
                // all edit-related properties, even if the state is the same.
                _State = value;
                UpdateReadOnly();
                Changed(nameof(State));
                Changed(nameof(IsEditEnabled));
                Changed(nameof(IsEditReadOnly));
                Changed(nameof(IsInEditMode));
                Changed(nameof(IsNotInEditMode));
                Changed(nameof(EditDisabledReason));
                Changed(nameof(TableDesignNoteVisibility));
            }
        }

        [XmlIgnore, Browsable(false)]
        public bool IsPreview { get => _IsPreview; set { _IsPreview = value; Changed(nameof(IsPreview)); } }

        /// <summary>
        /// Controls the display of the allow-users-to-save-config button, saving the tools settings (aka InitialSettings) on the local machine.
        /// </summary>
        [Category("Tabelleneinstellungen"), DisplayName("Benutzerdefinierte Einstellungen erlaubt"), Description("Gestattet es den Benutzern, geänderte Tabelleneinstellungen als Standard für dessen Endgerät zu speichern. Gilt nur im Tabellen-Layout.")]
        public bool UserCanSaveSettings
        {
            get { return _UserCanSaveSettings; }
            // SettingsName depends on this flag, so it is signalled as well.
            set { if (_UserCanSaveSettings != value) { _UserCanSaveSettings = value; Changed(nameof(UserCanSaveSettings)); Changed(nameof(SettingsName)); } }
        }

        /// <summary>
        /// Property bag for table settings if this page is viewed in a table control.
        /// </summary>
        [Browsable(false), ChangeTrackerExclude]
        public string InitialSettings
        {
            // In delegated page mode the getter reads the delegation page model's settings, while
            // the setter still writes the local field. A value set in that mode is not returned by
            // the getter.
            get => !IsInDelegatedPageMode ? _InitialSettings : DelegationPageModel.InitialSettings;
            set
            {
                if (_InitialSettings != value)
                {
                    _InitialSettings = value;
                    Changed(nameof(InitialSettings));
                    // InitialSettingsLoaded becomes true only when a different value is stored,
                    // and SettingsName stays null until it is true.
                    InitialSettingsLoaded = true;
                    Changed(nameof(SettingsName));
                }
            }
        }

        [ReadOnly(true), XmlIgnore, Browsable(false)]
        public string SettingsName => (IsInRuntimeMode && UserCanSaveSettings && InitialSettingsLoaded) ? $"CustomPage_{TableID}" + (IsInDelegatedPageMode ? $"_Del{DelegationPage}" : "") : null;

        /// <summary>
        /// Gets (locally! not written to database) whether editing this page is enabled.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public bool IsEditEnabled
        {
            get
            {
                switch (State)
                {
                    // In Bearbeitung, editing is enabled only when the last-changed user's acronym
                    // equals the current user's acronym. The analysis state is always editable,
                    // and every other state is not.
                    case CustomPageStates.Bearbeitung: return TechDaten?.GeaendertUser == MainModule.RightManager().User.Acronym;
                    case CustomPageStates.TemporärRevisionAnalyseTaskUI: return true;
                    default: return false;
                }
            }
        }

        /// <summary>
        /// Gets (locally! not written to database) the reason why editing this page is disabled.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public string EditDisabledReason
        {
            get
            {
                switch (State)
                {
                    // In Bearbeitung the message names the user from TechDaten. The same switch on
                    // State as IsEditEnabled picks the text, with a generic hint for the remaining
                    // states.
                    case CustomPageStates.Bearbeitung: return $"Diese Seite wird durch den Benutzer '{TechDaten?.GeaendertUser}' bearbeitet.";
                    case CustomPageStates.TemporärRevisionAnalyseTaskUI: return $"Diese Seite befindet sich im Analysemodus.";
                    case CustomPageStates.Veröffentlicht: return "Die Seite ist für die Bearbeitung gesperrt, weil Sie veröffentlicht ist.";
                    default: return "Die Seite ist für die Bearbeitung gesperrt." + Environment.NewLine + "Klicken Sie auf 'Seite bearbeiten', um Änderungen durchzuführen";
                }
            }
        }

        /// <summary>
        /// Gets (locally! not written to database) the inverted IsEditEnabled value.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public bool IsEditReadOnly => !IsEditEnabled;

        /// <summary>
        /// Gets/sets the database presentation of this page.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public PageConfiguration DbEntry { get => _DbEntry; set => SetValue(ref _DbEntry, value, ApplyDbEntryToModel); }

        /// <summary>
        /// Gets/sets the technical data of the underlying database object.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public TechDatenType TechDaten { get; set; }

        /// <summary>
        /// Gets or sets the maximum width of this page model. When the value is zero, the max width constraint is removed.
        /// </summary>
        [DisplayName("Maximale Breite"), Category("Darstellung"), DefaultValue(Double.PositiveInfinity)]
        [Description("Legt die maximale Breite des Container fest. Bei Eingabe einer 0 wird die Beschränkung aufgehoben.")]
        public double MaxWidth
        {
            // A stored NaN is read as positive infinity, meaning no width limit.
            get { return _MaxWidth.Equals(Double.NaN) ? Double.PositiveInfinity : _MaxWidth; }
            set
            {
                // Values within 1e-05 of the stored width count as unchanged. Zero is stored as
                // positive infinity, so setting 0 makes the getter return infinity.
                if (!(Math.Abs(_MaxWidth - value) < 1e-05))
                {
                    _MaxWidth = value == 0 ? Double.PositiveInfinity : value;
                    Changed(nameof(MaxWidth));
                }
            }
        }

        /// <summary>
        /// Gets or sets the width of this page model. When the value is zero, width gets set to star.
        /// </summary>
        [DisplayName("Breite"), Category("Darstellung"),
         Description("Legt die Breite des Containers und der enthaltenen Elemente fest. Bei dem Stern (* = Standard) ist die Breite durch das übergeordnete Element bestimmt."),
         XmlIgnore]
        public GridLength Width
        {
            get { return _Width; }
            set
            {
                if (!_Width.Equals(value))
                {
                    // A width whose numeric value is 0 becomes one star. Example: 0 px turns into
                    // 1*, while 250 px is kept. NumericWidth is signalled because it is derived
                    // from Width.
                    _Width = Math.Abs(value.Value).Equals(0) ? new GridLength(1, GridUnitType.Star) : value;
                    Changed(nameof(Width));
                    Changed(nameof(NumericWidth));
                }
            }
        }

        /// <summary>
        /// Width is XML-ignored, so this string form carries it through the serializer. A null
        /// string leaves Width unchanged.
        /// </summary>
        [Browsable(false)]
        public string InternalWidth { get => new GridLengthConverter().ConvertToString(Width); set { if (value != null) { Width = (GridLength)new GridLengthConverter().ConvertFromString(value); Changed(nameof(InternalWidth)); } } }

        /// <summary>
        /// Only absolute widths have a number: 250 px gives 250, while star or auto widths give
        /// NaN.
        /// </summary>
        [Browsable(false)]
        public double NumericWidth => Width.IsAbsolute ? Width.Value : double.NaN;


        [XmlIgnore, Browsable(false)]
        public RibbonGroup Parent { get => GetValue<RibbonGroup>(); set => SetValue(value, OnParentChanged); }

        /// <summary>
        /// Walks three Parent levels up from the ribbon group and gives null if any level is
        /// missing.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public ConfiguratorPageViewModel PageConfig => Parent?.Parent?.Parent;

        /// <summary>
        /// Gets the collection of tools of this page.
        /// </summary>
        [Category("Technisch"), DisplayName("Enthaltene Seitenelemente"), BrowsableAttribute(false)]
        [Description("Diese Auflistung enthält die Seitenelemente. Sie sollte nur durch versierte Benutzer manuell geändert werden. Nicht fachgerechte Änderungen führen evtl. zu Datenverlust.")]
        public ToolCollection Tools
        {
            get
            {
                // The collection is created and subscribed on first read only. With no setter, the
                // same instance and handler stay for the page's lifetime.
                if (_Tools == null)
                {
                    _Tools = new ToolCollection();
                    _Tools.CollectionChanged += ToolsCollectionChanged;
                }
                return _Tools;
            }
        }

        /// <summary>
        /// Returns all tools of this page and of its contained containers which can be displayed and used in a table.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public IEnumerable<ToolBase> TableTools => Tools.Concat(Tools.OfType<IContainerTool>().SelectMany(x => x.Tools)).Where(x => x.SupportsDisplayInTable && x.SupportsUseInTable);

        /// <summary>
        /// Returns all tools which supports tokens and are configured to use as token.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public IEnumerable<ISupportsTokenTool> TokenTools => Tools.OfType<ISupportsTokenTool>().Where(x => x.UseAsToken).ToArray();

        #endregion

    }
}
