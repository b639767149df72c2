/*
 * Stores how one field appears as a grid column, and every setter stores its value and then
 * reports the property name through Changed. The filter-row operator is limited per tool type. A
 * static constructor reads the AllowedToolValuesAttribute lists placed on AutoFilterCriteria into
 * a dictionary keyed by tool type, and the attached parent tool picks which list applies. The
 * parent tool comes from the one-argument constructor or later from SetParentTool; until then no
 * operator is allowed and AutoFilterCriteria reads as default(Op). ColumnWidth is excluded by
 * XmlIgnore, so XML serialization sees the width only as the string ColumnWidthInternal.
 */
using System;
using System.Windows;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.Native;
using DevExpress.Utils;
using System.Linq;
using Priletra.life.Configurator.Tools;
using Priletra.life.Configurator.Helpers;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using DevExpress.Data.Filtering;
using Op = DevExpress.Data.Filtering.Helpers.ClauseType;
using System.Reflection;

namespace Priletra.life.Configurator
{
    /// <summary>
    /// Enthält die Tabellaneinstellungen eines Feldes.
    /// </summary>
    [Serializable()]
    public class FieldTableLayoutSettings : FieldLayoutSettings
    {
        /// <summary>
        /// Runs once before the type is first used, so all instances share one cache. An exception
        /// while building it, for example two attributes with the same ToolType, which ToDictionary
        /// rejects, surfaces as a TypeInitializationException.
        /// </summary>
        static FieldTableLayoutSettings()
        {
            FilterCriteriaCache = BuildFilterCriteriaCache();
        }

        /// <summary>
        /// This is the tool the field belongs to, and it decides which operator list applies. It
        /// stays null until the constructor or SetParentTool supplies it.
        /// </summary>
        private Tools.ToolBase parentTool;
        private bool _IsVisible = true;
        private bool _IsAvailable = true;
        private string _ColumnHeader;
        private string _ColumnChooserHeaderCaption;
        private string _HeaderToolTip;
        /// <summary>
        /// New columns start at a fixed width of 150 pixels.
        /// </summary>
        private GridColumnWidth _ColumnWidth = new GridColumnWidth(150, GridColumnUnitType.Pixel);
        private bool _AllowAutoFilter = true;
        private DefaultBoolean _AllowBestFit = DefaultBoolean.Default;
        private bool? _AllowCellMerge;
        private DefaultBoolean _AllowColumnFiltering = DefaultBoolean.Default;
        private bool? _AllowConditionalFormattingMenu;
        private DefaultBoolean _AllowGrouping = DefaultBoolean.Default;
        private DefaultBoolean _AllowMoving = DefaultBoolean.Default;
        private DefaultBoolean _AllowResizing = DefaultBoolean.Default;
        private DefaultBoolean _AllowSorting = DefaultBoolean.Default;
        /// <summary>
        /// Maps a tool type to its allowed operators in the order the attribute lists them. The
        /// first entry of each array is that tool's default operator.
        /// </summary>
        private static readonly Dictionary<Type, Op[]> FilterCriteriaCache;
        /// <summary>
        /// Can hold a value outside the current tool's list, for example when it was assigned
        /// before a parent tool existed. The getter filters it on every read.
        /// </summary>
        private Op _AutoFilterCriteria;

        /// <summary>
        /// Leaves parentTool null, so assignments to AutoFilterCriteria go unchecked and the
        /// property reads as default(Op) until SetParentTool is called. XmlSerializer needs a
        /// constructor of this kind.
        /// </summary>
        public FieldTableLayoutSettings()
        {
        }

        /// <summary>
        /// ParentTool must not be null. The default operator is taken with First() from the allowed
        /// list, and without a tool that list is empty, so First() throws
        /// InvalidOperationException.
        /// </summary>
        public FieldTableLayoutSettings(ToolBase ParentTool)
        {
            parentTool = ParentTool;
            // Starts at the tool's first listed operator, which depends only on list order. For a
            // NumericInputTool that is (Op)3, and for a RatingTool it is (Op)0.
            AutoFilterCriteria = GetDefaultFilterOperator();
        }

        [DisplayName("Als Tabellenspalte anzeigen"), DefaultValue(true), Description("Bestimmt, ob dieses Feld als Tabellenspalte standardmäßig angezeigt wird. Wenn nicht, kann die Spalte über den Spaltenwähler eingeblendet werden."), Browsable(false)]
        public bool IsVisible
        {
            get
            {
                // A field that is not available never reads as visible, whatever was set, while
                // _IsVisible keeps the choice for when availability returns. Setting IsAvailable
                // raises only "IsAvailable", so bindings that show IsVisible must also react to
                // that name.
                return _IsVisible && _IsAvailable;
            }

            set
            {
                _IsVisible = value;
                Changed("IsVisible");
            }
        }

        [DisplayName("Als Tabellenspalte verfügbar"), DefaultValue(true), Description("Bestimmt, ob dieses Feld als Tabellenspalte zur Verfügung steht. Wenn nicht, kann die Spalte auch nicht eingeblendet werden.")]
        public bool IsAvailable
        {
            get
            {
                return _IsAvailable;
            }

            set
            {
                _IsAvailable = value;
                Changed("IsAvailable");
            }
        }

        [DisplayName("Spaltenbreite"), Browsable(true), Description("Gibt die Breite der Spalte in Pixel an. Mit dem Stern kann eine relative Breite angegeben und mit Auto die Automatik aktiviert werden."), XmlIgnore()]
        public GridColumnWidth ColumnWidth
        {
            get
            {
                return _ColumnWidth;
            }

            set
            {
                _ColumnWidth = value;
                Changed("ColumnWidth");
            }
        }

        [Browsable(false)]
        public string ColumnWidthInternal
        {
            get
            {
                // The text form comes from GridColumnWidthConverter. The setter must receive text
                // in the same format for the value to round-trip.
                var converter = new GridColumnWidthConverter();
                return converter.ConvertToString(_ColumnWidth);
            }

            set
            {
                var converter = new GridColumnWidthConverter();
                // Goes through the ColumnWidth setter, so one assignment raises both "ColumnWidth"
                // and "ColumnWidthInternal".
                ColumnWidth = (GridColumnWidth)converter.ConvertFromString(value);
                Changed("ColumnWidthInternal");
            }
        }

        [DisplayName("Spaltenüberschrift"), Description("Gibt die Überschrift der Tabellenspalte an.")]
        public string ColumnHeader
        {
            get
            {
                return _ColumnHeader;
            }

            set
            {
                _ColumnHeader = value;
                Changed("ColumnHeader");
            }
        }

        [DisplayName("Name im Spaltenwähler"), Description("Gibt den Feldnamen in der Feldauswahl an. Standardmäßig ist dies derselbe wie die Spaltenüberschrift.")]
        public string ColumnChooserHeaderCaption
        {
            get
            {
                // Falls back to the header only while no caption of its own is set. Assigning null
                // restores the fallback, while an empty string is kept as an empty caption.
                return _ColumnChooserHeaderCaption ?? _ColumnHeader;
            }

            set
            {
                _ColumnChooserHeaderCaption = value;
                Changed("ColumnChooserHeaderCaption");
            }
        }

        [DisplayName("Hilfetext Überschrift"), Description("Der Hilfetext wird angezeigt, wenn die Maus auf die Spaltenüberschrift bewegt wird.")]
        public string HeaderToolTip
        {
            get
            {
                return _HeaderToolTip;
            }

            set
            {
                _HeaderToolTip = value;
                Changed("HeaderToolTip");
            }
        }

        [DisplayName("Filterzeile"), Description("Gibt an, dass über die Filterzeile gefiltert werden kann.")]
        public bool AllowAutoFilter
        {
            get
            {
                return _AllowAutoFilter;
            }

            set
            {
                _AllowAutoFilter = value;
                Changed("AllowAutoFilter");
            }
        }

        [DisplayName("Automatische Breitenanpassung"), Description("Gibt an, dass die Spalte selbst über ihre Breite entscheidet."), PropertyEditor("AllowedToolValuesEnumTemplate")]
        public DefaultBoolean AllowBestFit
        {
            get
            {
                return _AllowBestFit;
            }

            set
            {
                _AllowBestFit = value;
                Changed("AllowBestFit");
            }
        }

        [DisplayName("Zellen verbinden"), Description("Gibt an, dass Zellen verbunden sein können, wenn deren Inhalt gleich ist.")]
        public bool? AllowCellMerge
        {
            get
            {
                return _AllowCellMerge;
            }

            set
            {
                _AllowCellMerge = value;
                Changed("AllowCellMerge");
            }
        }

        [DisplayName("Spaltenfilter"), Description("Gibt an, dass der Spaltenfilter aktiv ist."), PropertyEditor("AllowedToolValuesEnumTemplate")]
        public DefaultBoolean AllowColumnFiltering
        {
            get
            {
                return _AllowColumnFiltering;
            }

            set
            {
                _AllowColumnFiltering = value;
                Changed("AllowColumnFiltering");
            }
        }

        [DisplayName("Bedingte Formatierung-Menü"), Description("Gibt an, dass das Menü \"Bedingte Formatierung\" im Kontextmenü dieser Spalte vorhanden ist.")]
        public bool? AllowConditionalFormattingMenu
        {
            get
            {
                return _AllowConditionalFormattingMenu;
            }

            set
            {
                _AllowConditionalFormattingMenu = value;
                Changed("AllowConditionalFormattingMenu");
            }
        }

        [DisplayName("Gruppierung gestatten"), Description("Gibt an, dass das Gruppieren nach dieser Spalte erlaubt ist."), PropertyEditor("AllowedToolValuesEnumTemplate")]
        public DefaultBoolean AllowGrouping
        {
            get
            {
                return _AllowGrouping;
            }

            set
            {
                _AllowGrouping = value;
                Changed("AllowGrouping");
            }
        }

        [DisplayName("Verschieben gestatten"), Description("Gibt an, dass diese Spalte verschoben werden kann."), PropertyEditor("AllowedToolValuesEnumTemplate")]
        public DefaultBoolean AllowMoving
        {
            get
            {
                return _AllowMoving;
            }

            set
            {
                _AllowMoving = value;
                Changed("AllowMoving");
            }
        }

        [DisplayName("Breitenänderung gestatten"), Description("Gibt an, dass die Breite dieser Spalte verändert werden kann."), PropertyEditor("AllowedToolValuesEnumTemplate")]
        public DefaultBoolean AllowResizing
        {
            get
            {
                return _AllowResizing;
            }

            set
            {
                _AllowResizing = value;
                Changed("AllowResizing");
            }
        }

        [DisplayName("Sortierung erlaubt"), Description("Gibt an, dass nach dieser Spalte sortiert werden kann."), PropertyEditor("AllowedToolValuesEnumTemplate")]
        public DefaultBoolean AllowSorting
        {
            get
            {
                return _AllowSorting;
            }

            set
            {
                _AllowSorting = value;
                Changed("AllowSorting");
            }
        }

        /// <summary>
        /// Returns the first operator of the parent tool's list. With no parent tool the list is
        /// empty, and First() throws InvalidOperationException.
        /// </summary>
        private Op GetDefaultFilterOperator()
        {
            return GetAllowedFilterCriteria().First();
        }

        /// <summary>
        /// Reads the attributes declared on AutoFilterCriteria, leaving out inherited ones, and
        /// makes one ToolType entry per attribute. OfType drops any listed value that is not an Op.
        /// </summary>
        private static Dictionary<Type, Op[]> BuildFilterCriteriaCache()
        {
            return typeof(FieldTableLayoutSettings)
                .GetProperty("AutoFilterCriteria")
                .GetCustomAttributes<AllowedToolValuesAttribute>(false)
                .ToDictionary(x => x.ToolType, x => x.Values.OfType<Op>().ToArray());
        }

        /// <summary>
        /// Looks up the parent tool's exact type first and, if that is absent, only its direct base
        /// type. Deeper ancestors are never tried.
        /// </summary>
        private Op[] GetAllowedFilterCriteria()
        {
            // An empty list here makes the getter return default(Op) and makes First() in
            // GetDefaultFilterOperator throw.
            if (parentTool == null)
            {
                return Array.Empty<Op>();
            }

            var toolType = parentTool.GetType();
            var baseRule = toolType.BaseType;

            // For example, a subclass of TextTool with no attribute of its own gets the TextTool
            // list through BaseType. If neither type is a key, the dictionary indexer throws
            // KeyNotFoundException. The NotImplementedException is reached only when the stored
            // array itself is null.
            return FilterCriteriaCache[FilterCriteriaCache.Keys.Contains(toolType) ? toolType : baseRule] ?? throw new NotImplementedException("Tool has no clause rules.");
        }

        [DisplayName("Standard-Filteroperator"), Description("Gibt den Operator an, mit dem diese Spalte standardmäßig über die Filterzeile gefiltert wird."), AllowedToolValuesAttribute<BoolTool, Op>(new Op[] { (Op)0, (Op)16, (Op)17 }), AllowedToolValuesAttribute<NumericInputTool, Op>(new Op[] { (Op)3, (Op)0, (Op)1, (Op)2, (Op)4, (Op)5, (Op)20, (Op)21, (Op)16, (Op)17, (Op)18, (Op)19, (Op)8, (Op)6, (Op)7 }), AllowedToolValuesAttribute<RatingTool, Op>(new Op[] { (Op)0, (Op)1, (Op)2, (Op)3, (Op)4, (Op)5, (Op)20, (Op)21, (Op)16, (Op)17, (Op)18, (Op)19, (Op)8, (Op)6, (Op)7 }), AllowedToolValuesAttribute<DateTimeTool, Op>(new Op[] { (Op)3, (Op)0, (Op)1, (Op)2, (Op)4, (Op)5, (Op)20, (Op)21, (Op)16, (Op)17, (Op)18, (Op)19, (Op)8, (Op)6, (Op)7, (Op)22, (Op)23, (Op)24, (Op)25, (Op)26, (Op)36, (Op)37, (Op)34, (Op)35, (Op)28, (Op)30, (Op)27, (Op)29, (Op)38, (Op)32, (Op)31, (Op)33 }), AllowedToolValuesAttribute<DateTool, Op>(new Op[] { (Op)3, (Op)0, (Op)1, (Op)2, (Op)4, (Op)5, (Op)20, (Op)21, (Op)16, (Op)17, (Op)18, (Op)19, (Op)8, (Op)6, (Op)7, (Op)22, (Op)23, (Op)26, (Op)36, (Op)37, (Op)34, (Op)35, (Op)28, (Op)30, (Op)27, (Op)29, (Op)38, (Op)32, (Op)31, (Op)33 }), AllowedToolValuesAttribute<TimeTool, Op>(new Op[] { (Op)3, (Op)0, (Op)1, (Op)2, (Op)4, (Op)5, (Op)20, (Op)21, (Op)16, (Op)17, (Op)18, (Op)19, (Op)8, (Op)6, (Op)7, (Op)24, (Op)25 }), AllowedToolValuesAttribute<TimespanTool, Op>(new Op[] { (Op)10, (Op)11 }), AllowedToolValuesAttribute<TextTool, Op>(new Op[] { (Op)10, (Op)11, (Op)12, (Op)13, (Op)14, (Op)15, (Op)20, (Op)21, (Op)16, (Op)17, (Op)18, (Op)19, (Op)0, (Op)1 }), AllowedToolValuesAttribute<LinkTool, Op>(new Op[] { (Op)10, (Op)11, (Op)12, (Op)13, (Op)14, (Op)15, (Op)20, (Op)21, (Op)16, (Op)17, (Op)18, (Op)19, (Op)0, (Op)1 }), AllowedToolValuesAttribute<StaticTextTool, Op>(new Op[] { (Op)10, (Op)11, (Op)12, (Op)13, (Op)14, (Op)15, (Op)20, (Op)21, (Op)16, (Op)17, (Op)18, (Op)19, (Op)0, (Op)1 }), AllowedToolValuesAttribute<OptionsTool, Op>(new Op[] { (Op)0, (Op)1, (Op)10, (Op)11, (Op)12, (Op)13, (Op)14, (Op)15, (Op)20, (Op)21, (Op)16, (Op)17, (Op)18, (Op)19 }), AllowedToolValuesAttribute<TextboxWithChoosingTool, Op>(new Op[] { (Op)10, (Op)11, (Op)12, (Op)13, (Op)14, (Op)15, (Op)20, (Op)21, (Op)16, (Op)17, (Op)18, (Op)19, (Op)0, (Op)1 }), AllowedToolValuesAttribute<ComboBoxTool, Op>(new Op[] { (Op)10, (Op)11, (Op)12, (Op)13, (Op)14, (Op)15, (Op)20, (Op)21, (Op)16, (Op)17, (Op)18, (Op)19, (Op)0, (Op)1 }), AllowedToolValuesAttribute<SelectEditTool, Op>(new Op[] { (Op)10, (Op)11, (Op)12, (Op)13, (Op)14, (Op)15, (Op)20, (Op)21, (Op)16, (Op)17, (Op)18, (Op)19, (Op)0, (Op)1 }), AllowedToolValuesAttribute<ImageTool, Op>(new Op[] { (Op)17, (Op)16 }), AllowedToolValuesAttribute<ToolBase, Op>(new Op[] { (Op)17, (Op)16 }), AllowedToolValuesAttribute<TableTool, Op>(new Op[] { (Op)17, (Op)16 }), PropertyEditor("AllowedToolValuesEnumTemplate")]
        public DevExpress.Data.Filtering.Helpers.ClauseType AutoFilterCriteria
        {
            get
            {
                // A stored operator outside the current list is replaced on read by the list's
                // first entry, or by default(Op) when the list is empty. For example, with a
                // BoolTool parent a stored (Op)3 reads as (Op)0. The field keeps its value, so
                // attaching a tool whose list contains it makes it visible again.
                if (!GetAllowedFilterCriteria().Contains(_AutoFilterCriteria))
                {
                    return GetAllowedFilterCriteria().FirstOrDefault();
                }

                return _AutoFilterCriteria;
            }

            set
            {
                // The value is checked only once a tool is attached. Without one, any value is
                // stored as it is, which is what happens when the settings are filled after the
                // parameterless constructor.
                if (parentTool is not null && !GetAllowedFilterCriteria().Contains(value))
                {
                    value = GetDefaultFilterOperator();
                }

                // After coercion the stored value is always in the tool's list, unless no tool is
                // attached.
                _AutoFilterCriteria = value;

                Changed("AutoFilterCriteria");
            }
        }

        /// <summary>
        /// Swaps the tool without re-checking the stored operator and without raising Changed.
        /// AutoFilterCriteria can read differently afterwards, because the getter validates against
        /// the new tool's list.
        /// </summary>
        public void SetParentTool(ToolBase tb)
        {
            parentTool = tb;
        }
    }
}
