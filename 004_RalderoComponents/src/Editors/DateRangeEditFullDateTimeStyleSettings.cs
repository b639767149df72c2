/*
 * Display style with both date and time selection that uses the general short date/time format "g"
 * and appends "Uhr" after each printed time. A value at exactly midnight is shown as a date
 * without a time. CreateDisplayText follows the same null, equal and open-ended cases as the other
 * styles.
 */
using Raldero.Infrastructure;
using System;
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
	public class DateRangeEditFullDateTimeStyleSettings : DateRangeEditStyleSettingsBase
	{
		#region Properties

		public string NoEndPrefix { get; set; } = "seit dem";
		public string NoStartPrefix { get; set; } = "bis zum";
		public string NoRangeText { get; set; } = "keine Angabe";
		public string SeparatorText { get; set; } = "-";

		#endregion

		#region Overriden Methods
		public override string EditorMask
		{
			get { return "g"; }
		}
		/// <summary>
		/// Separate date and time masks let a same-day range print its date only once.
		/// </summary>
		public string EditorMaskDate
		{
			get { return "d"; }
		}
		public string EditorMaskTime
		{
			get { return "t"; }
		}

		public override double DefaultWidth
		{
			get { return 303; }
		}
		public override double EditorWidth
		{
			get { return 100; }
		}

		public override bool UseTimeSelection
		{
			get { return true; }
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
				// A time of day of exactly zero counts as "no time", so only the short date is
				// printed.
				if (start.Value.TimeOfDay == TimeSpan.Zero)
					result = string.Format("{0:" + EditorMaskDate + "}", start);
				else
					result = string.Format("{0:" + EditorMask + "} Uhr", start);
			}
			else if (start == null)
			{
				if (end.Value.TimeOfDay == TimeSpan.Zero)
					result = this.NoStartPrefix + " " + string.Format("{0:" + EditorMaskDate + "}", end);
				else
					result = this.NoStartPrefix + " " + string.Format("{0:" + EditorMask + "} Uhr", end);
			}
			else if (end == null)
			{
				if (start.Value.TimeOfDay == TimeSpan.Zero)
					result = this.NoEndPrefix + " " + string.Format("{0:" + EditorMaskDate + "}", start);
				else
					result = this.NoEndPrefix + " " + string.Format("{0:" + EditorMask + "} Uhr", start);
			}
			else
			{
				// On the same calendar day, the date is printed once, then the start and end times
				// joined by SeparatorText with no spaces, e.g. date 14:00-16:00 Uhr under a
				// 24-hour culture. Different days print two full date-times. This branch never
				// drops a midnight time.
				if (start.Value.Date == end.Value.Date)
					result = string.Format("{0:" + EditorMaskDate + "} {0:" + EditorMaskTime + "}" + this.SeparatorText + "{1:" + EditorMaskTime + "} Uhr", start, end);
				else
					result = string.Format("{0:" + EditorMask + "} Uhr " + this.SeparatorText + " {1:" + EditorMask + "} Uhr", start, end);
			}

			return result;
		}

	}
}
