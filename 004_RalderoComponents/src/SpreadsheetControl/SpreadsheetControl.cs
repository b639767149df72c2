/*
 * Hosts a spreadsheet control that, under a dark application theme, rewrites the loaded workbook's
 * colours into themed counterparts and puts the originals back around saves made through its save
 * overrides. It also swaps fonts and adds zoom helpers. A theme switch, a document load or a save
 * calls InvertColors, which walks the workbook's theme, styles, worksheets, tables, cells,
 * conditional formats, shapes and pictures. Most visits only queue a (colour, action) pair in
 * ColorReplacements, and the queued actions run together at the end of the walk before the list is
 * cleared. AreColorsInverted records which state the document is in, and the forward and reverse
 * colours come from one static map that every instance shares.
 */
using DevExpress.Spreadsheet;
using DevExpress.Xpf.Spreadsheet;
using DevExpress.XtraSpreadsheet.Commands;
using Raldero.Components.Media;
using Raldero.Infrastructure.Collections;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;

namespace Raldero.Components.SpreadsheetControl
{
	public class SpreadsheetControl : DevExpress.Xpf.Spreadsheet.SpreadsheetControl
	{
		#region Instance Data
		/// <summary>
		/// Static, so all control instances share it. The forward direction of GetColorPendant
		/// fills it through GetOrAdd, and the reverse direction reads it back with GetKey to find
		/// the colour a themed one was produced from.
		/// </summary>
		static PairDictionary<Color, Color> themeColorsMapping = new PairDictionary<Color, Color>();

		/// <summary>
		/// True while the document holds themed colours. InvertColors compares it with its argument
		/// to skip a second pass in the same direction, and OnDocumentLoaded resets it because a
		/// freshly loaded document holds its original colours.
		/// </summary>
		bool AreColorsInverted;
		/// <summary>
		/// Queue of (colour, action) pairs built during one traversal.
		/// ConvertColorsForTheme(IWorkbook) runs the actions after the walk and InvertColors then
		/// empties it, so it holds nothing between passes.
		/// </summary>
		ColorReplacementList ColorReplacements = new ColorReplacementList();
		#endregion

		#region Construction
		public SpreadsheetControl()
		{
			// Each instance listens to the application-wide theme event, so switching theme remaps
			// or restores the open document without reloading it.
			StaticProperties.ThemeChanged += ThemeChanged;
			PropertyChanged += ControlPropertyChanged;
		}
		#endregion

		private void ControlPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
		}
		private void ThemeChanged(object sender, EventArgs e)
		{
			// A dark theme maps the colours forward (argument false), and any other theme restores
			// the originals (argument true). Either call does nothing when the document is already
			// in that state.
			if (StaticProperties.IsDarkTheme == true)
				InvertColors(Document, false);
			else
				InvertColors(Document, true);
		}

		public override void LoadDocument()
		{
			base.LoadDocument();
		}

		/// <summary>
		/// Acts only under a dark theme. When revert is true it restores the original colours, and
		/// when it is false it maps them forward, both through the same guarded InvertColors.
		/// </summary>
		void ColorCorrection(bool revert)
		{
			if (StaticProperties.IsDarkTheme == true)
				InvertColors(Document, revert);
		}

		protected override void OnDocumentLoaded(object sender, EventArgs e)
		{
			// Reset before the base handler so the following ColorCorrection treats the new
			// document as holding original colours. A true value left over from the previous
			// document would make the forward pass skip.
			AreColorsInverted = false;
			base.OnDocumentLoaded(sender, e);
			// Font substitution runs before the colour pass, on the workbook's original styles.
			SetDefaultStyles(Document);
			ColorCorrection(false);
		}
		public override bool SaveDocument()
		{
			// With a dark theme this makes sure colours are in the original state before the base
			// save. It does nothing if they are already restored.
			ColorCorrection(true);
			var result = base.SaveDocument();
			// A cancelled save raises no DocumentSaved, so the colours are mapped again here too.
			ColorCorrection(false);
			return result;
		}
		/// <summary>
		/// Follows the same revert, save and reapply sequence as the parameterless overload, with
		/// the window passed to the base save.
		/// </summary>
		public override bool SaveDocument(System.Windows.Forms.IWin32Window parent)
		{
			ColorCorrection(true);
			var result = base.SaveDocument(parent);
			ColorCorrection(false);
			return result;
		}
		public override void SaveDocumentAs()
		{
			ColorCorrection(true);
			base.SaveDocumentAs();
			ColorCorrection(false);
		}
		public override void SaveDocumentAs(System.Windows.Forms.IWin32Window parent)
		{
			ColorCorrection(true);
			base.SaveDocumentAs(parent);
			ColorCorrection(false);
		}
		protected override void OnDocumentSaved(object sender, EventArgs e)
		{
			// With a dark theme this maps the colours again once the save has finished.
			ColorCorrection(false);
			base.OnDocumentSaved(sender, e);
		}

		void SetDefaultStyles(IWorkbook Book)
		{
			// The style loop runs inside one update batch.
			BeginUpdate();
			foreach (var style in Book.Styles)
			{
				ReplaceFonts(style);
			}
			EndUpdate();
		}

		#region Inverted Colors
		void InvertColors(IWorkbook Book, bool invert)
		{
			// Runs only when the flag equals the argument. With false and the flag false it maps
			// forward and sets the flag, and with true and the flag true it restores and clears
			// it. For example, SaveDocument followed by OnDocumentSaved makes two forward calls in
			// a row, and only the first one converts.
			if (AreColorsInverted == invert)
			{ 
				BeginUpdate();
				ConvertColorsForTheme(Book, invert);
				// Cleared after the actions have run so the next pass starts with an empty queue
				// and no action from this pass runs again.
				ColorReplacements.Clear();
				AreColorsInverted = !invert;
				EndUpdate();
			}
		}
		void ConvertColorsForTheme(IWorkbook book, bool invert)
		{
			ConvertColorsForTheme(book.Theme, invert);
			foreach (var style in book.Styles)
				ConvertColorsForTheme(style, invert);
			var sheets = book.Sheets.OfType<Worksheet>().ToArray();
			foreach (var sheet in sheets)
				ConvertColorsForTheme(sheet, invert);

			// The 56 workbook palette entries are converted directly here rather than queued, and
			// unlike most other colours they are not filtered by alpha.
			for (int i = 0; i < 56; i++)
				book.ColorPalette[i] = GetColorPendant(book.ColorPalette[i], invert);

			// Each queued action receives the colour it was registered with and changes its target
			// only if the target still has that colour. A target reached more than once, such as a
			// cell visited as an existing cell and again inside the used range, is converted by
			// its first action and skipped by the later ones.
			foreach (var (color, action) in ColorReplacements)
				action(color);
		}

		void ConvertColorsForTheme(WorkbookTheme theme, bool invert)
		{
			// The lambdas below edit this one captured scheme. Only the Hyperlink action writes it
			// back with theme.SetColors, so the other theme colour changes reach the workbook
			// theme through that call.
			ThemeColorScheme currentColors = theme.GetColors();
			if (IsColorToProceed(currentColors.Accent1))
				ColorReplacements.Add(currentColors.Accent1, c => { if (c == currentColors.Accent1) currentColors.Accent1 = GetColorPendant(c, invert); });

			if (IsColorToProceed(currentColors.Accent2))
				ColorReplacements.Add(currentColors.Accent2, c => { if (c == currentColors.Accent2) currentColors.Accent2 = GetColorPendant(c, invert); });

			if (IsColorToProceed(currentColors.Accent3))
				ColorReplacements.Add(currentColors.Accent3, c => { if (c == currentColors.Accent3) currentColors.Accent3 = GetColorPendant(c, invert); });

			if (IsColorToProceed(currentColors.Accent4))
				ColorReplacements.Add(currentColors.Accent4, c => { if (c == currentColors.Accent4) currentColors.Accent4 = GetColorPendant(c, invert); });

			if (IsColorToProceed(currentColors.Accent5))
				ColorReplacements.Add(currentColors.Accent5, c => { if (c == currentColors.Accent5) currentColors.Accent5 = GetColorPendant(c, invert); });

			if (IsColorToProceed(currentColors.Accent6))
				ColorReplacements.Add(currentColors.Accent6, c => { if (c == currentColors.Accent6) currentColors.Accent6 = GetColorPendant(c, invert); });

			if (IsColorToProceed(currentColors.Dark1))
				ColorReplacements.Add(currentColors.Dark1, c => { if (c == currentColors.Dark1) currentColors.Dark1 = GetColorPendant(c, invert); });

			if (IsColorToProceed(currentColors.Dark2))
				ColorReplacements.Add(currentColors.Dark2, c => { if (c == currentColors.Dark2) currentColors.Dark2 = GetColorPendant(c, invert); });

			if (IsColorToProceed(currentColors.Light1))
				ColorReplacements.Add(currentColors.Light1, c => { if (c == currentColors.Light1) currentColors.Light1 = GetColorPendant(c, invert); });

			if (IsColorToProceed(currentColors.Light2))
				ColorReplacements.Add(currentColors.Light2, c => { if (c == currentColors.Light2) currentColors.Light2 = GetColorPendant(c, invert); });

			if (IsColorToProceed(currentColors.FollowedHyperlink))
				ColorReplacements.Add(currentColors.FollowedHyperlink, c => { if (c == currentColors.FollowedHyperlink) currentColors.FollowedHyperlink = GetColorPendant(c, invert); });

			if (IsColorToProceed(currentColors.Hyperlink))
				ColorReplacements.Add(currentColors.Hyperlink, c => { if (c == currentColors.Hyperlink) currentColors.Hyperlink = GetColorPendant(c, invert); theme.SetColors(currentColors); });
		}

		void ConvertColorsForTheme(Worksheet sheet, bool invert)
		{
			// Cells are reached both one by one and through the used, printable and data ranges.
			// The equality check inside each queued action keeps these overlapping visits from
			// converting twice.
			foreach (var table in sheet.Tables)
				ConvertColorsForTheme(table, invert);
			foreach (var cell in sheet.GetExistingCells())
				ConvertColorsForTheme(cell, invert);
			ConvertColorsForTheme(sheet.GetUsedRange(), invert);
			ConvertColorsForTheme(sheet.GetPrintableRange(), invert);
			ConvertColorsForTheme(sheet.GetDataRange(), invert);

			foreach (var cf in sheet.ConditionalFormattings)
				ConvertColorsForTheme(cf, invert);
			foreach (var shape in sheet.Shapes)
				ConvertColorsForTheme(shape, invert);
			foreach (var ctrl in sheet.FormControls)
				ConvertColorsForTheme(ctrl, invert);
			foreach (var pic in sheet.Pictures)
				ConvertColorsForTheme(pic, invert);
		}
		void ConvertColorsForTheme(ConditionalFormatting format, bool invert)
		{
			// Cases are tested in order, so a value matching more than one listed type goes to the
			// first matching case. Unlisted kinds are left as they are.
			switch (format)
			{
				case DataBarConditionalFormatting dbitem:
					ConvertColorsForTheme(dbitem, invert);
					break;
				case IconSetConditionalFormatting isitem:
					ConvertColorsForTheme(isitem, invert);
					break;
				case ColorScale3ConditionalFormatting cs3item:
					ConvertColorsForTheme(cs3item, invert);
					break;
				case ColorScale2ConditionalFormatting cs2item:
					ConvertColorsForTheme(cs2item, invert);
					break;
				case AverageConditionalFormatting acitem:
					ConvertColorsForTheme(acitem, invert);
					break;
				case ExpressionConditionalFormatting eitem:
					ConvertColorsForTheme(eitem, invert);
					break;
				case FormulaExpressionConditionalFormatting feitem:
					ConvertColorsForTheme(feitem, invert);
					break;
				case RangeConditionalFormatting ritem:
					ConvertColorsForTheme(ritem, invert);
					break;
				case RankConditionalFormatting ricitem:
					ConvertColorsForTheme(ricitem, invert);
					break;
				case SpecialConditionalFormatting sitem:
					ConvertColorsForTheme(sitem, invert);
					break;
				case TextConditionalFormatting textitem:
					ConvertColorsForTheme(textitem, invert);
					break;
				case TimePeriodConditionalFormatting tpitem:
					ConvertColorsForTheme(tpitem, invert);
					break;
				default:
					break;
			}
		}
		void ConvertColorsForTheme(DataBarConditionalFormatting condition, bool invert)
		{
			if (IsColorToProceed(condition.AxisColor))
				ColorReplacements.Add(condition.AxisColor, c => { if (c == condition.AxisColor) condition.AxisColor = GetColorPendant(c, invert); });
			if (IsColorToProceed(condition.BorderColor))
				ColorReplacements.Add(condition.BorderColor, c => { if (c == condition.BorderColor) condition.BorderColor = GetColorPendant(c, invert); });
			if (IsColorToProceed(condition.Color))
				ColorReplacements.Add(condition.Color, c => { if (c == condition.Color) condition.Color = GetColorPendant(c, invert); });
			if (IsColorToProceed(condition.NegativeBarBorderColor))
				ColorReplacements.Add(condition.NegativeBarBorderColor, c => { if (c == condition.NegativeBarBorderColor) condition.NegativeBarBorderColor = GetColorPendant(c, invert); });
			if (IsColorToProceed(condition.NegativeBarColor))
				ColorReplacements.Add(condition.NegativeBarColor, c => { if (c == condition.NegativeBarColor) condition.NegativeBarColor = GetColorPendant(c, invert); });
		}
		void ConvertColorsForTheme(IconSetConditionalFormatting condition, bool invert)
		{
		}
		void ConvertColorsForTheme(ColorScale3ConditionalFormatting condition, bool invert)
		{
			ConvertColorsForTheme((ColorScale2ConditionalFormatting)condition, invert);
		}
		void ConvertColorsForTheme(ColorScale2ConditionalFormatting condition, bool invert)
		{
		}
		/// <summary>
		/// This overload and the ones that follow forward the rule's Formatting to the shared
		/// Formatting overload, which queues fill, font and border colours.
		/// </summary>
		void ConvertColorsForTheme(AverageConditionalFormatting condition, bool invert)
		{
			ConvertColorsForTheme(condition.Formatting, invert);
		}
		void ConvertColorsForTheme(ExpressionConditionalFormatting condition, bool invert)
		{
			ConvertColorsForTheme(condition.Formatting, invert);
		}
		void ConvertColorsForTheme(FormulaExpressionConditionalFormatting condition, bool invert)
		{
			ConvertColorsForTheme(condition.Formatting, invert);
		}
		void ConvertColorsForTheme(RangeConditionalFormatting condition, bool invert)
		{
			ConvertColorsForTheme(condition.Formatting, invert);
		}
		void ConvertColorsForTheme(RankConditionalFormatting condition, bool invert)
		{
			ConvertColorsForTheme(condition.Formatting, invert);
		}
		void ConvertColorsForTheme(SpecialConditionalFormatting condition, bool invert)
		{
			ConvertColorsForTheme(condition.Formatting, invert);
		}
		void ConvertColorsForTheme(TextConditionalFormatting condition, bool invert)
		{
			ConvertColorsForTheme(condition.Formatting, invert);
		}
		void ConvertColorsForTheme(TimePeriodConditionalFormatting condition, bool invert)
		{
			ConvertColorsForTheme(condition.Formatting, invert);
		}
		/// <summary>
		/// The border colour is queued here, while the fill and the native image go to their own
		/// overloads.
		/// </summary>
		void ConvertColorsForTheme(Picture pic, bool invert)
		{
			if (IsColorToProceed(pic.BorderColor))
				ColorReplacements.Add(pic.BorderColor, c => { if (c == pic.BorderColor) pic.BorderColor = GetColorPendant(c, invert); });
			ConvertColorsForTheme(pic.Fill, invert);
			ConvertColorsForTheme(pic.Image.NativeImage, invert);
		}
		void ConvertColorsForTheme(Image? image, bool invert)
		{
			// A null image matches neither case and is skipped.
			switch (image)
			{
				case Bitmap bitmap:
					ConvertColorsForTheme(bitmap, invert);
					break;
				case Metafile metafile:
					ConvertColorsForTheme(metafile, invert);
					break;
			}
		}
		void ConvertColorsForTheme(Metafile image, bool invert)
		{
		}
		void ConvertColorsForTheme(Bitmap image, bool invert)
		{
			if (image == null) return;
			ConvertColorsForTheme(image.Palette, invert);
		}
		void ConvertColorsForTheme(ColorPalette palette, bool invert)
		{
			// Palette entries are converted immediately instead of queued, and fully transparent
			// entries are kept.
			for (int i = 0; i < palette.Entries.Length; i++)
			{
				if (IsColorToProceed(palette.Entries[i]))
					palette.Entries[i] = GetColorPendant(palette.Entries[i], invert);
			}
		}

		void ConvertColorsForTheme(Table table, bool invert)
		{
			ConvertColorsForTheme(table.Range, invert);
			ConvertColorsForTheme(table.DataRange, invert);
			ConvertColorsForTheme(table.HeaderRowRange, invert);
			ConvertColorsForTheme(table.TotalRowRange, invert);
			// Built-in table styles are skipped, so only custom styles are converted.
			if (!table.Style.BuiltIn)
				ConvertColorsForTheme(table.Style, invert);
		}
		void ConvertColorsForTheme(TableStyle style, bool invert)
		{
			if (style == null) return;
			style.BeginUpdate();
			// Every value of the element type enum is visited, so each part of a custom style gets
			// its fill, font and borders queued.
			foreach (TableStyleElementType elementType in Enum.GetValues(typeof(TableStyleElementType)))
			{
				var element = style.TableStyleElements[elementType];
				ConvertColorsForTheme(element.Fill, invert);
				ConvertColorsForTheme(element.Font, invert);
				ConvertColorsForTheme(element.Borders, invert);
			}
			style.EndUpdate();
		}
		void ConvertColorsForTheme(SpreadsheetFont font, bool invert)
		{
			if (font == null) return;
			if (IsColorToProceed(font.Color))
				ColorReplacements.Add(font.Color, c => { if (c == font.Color) font.Color = GetColorPendant(c, invert); });
		}
		void ConvertColorsForTheme(FormControl control, bool invert)
		{
			if (control == null) return;
			// A form control is handled as a shape: its fill, its outline and its text.
			ConvertColorsForTheme((Shape)control, invert);
		}
		void ConvertColorsForTheme(ShapeFormatBase control, bool invert)
		{
			ConvertColorsForTheme(control.Fill, invert);
			ConvertColorsForTheme(control.Outline, invert);
		}
		void ConvertColorsForTheme(Shape shape, bool invert)
		{
			if (shape == null) return;
			ConvertColorsForTheme((ShapeFormatBase)shape, invert);
			ConvertColorsForTheme((ShapeText)shape.ShapeText, invert);
		}
		void ConvertColorsForTheme(DevExpress.Spreadsheet.Drawings.ShapeFill fill, bool invert)
		{
			if (fill == null) return;
			// Only solid, gradient and pattern fills are handled, and any other fill type keeps
			// its colours.
			switch (fill.FillType)
			{
				case DevExpress.Spreadsheet.Drawings.ShapeFillType.Solid:
					if (fill.SolidFill == null) return;
					if (IsColorToProceed(fill.SolidFill.Color))
						ColorReplacements.Add(fill.SolidFill.Color, c =>
						{
							// Rechecked inside the action because the fill can change between
							// queueing and running.
							if (fill.SolidFill == null) return;
							if (fill.SolidFill.Color == c) fill.SetSolidFill(GetColorPendant(c, invert));
						});
					break;
				case DevExpress.Spreadsheet.Drawings.ShapeFillType.Gradient:
					if (fill.GradientFill == null) return;
					// A gradient is keyed on its first stop. When that stop still has the
					// registered colour, every stop is rebuilt at once through
					// CreateGradientStops.
					if (IsColorToProceed(fill.GradientFill.Stops[0].Color))
						ColorReplacements.Add(fill.GradientFill.Stops[0].Color, c =>
						{
							if (fill.GradientFill.Stops[0].Color == c)
								fill.SetGradientFill(fill.GradientFill.GradientType, CreateGradientStops(fill.GradientFill.Stops, invert));
						});
					break;
				case DevExpress.Spreadsheet.Drawings.ShapeFillType.Pattern:
					if (fill.PatternFill == null) return;
					if (IsColorToProceed(fill.PatternFill.ForegroundColor))
						ColorReplacements.Add(fill.PatternFill.ForegroundColor, c =>
						{
							// Keyed on the foreground colour, but the pattern is replaced whole,
							// so the background colour is converted in the same call.
							if (fill.PatternFill.ForegroundColor == c)
								fill.SetPatternFill(
									GetColorPendant(fill.PatternFill.ForegroundColor, invert),
									GetColorPendant(fill.PatternFill.BackgroundColor, invert),
									fill.PatternFill.PatternType);
						});
					break;
			}
		}
		/// <summary>
		/// Maps each stop colour through GetColorPendant and keeps its position. For example, stops
		/// A at 0 and B at 1 become pendant(A) at 0 and pendant(B) at 1.
		/// </summary>
		DevExpress.Spreadsheet.Drawings.GradientStopInfo[] CreateGradientStops(GradientStopCollection stops, bool invert)
		{
			List<DevExpress.Spreadsheet.Drawings.GradientStopInfo> result = new List<DevExpress.Spreadsheet.Drawings.GradientStopInfo>(stops.Count);
			for (int i = 0; i < stops.Count; i++)
				result.Add(new DevExpress.Spreadsheet.Drawings.GradientStopInfo() { Color = GetColorPendant(stops[i].Color, invert), Position = stops[i].Position });
			return result.ToArray();
		}
		void ConvertColorsForTheme(DevExpress.Spreadsheet.Drawings.ShapeOutline outline, bool invert)
		{
			// Only solid outlines that have a fill object are queued, and outlines with other fill
			// types keep their colour.
			if (outline != null && outline.FillType == DevExpress.Spreadsheet.Drawings.ShapeFillType.Solid && outline.SolidFill != null)
			{
				var o = outline;
				if (IsColorToProceed(o.SolidFill.Color))
					ColorReplacements.Add(o.SolidFill.Color, c =>
					{
						if (o.SolidFill.Color == c) o.SolidFill.Color = GetColorPendant(c, invert);
					});
			}
		}
		void ConvertColorsForTheme(ShapeText text, bool invert)
		{
			if (text == null) return;

			// The whole character range of the shape text is converted.
			if (text.Characters() != null)
				ConvertColorsForTheme(text.Characters(), invert);
		}
		void ConvertColorsForTheme(ShapeTextRange text, bool invert)
		{
			if (text == null) return;

			// The font colour is queued here, and the range's fill and outline go through the
			// ShapeFormatBase overload.
			if (text.Font != null && IsColorToProceed(text.Font.Color))
				ColorReplacements.Add(text.Font.Color, c => { if (text.Font.Color == c) text.Font.Color = GetColorPendant(c, invert); });
			ConvertColorsForTheme((ShapeFormatBase)text, invert);
		}
		void ConvertColorsForTheme(Cell cell, bool invert)
		{
			ConvertColorsForTheme((CellRange)cell, invert);
		}
		void ConvertColorsForTheme(CellRange range, bool invert)
		{
			if (range == null) return;
			// For a merged range, the formatting of each merged area is queued. The range itself
			// is also queued when it equals the first cell of the first merged area.
			if (range.IsMerged)
			{
				var ranges = range.GetMergedRanges(); ranges.Count();
				foreach (var r in ranges)
					ConvertColorsForTheme((Formatting)r, invert);
				if (ranges.First()[0] == range)
					ConvertColorsForTheme((Formatting)range, invert);
			}
			else
				ConvertColorsForTheme((Formatting)range, invert);
		}
		void ConvertColorsForTheme(Style style, bool invert)
		{
			ConvertColorsForTheme((Formatting)style, invert);
		}
		void ConvertColorsForTheme(Formatting format, bool invert)
		{
			if (format == null) return;
			// A missing Flags object counts as all set, so fill, font and borders are all
			// processed. When Flags is present, only the parts it marks are processed; for
			// example, Fill true and Font false queues the fill but not the font.
			if (format.Flags?.Fill ?? true) ConvertColorsForTheme(format.Fill, invert);
			if (format.Flags?.Font ?? true) ConvertColorsForTheme(format.Font, invert);
			if (format.Flags?.Borders ?? true) ConvertColorsForTheme(format.Borders, invert);
		}
		void ConvertColorsForTheme(Fill fill, bool invert)
		{
			if (fill == null) return;
			// Both the background colour and the pattern colour of the fill are queued separately.
			if (IsColorToProceed(fill.BackgroundColor))
				ColorReplacements.Add(fill.BackgroundColor, c => { if (c == fill.BackgroundColor) fill.BackgroundColor = GetColorPendant(c, invert); });
			if (IsColorToProceed(fill.PatternColor))
				ColorReplacements.Add(fill.PatternColor, c => { if (c == fill.PatternColor) fill.PatternColor = GetColorPendant(c, invert); });
		}
		void ConvertColorsForTheme(Borders borders, bool invert)
		{
			if (borders == null) return;

			ConvertColorsForTheme(borders.TopBorder, invert);
			ConvertColorsForTheme(borders.BottomBorder, invert);
			ConvertColorsForTheme(borders.LeftBorder, invert);
			ConvertColorsForTheme(borders.RightBorder, invert);
			ConvertColorsForTheme(borders.InsideHorizontalBorders, invert);
			ConvertColorsForTheme(borders.InsideVerticalBorders, invert);
			// The diagonal border colour is queued only when the diagonal has both a line style
			// and a direction other than None.
			if (borders.DiagonalBorderLineStyle != BorderLineStyle.None &&
				borders.DiagonalBorderType != DiagonalBorderType.None &&
				IsColorToProceed(borders.DiagonalBorderColor))
				ColorReplacements.Add(borders.DiagonalBorderColor, c => { if (c == borders.DiagonalBorderColor) borders.DiagonalBorderColor = GetColorPendant(c, invert); });
		}
		void ConvertColorsForTheme(Border border, bool invert)
		{
			if (border == null) return;

			// Borders whose line style is None keep their colour.
			if (border.LineStyle != BorderLineStyle.None && IsColorToProceed(border.Color))
				ColorReplacements.Add(border.Color, c => { if (c == border.Color) border.Color = GetColorPendant(c, invert); });
		}

		/// <summary>
		/// When invert is true, this runs the reverse lookup GetKey on the static map. When it is
		/// false, it runs GetOrAdd with ColorHelper.GetThemedColor as the factory. A null colour is
		/// passed on as its default value.
		/// </summary>
		Color GetColorPendant(Color? color, bool invert)
		{
			return invert ? themeColorsMapping.GetKey(color.GetValueOrDefault()) : themeColorsMapping.GetOrAdd(color.GetValueOrDefault(), c => ColorHelper.GetThemedColor(c, true));
		}
		bool IsColorToProceed(Color color)
		{
			// Zero alpha marks a fully transparent colour, which the queuing callers leave as it
			// is. For example, ARGB (0, 255, 0, 0) is skipped while (255, 255, 0, 0) is converted.
			return color.A != 0;
		}

		#endregion
		#region Fonts
		void ReplaceFonts(Style style)
		{
			if (style == null) return;
			// Only the two listed family names are swapped, and every other font name stays as it
			// is.
			switch (style.Font.Name)
			{
				case "BundesSans":
					style.Font.Name = "Calibri";
					break;
				case "BundesSerif":
					style.Font.Name = "Cambria";
					break;
			}
		}
		#endregion
		#region ZoomSelection
		public void ZoomToSelection()
		{
			var selection = ActiveWorksheet.Selection;
			if (selection == null) return;
			// Zoom starts at 500 and decreases by 3 until the selection fits or the zoom can go no
			// lower. For example, 500,
			// 497, 494 and so on until the visible range contains the selection.
			ActiveViewZoom = 500;
			int z = ActiveViewZoom;
			// Scrolling first puts the selection's top-left cell at the top-left of the view, so
			// reducing the zoom only has to bring the far corner into view.
			ActiveWorksheet.ScrollTo(selection.TopRowIndex, selection.LeftColumnIndex);
			// The +1 makes the target reach one column and one row past the selection. For
			// example, columns 1 to 3 and rows 1 to 4 give a target of columns 1 to 4 and rows 1
			// to 5.
			var range = ActiveWorksheet.Range.FromLTRB(
				selection.LeftColumnIndex,
				selection.TopRowIndex,
				selection.RightColumnIndex + 1,
				selection.BottomRowIndex + 1);
			// The loop also stops once the zoom reaches 3 or below. Starting from 500, the steps
			// end at 5 and then 2, and 2 ends the loop. Reading ActiveViewZoom back detects a
			// value the control did not take, and the loop stops there.
			while (!VisibleRange.Contains(range) && z > 3)
			{
				z = z - 3;
				ActiveViewZoom = z;
				if (ActiveViewZoom != z) break;
			}
		}
		public void ZoomByDialog()
		{
			// Executes the control's built-in ViewZoom command with no argument.
			GetCommand(SpreadsheetCommandId.ViewZoom).Execute(null);
		}
		public void ZoomReset()
		{
			// Executes the control's built-in 100 percent zoom command with no argument.
			GetCommand(SpreadsheetCommandId.ViewZoom100Percent).Execute(null);
		}
		#endregion
	}
}
