/*
 * Holds the layout options for one field on a form, shown and edited through a property grid. The
 * attributes on each property supply the grid's caption, category, help text, default and editor.
 * FieldFormLayoutSettings adds the label and margin options to FieldLayoutSettings, which turns
 * off the change tracking of ViewModelBase. Every setter stores the new value and then calls
 * Changed with the property's name. The file also declares a private enum nested in
 * CustomPageModel.
 */
using System;
using Priletra.life.data;
using Priletra.life.Configurator.Controls;
using Priletra.life.Configurator.Controls.Dialogs;
using Priletra.life.Configurator.Tools;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Configurator.Models;
using Microsoft.Win32;
using Priletra.life.Configurator.Controls.ExtendedGrid;
using Priletra.life.Definitions;
using System.ComponentModel;
using System.Windows;

using Priletra.life.Configurator.Shell;
using System.Xml.Serialization;
using Raldero.Components.UI;
using Priletra.life.Configurator.Managers;
using Priletra.life.Configurator.Controls.WizardPages;
using Priletra.life.Configurator.Data;
using Microsoft.Data.SqlClient;
using Priletra.life.Utility;

namespace Priletra.life.Configurator
{
    public partial class CustomPageModel : ViewModelBase, Tools.IContainerTool, Tools.ITreeViewable, Tools.ISupportTable
    {
        /// <summary>
        /// Enum, umd den überschriebenen Zeitpartspeicherungsmodus zu beschreiben.
        /// </summary>
        enum PeriodMode
        {
            /// <summary>
            /// Each member has an explicit number, so its integer value does not depend on
            /// declaration order; Unknown is 0, the value of an enum field that was never assigned.
            /// </summary>
            Unknown = 0,
            FullWeek = 1,
            FullMonth = 2,
            FullYear = 3,
            FixedLengthClosed = 4,
            /// <summary>
            /// Internal
            /// </summary>
            OpenStart = 5,
            /// <summary>
            /// Internal
            /// </summary>
            OpenEnd = 6,
        }

    }


    /// <summary>
    /// Defines settings with respect to presentation field
    /// </summary>
    [Serializable]
    public class FieldFormLayoutSettings : FieldLayoutSettings
    {
        /// <summary>
        /// Returns the same fixed caption whatever the property values are, so a grid or list that
        /// shows the object itself displays only that text.
        /// </summary>
        public override string ToString()
        {
            return "Optionen";
        }

        /// <summary>
        /// A const, so the DefaultValue attribute below can use it; the field initializer and both
        /// accessor fallbacks use it too.
        /// </summary>
        private const double DefaultLabelWidth = 150d;

        private double _LabelWidth = FieldFormLayoutSettings.DefaultLabelWidth;
        [Browsable(true)]
        [DisplayName("Breite der Bezeichnung")]
        [Category("Darstellung")]
        [Description("Bestimmt die Breite der Bezeichnung. Bei Eingabe einer 0 wird die Beschränkung aufgehoben und ggfs. eine Automatik aktiv.")]
        [DefaultValue(FieldFormLayoutSettings.DefaultLabelWidth)]
        public double LabelWidth
        {
            get
            {
                // A backing value of 0 or NaN, for example from a deserialized or never-set
                // object, is replaced by the default the first time it is read. This write does
                // not call Changed.
                if (this._LabelWidth == 0 || double.IsNaN(this._LabelWidth))
                {
                    this._LabelWidth = FieldFormLayoutSettings.DefaultLabelWidth;
                }
                return _LabelWidth;
            }
            set
            {
                // Assigning 0 stores 150 rather than 0, so reading back after setting 0 gives 150.
                // Other values, negatives included, are kept as given; NaN is stored here but the
                // getter turns it into 150.
                if (value == 0d)
                {
                    this._LabelWidth = FieldFormLayoutSettings.DefaultLabelWidth;
                }
                else
                {
                    this._LabelWidth = value;
                }
                // Raised on every assignment, even when the stored value is unchanged.
                Changed("LabelWidth");
            }
        }

        /// <summary>
        /// The initializer matches the DefaultValue attribute, so a new object counts as default in
        /// the grid.
        /// </summary>
        private Visibility _LabelVisibility = Visibility.Visible;
        [Browsable(true)]
        [DisplayName("Sichtbarkeit Bezeichnung")]
        [Category("Darstellung")]
        [Description("Bestimmt, ob die Bezeichnung sichtbar ist: sichtbar (Visible), unsichtbar (Hidden), ausgeblendet (Collapsed - benötigt keinen Platz).")]
        [DefaultValue(Visibility.Visible)]
        [PropertyEditor("AllowedToolValuesEnumTemplate")]
        public Visibility LabelVisibility
        {
            get
            {
                return _LabelVisibility;
            }
            set
            {
                _LabelVisibility = value;
                Changed("LabelVisibility");
            }
        }

        /// <summary>
        /// Starts as None, so a label longer than its space is not cut off with an ellipsis.
        /// </summary>
        private TextTrimming _LabelTextTrimming = TextTrimming.None;
        [Browsable(true)]
        [DisplayName("Bezeichnung kürzen")]
        [Category("Verhalten")]
        [Description("Bestimmt, wie der Text gekürzt (\"...\") wird, wenn die Bezeichnung länger ist, als der Platz dafür.")]
        [DefaultValue(TextTrimming.None)]
        [PropertyEditor("AllowedToolValuesEnumTemplate")]
        public TextTrimming LabelTextTrimming
        {
            get
            {
                return _LabelTextTrimming;
            }
            set
            {
                _LabelTextTrimming = value;
                Changed("LabelTextTrimming");
            }
        }

        /// <summary>
        /// Starts as Wrap, so a long label runs onto more lines instead of being cut off.
        /// </summary>
        private TextWrapping _LabelTextWrapping = TextWrapping.Wrap;
        [Browsable(true)]
        [DisplayName("Bezeichnung umbrechen")]
        [Category("Verhalten")]
        [Description("Bestimmt, ob der Text umbrochen (mehrzeilig) wird, wenn die Bezeichnung länger ist, als der Platz dafür.")]
        [DefaultValue(TextWrapping.Wrap)]
        [PropertyEditor("AllowedToolValuesEnumTemplate")]
        public TextWrapping LabelTextWrapping
        {
            get
            {
                return _LabelTextWrapping;
            }
            set
            {
                _LabelTextWrapping = value;
                Changed("LabelTextWrapping");
            }
        }

        /// <summary>
        /// false keeps the label to the left of the editor; true places it above the editor.
        /// </summary>
        private bool _LabelIsVerticalAligned = false;
        [Browsable(true)]
        [DisplayName("Bezeichnung oberhalb")]
        [Category("Verhalten")]
        [Description("Bestimmt, die Bezeichnung oberhalb des Editors und nicht links daneben angezeigt wird.")]
        [DefaultValue(false)]
        public bool LabelIsVerticalAligned
        {
            get
            {
                return _LabelIsVerticalAligned;
            }
            set
            {
                _LabelIsVerticalAligned = value;
                Changed("LabelIsVerticalAligned");
            }
        }

        /// <summary>
        /// Thickness takes left, top, right, bottom: 4 on each side, 0 above and below. This
        /// property has no DefaultValue attribute, unlike most of the others. The TypeConverter
        /// lets the grid edit the value as text.
        /// </summary>
        private Thickness _Margin = new Thickness(4d, 0d, 4d, 0d);
        [Browsable(true)]
        [DisplayName("Abstände")]
        [Category("Darstellung")]
        [Description("Bestimmt die Ränder dieses Elements und damit die Abstände zu anderen Elementen.")]
        [TypeConverter(typeof(Raldero.Infrastructure.TypeConverters.ThicknessConverter))]
        [PropertyEditor("AllowedToolValuesEnumTemplate")]
        public Thickness Margin
        {
            get
            {
                return _Margin;
            }
            set
            {
                _Margin = value;
                Changed("Margin");
            }
        }

        /// <summary>
        /// Thickness takes left, top, right, bottom: 4 on each side, 2 above and below, around the
        /// input editor only.
        /// </summary>
        private Thickness _EditorMargin = new Thickness(4d, 2d, 4d, 2d);
        [Browsable(true)]
        [DisplayName("Abstände des Eingabefeldes")]
        [Category("Darstellung")]
        [Description("Bestimmt die Ränder des Eingabefeldes dieses Elements. Eine Anpassung kann sinnvoll sein, wenn die bezeichnung oberhalb angezeigt werden soll.")]
        [TypeConverter(typeof(Raldero.Infrastructure.TypeConverters.ThicknessConverter))]
        [PropertyEditor("AllowedToolValuesEnumTemplate")]
        public Thickness EditorMargin
        {
            get
            {
                return _EditorMargin;
            }
            set
            {
                _EditorMargin = value;
                Changed("EditorMargin");
            }
        }
    }

    /// <summary>
    /// Defines base settings with respect to presentation field
    /// </summary>
    [Serializable]
    public class FieldLayoutSettings : ViewModelBase
    {
        public override string ToString()
        {
            return "Optionen";
        }

        /// <summary>
        /// Returns false for this class and for FieldFormLayoutSettings, which does not override it
        /// again, so base change tracking is off for both.
        /// </summary>
        protected override bool ChangeTrackingEnabled
        {
            get { return false; }
        }
    }
}
