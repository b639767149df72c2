/*
 * Display style that shows times only. Selection offers time without date, the mask is the short
 * time format "t", and "Uhr" follows the last printed time. CreateDisplayText builds the text from
 * the editor's start and end values.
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
	public class DateRangeEditTimeOnlyStyleSettings : DateRangeEditStyleSettingsBase
	{
		#region Properties

		/// <summary>
		/// Open-ended ranges put NoEndPrefix before the start, or NoStartPrefix before the end,
		/// separated by one space.
		/// </summary>
		public string NoEndPrefix { get; set; } = "ab";
		public string NoStartPrefix { get; set; } = "bis";
		public string NoRangeText { get; set; } = "keine Angabe";
		public string SeparatorText { get; set; } = "-";
		#endregion

		#region Overriden Methods
		public override string EditorMask
		{
			get { return "t"; }
		}
		public override double DefaultWidth
		{
			get { return 150; }
		}
		public override double EditorWidth
		{
			get { return 40; }
		}

		public override bool UseTimeSelection
		{
			get { return true; }
		}
		public override bool UseDateSelection
		{
			get { return false; }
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

			// Equal values print one time. The both-null case has already returned the null text.
			if (start == end)
			{
					result = string.Format("{0:" + EditorMask + "} Uhr", start);
			}
			else if (start == null)
			{
				result = this.NoStartPrefix + " " + string.Format("{0:" + EditorMask + "} Uhr", end);
			}
			else if (end == null)
			{
				result = this.NoEndPrefix + " " + string.Format("{0:" + EditorMask + "} Uhr", start);
			}
			else
			{
					// The "t" format ignores the date part, so two values on different days with
					// the same time print that time twice.
					result = string.Format("{0:" + EditorMask + "} " + this.SeparatorText + " {1:" + EditorMask + "} Uhr", start, end);
			}
			return result;
		}


	}
}
