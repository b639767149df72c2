/*
 * Builds the display text for a date range editor using the .NET short date format "d".
 * CreateDisplayText reads the editor's start and end values and its NullText, then picks one of
 * four layouts: the null text, a single date, a prefixed open-ended date, or two dates joined by
 * SeparatorText. When both ends are set, the start date leaves out the parts it shares with the
 * end.
 */
using Raldero.Infrastructure;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Windows;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Editors.ExpressionEditor;
using System.Windows.Controls;

namespace Raldero.Components.Editors
{
    public class DateRangeEditDefaultStyleSettings : DateRangeEditStyleSettingsBase
    {
        #region Properties

        /// <summary>
        /// The prefixes go before the one known date, followed by a space: NoEndPrefix when only
        /// the start is set, NoStartPrefix when only the end is set.
        /// </summary>
        public string NoEndPrefix { get; set; } = "seit dem";
        public string NoStartPrefix { get; set; } = "bis zum";
        public string NoRangeText { get; set; } = "keine Angabe";
        public string SeparatorText { get; set; } = "-";
        #endregion

        #region Overriden Methods

        public override string EditorMask
        {
            get { return "d" ; }
        }

        public override double DefaultWidth
        {
            get { return 303;  }
        }
        #endregion

        public override string CreateDisplayText(DateRangeEdit Editor)
        {
            if (Editor == null)
                return null;

            var start = Editor.EditValueStart;
            var end = Editor.EditValueEnd;
            // NullText is read directly from the dependency property. When it is unset or null,
            // NoRangeText is shown for a range with no values.
            var nullTxt = Editor.GetValue(BaseEdit.NullTextProperty);
            if (nullTxt == null || nullTxt == DependencyProperty.UnsetValue)
                nullTxt = this.NoRangeText;
			
            var result = "";

            if (start == null && end == null)
                return (string)nullTxt;

            // Nullable equality is true here only when both ends are set and equal, since the
            // both-null case has already returned.
            if (start == end)
            {
                result = string.Format("{0:" + EditorMask + "}", start);
            }
            else if (start == null)
            {
                result = this.NoStartPrefix + " " + string.Format("{0:" + EditorMask + "}", end);
            }
            else if (end == null)
            {
                result = this.NoEndPrefix + " " + string.Format("{0:" + EditorMask + "}", start);
            }
            else
            {
                // The start is trimmed to the parts that differ from the end. Different years
                // print both full dates. The same year with different months prints day and month,
                // e.g. "03.05. - " plus the end's short date. The same month prints only the day,
                // e.g. "03. - 10.05." plus the year. Equal dates with different times fall through
                // to the last branch and print two full dates.
                if (start.Value.Year != end.Value.Year)
                    result = string.Format("{0:" + EditorMask + "} " + this.SeparatorText + " {1:" + EditorMask + "}", start, end);
                else if (start.Value.Month != end.Value.Month)
                    result = string.Format("{0:dd.MM.} " + this.SeparatorText + " {1:" + EditorMask + "}", start, end);
                else if (start.Value.Day != end.Value.Day)
                    result = string.Format("{0:dd.} " + this.SeparatorText + " {1:" + EditorMask + "}", start, end);
                else
                    result = string.Format("{0:" + EditorMask + "} " + this.SeparatorText + " {1:" + EditorMask + "}", start, end);
            }
            return result;
        }

    }
}
