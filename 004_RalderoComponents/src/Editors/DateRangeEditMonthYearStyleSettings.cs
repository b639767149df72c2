/*
 * Month-and-year display style. Values are shown as month/two-digit year, and the start and end
 * pass through DateTimeHelper.FirstDayInMonth and LastDayInMonth after the base coercion.
 * CreateDisplayText handles null, equal and open-ended values. It collapses a range within one
 * month to a single month and writes a same-year range with only the start's month number.
 */
using Raldero.Infrastructure;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Windows;
using System.Windows.Automation;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Editors.ExpressionEditor;
using System.Windows.Controls;

namespace Raldero.Components.Editors
{
	public class DateRangeEditMonthYearStyleSettings : DateRangeEditStyleSettingsBase
	{
		#region Properties

		public string NoEndPrefix { get; set; } = "ab";
		public string NoStartPrefix { get; set; } = "bis";
		public string NoRangeText { get; set; } = "keine Angabe";
		public string SeparatorText { get; set; } = "-";
		#endregion

		#region Overriden Methods

        public override string EditorMask
        {
            // The escaped slash prints a literal "/" instead of the culture's date separator, so
            // March of a year ending in 24 shows as 3/24.
            get { return "M\\/yy"; }
        }

        public override double DefaultWidth
        {
            get { return 115; }
        }
        public override double EditorWidth
        {
            get { return 40; }
        }

        #endregion

        public override string CreateDisplayText(DateRangeEdit Editor)
        {
            if (Editor == null)
                return null;

            var start = Editor.EditValueStart;
            var end = Editor.EditValueEnd;
            var nullTxt = Editor.GetValue(BaseEdit.NullTextProperty);
            if (nullTxt == null || nullTxt == DependencyProperty.UnsetValue)
                nullTxt = this.NoRangeText;
            var result = "";

            if (start == null && end == null)
                return (string)nullTxt;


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
            else if (start.Value.Year == end.Value.Year)
            {
                if (start.Value.Month == end.Value.Month)
                    result = string.Format("{0:" + EditorMask + "}", start);
            }
            // The result is still empty here only when both ends are set and differ in month or
            // year.
            if (result=="")
            { 
                // Within one year this prints the start month number, the separator, then the end
                // as month/year, e.g. March to June gives "3-6/" plus the two-digit year. Across
                // years, both ends are printed in full around a spaced separator.
                if (start.Value.Year == end.Value.Year)
                    result = string.Format("{0}"+ this.SeparatorText + "{1:M\\/yy}", start.Value.Month, end);
                else
                    result = string.Format("{0:" + EditorMask + "} " + this.SeparatorText + " {1:" + EditorMask + "}", start, end);
            }
            return result;
        }


        public override DateTime? CoerceStartValue(DateTime? OriginValue)
        {
            return DateTimeHelper.FirstDayInMonth(base.CoerceStartValue(OriginValue));

        }

        public override DateTime? CoerceEndValue(DateTime? OriginValue)
        {
            return DateTimeHelper.LastDayInMonth(base.CoerceEndValue(OriginValue));
        }

    }
}
