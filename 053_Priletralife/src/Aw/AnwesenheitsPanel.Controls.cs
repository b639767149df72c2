/*
 * Defines the data model and styling for a day-by-day attendance grid drawn directly onto drawing
 * contexts instead of through item controls. A DataTable owns arrays of DataColumn and DataRow
 * objects, each DataRow maps columns to DataCell objects, and every one of them keeps a
 * back-reference to its table so it can reach the panel and the shared zoom factor. Sizes and
 * fonts are stored for a zoom of 1 and multiplied by AnwesenheitsGrid.ZoomValue when read.
 * Subclasses override Render, which adds outline geometry and glyph runs to a shared DrawContext.
 * When text is not ready yet, Render raises the NeedsUpdate flag.
 */
using DevExpress.Xpf.Core;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;

#nullable enable

namespace Priletra.life.Aw
{
	/// <summary>
	/// Static colour, pen, brush and size settings for the grid. Theme-dependent members pick
	/// between the dark and light variants through a cached dark-theme flag. The remaining members
	/// ask App for named brushes, or build new frozen pens and brushes, on every read.
	/// </summary>
	public abstract class AwTheme
	{
		/// <summary>
		/// Null means the theme has not been checked since startup or since the last theme change,
		/// so the next IsDarkTheme read asks App again.
		/// </summary>
		static System.Nullable<System.Boolean> _IsDarkTheme;

		static
		AwTheme()
		{
			// Subscribing in the static constructor hooks the theme-change event once per process,
			// before any theme member is first used.
			global::DevExpress.Xpf.Core.Native.CommonThemeHelper.ApplicationThemeChangedWeakEvent+=ThemeChanged;
		}

		/// <summary>
		/// Clears the cache instead of recomputing it, so the new theme is only queried on the next
		/// read of IsDarkTheme.
		/// </summary>
		private static
		void ThemeChanged(object sender, System.EventArgs? e)
			=>
			_IsDarkTheme=null;

		/// <summary>
		/// Parses a colour string with ColorHelper. The null-forgiving return passes whatever the
		/// helper produced straight to the caller.
		/// </summary>
		internal static
		System.Windows.Media.Color GetColor(System.String ColorString)
		{
			var color = Raldero.Components.Media.ColorHelper.ConvertFromString(ColorString);
			return color!;
		}

		/// <summary>
		/// Returns a new, unfrozen brush on every call.
		/// </summary>
		internal static
		System.Windows.Media.SolidColorBrush GetBrush(System.String ColorString)
			=>
			new System.Windows.Media.SolidColorBrush(GetColor(ColorString));

		/// <summary>
		/// Computed lazily with ??=, so App.IsInDarkTheme runs at most once between theme changes.
		/// </summary>
		public static
		System.Boolean IsDarkTheme
			=>
			_IsDarkTheme??=App.IsInDarkTheme();

		public static
		System.Windows.Media.Pen AnwesenheitsGridBorder
			=>
			IsDarkTheme ? AwThemeDark.AnwesenheitsGridBorder : AwThemeLight.AnwesenheitsGridBorder;

		public static
		System.Windows.Media.Brush RowHeaderForeground
			=>
			IsDarkTheme ? AwThemeDark.RowHeaderForeground : AwThemeLight.RowHeaderForeground;

		public static
		System.Windows.Media.Brush RowHeaderBackground
			=>
			IsDarkTheme ? AwThemeDark.RowHeaderBackground : AwThemeLight.RowHeaderBackground;

		public static
		System.Windows.Media.Brush ArbeitstagBackground
			=>
			IsDarkTheme ? AwThemeDark.ArbeitstagBackground : AwThemeLight.ArbeitstagBackground;

		public static
		System.Windows.Media.Brush WochenendeBackground
			=>
			IsDarkTheme ? AwThemeDark.WochenendeBackground : AwThemeLight.WochenendeBackground;

		public static
		System.Windows.Media.Brush AusserhalbFörderzeitraum
			=>
			IsDarkTheme ? AwThemeDark.AusserhalbFörderzeitraum : AwThemeLight.AusserhalbFörderzeitraum;

		public static
		System.Windows.Media.Brush Schreibgeschützt
			=>
			IsDarkTheme ? AwThemeDark.Schreibgeschützt : AwThemeLight.Schreibgeschützt;

		public static
		System.Windows.Media.Brush SummaryBackground
			=>
			IsDarkTheme ? AwThemeDark.SummaryBackground : AwThemeLight.SummaryBackground;

		public static
		System.Windows.Media.Brush SummaryForeground
			=>
			IsDarkTheme ? AwThemeDark.SummaryForeground : AwThemeLight.SummaryForeground;

		public static
		System.Windows.Media.SolidColorBrush BemerkungenFill
			=>
			IsDarkTheme ? AwThemeDark.BemerkungenFill : AwThemeLight.BemerkungenFill;

		public static
		System.Windows.Media.Pen BemerkungenBorder
			=>
			IsDarkTheme ? AwThemeDark.BemerkungenBorder : AwThemeLight.BemerkungenBorder;


		/// <summary>
		/// The sizes below are values at zoom 1. Callers such as DataTable.BezeichnungWidth and
		/// DatumsColumn.OnZoomChanged scale and round them themselves.
		/// </summary>
		public static
		double TitelFontSize
			=>
			16d;

		public static
		System.Windows.Media.Brush ColumnHeaderForeground
			=>
			App.GetBrush("QlGrayDark", true);

		public static
		System.Windows.Media.Brush ColumnHeaderPlanForeground
			=>
			App.GetBrush("QlGrayDark", true);

		public static
		System.Windows.Media.Brush ColumnHeaderLightForeground
			=>
			App.GetBrush("QlBlueDark", true);

		public static
		System.Windows.Media.Brush ColumnHeaderLightPlanForeground
			=>
			App.GetBrush("QlYellowDark", true);

		public static
		System.Windows.Media.Brush ColumnHeaderBackground
			=>
			App.GetBrush("QlBlueLight", true);

		public static
		System.Windows.Media.Brush ColumnHeaderPlanBackground
			=>
			App.GetBrush("QlYellowLight", true);

		public static
		double ColumnHeaderFontSize
			=>
			11d;

		public static
		double ColumnHeaderHeight
			=>
			32;

		public static
		double RowHeaderFontSize
			=>
			14d;

		public static
		double RowHeaderWidth
			=>
			200;

		public static
		double HalfDayWithTimeFontSize
			=>
			9;

		public static
		double FullDayWithTimeFontSize
			=>
			13;

		public static
		double HalfDayFontSize
			=>
			14;

		public static
		double FullDayFontSize
			=>
			18;

		public static
		double BemerkungenHeight
			=>
			11;

		public static
		double SummaryFontSize
			=>
			16;

		public static
		double SummaryWithTimeFontSize
			=>
			14;

		public static
		double SummaryZeitFontSize
			=>
			9;

		public static
		double SummaryZeitBoxHeight
			=>
			12;

		/// <summary>
		/// Each read constructs and freezes a new Pen, so two reads never return the same instance.
		/// </summary>
		public static
		System.Windows.Media.Pen SummaryBemerkungenBorder
			=>
			Freeze(new System.Windows.Media.Pen
			{
				Brush=App.GetBrush("QlGrayDark", true),
				Thickness=1
			});

		public static
		System.Windows.Media.Brush SummaryBemerkungenBackground
			=>
			App.GetBrush("White", true);

		public static
		System.Windows.Media.Brush SummaryBemerkungenForeground
			=>
			App.GetBrush("Black", true);

		public static
		double SummaryBemerkungenWidth
			=>
			18;

		public static
		double SummaryBemerkungenHeight
			=>
			16;

		public static
		double SummaryBemerkungenFontSize
			=>
			8.25;

		public static
		double ZeitBoxFontSize
			=>
			9;

		public static
		double ZeitBoxHeight
			=>
			12;

		public static
		System.Windows.Media.Pen ZeitBoxBorder
			=>
			Freeze(new System.Windows.Media.Pen
			{
				Brush=App.GetBrush("QlGrayLight", true),
				Thickness=1
			});

		public static
		System.Windows.Media.Brush ZeitBoxBackground
			=>
			App.GetBrush("QlGrayLighter", true);

		public static
		System.Windows.Media.Brush ZeitBoxPlanZeit
			=>
			App.GetBrush("QlYellowDark", true);

		public static
		System.Windows.Media.Brush ZeitBoxAwZeit
			=>
			App.GetBrush("QlGreenDark", true);

		public static
		System.Windows.Media.Brush ZeitBoxFehlZeit
			=>
			App.GetBrush("QlRedDark", true);

		public static
		System.Windows.Media.Brush ContextMenuPlanZeit
			=>
			App.GetBrush("QlYellowLighter", true);

		public static
		System.Windows.Media.Brush ContextMenuAwZeit
			=>
			App.GetBrush("QlGreenLight", true);

		public static
		System.Windows.Media.Brush ContextMenuFehlZeit
			=>
			App.GetBrush("QlRedLight", true);

		/// <summary>
		/// Semi-transparent blue fill with alpha 70 out of 255, frozen as soon as it is created.
		/// </summary>
		public static
		System.Windows.Media.Brush OverlayBrush
			=>
			Freeze(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(70, 0, 150, 222)));

		public static
		System.Windows.Media.Brush OverlayBorderBrush
			=>
			System.Windows.Media.Brushes.Transparent;

		public static
		System.Windows.Media.Pen OverlayPen
			=>
			Freeze(new System.Windows.Media.Pen(Freeze(App.GetBrush("QlBlueDark", true)), 1));

		public static
		System.Windows.Media.Pen NoPen
			=>
			Freeze(new System.Windows.Media.Pen
			{
				Brush=Freeze(System.Windows.Media.Brushes.Transparent),
				Thickness=0
			});

		/// <summary>
		/// Freezes the object and returns that same instance, so a new brush or pen can be frozen
		/// inline where it is built. A frozen Freezable can no longer be changed and can be shared
		/// across threads.
		/// </summary>
		public static
		T Freeze<T>(T b) where T:System.Windows.Freezable
		{
			b.Freeze();
			return b;
		}

		/// <summary>
		/// The protected constructor plus the abstract modifier stop instantiation; the class is
		/// only a holder for static members.
		/// </summary>
		protected
		AwTheme()
		{
		}
	}

	/// <summary>
	/// A plain settable record of one attendance template entry, with an ID, labels, colour
	/// strings, sort order and flags. Nothing in this class reads or checks the values.
	/// </summary>
	public class AwVorlage
	{
		public
		System.Int32 ID { get; set; }

		public
		System.String? Bezeichnung { get; set; }

		public
		System.String? emawName { get; set; }

		public
		System.String? emawNamePlanung { get; set; }

		public
		System.String? FarbeHintergrund { get; set; }

		public
		System.String? FarbeVordergrund { get; set; }

		public
		System.Boolean IstEmawRelevant { get; set; }

		public
		System.Boolean IstPlanung { get; set; }

		public
		System.Int32 Reihenfolge { get; set; }

		public
		System.String? Symbol { get; set; }

		public
		System.Boolean Untermenue { get; set; }

		public
		System.Int32? SummenID { get; set; }
	}

	/// <summary>
	/// Groups the collections that describe one week, such as participant weeks, texts and legend
	/// entries. Every collection may be null.
	/// </summary>
	public class AwWoche
	{
		public
		System.Collections.Generic.IEnumerable<TnWoche>? Tn { get; set; }

		public
		System.Collections.Generic.IEnumerable<TnText>? Texte { get; set; }

		public
		System.Collections.Generic.IEnumerable<Legende>? Legende { get; set; }

		public
		System.Collections.Generic.IEnumerable<Raldero.Infrastructure.WritableTuple<System.String, System.String>>? LegendeVerbleibsgruende { get; set; }

		public
		System.Collections.Generic.IEnumerable<Raldero.Infrastructure.WritableTuple<System.String, System.String>>? LegendeBeendigungsgruende { get; set; }
	}

	/// <summary>
	/// Base class for one cell at a row/column crossing. Row, Column and Grid are filled by
	/// DataRow.addCell, so they stay null until the cell is added.
	/// </summary>
	public abstract class DataCell
	{
		internal
		DataTable? Grid;

		public
		DataColumn? Column;

		public
		DataRow? Row;

		public abstract
		System.Collections.Generic.IEnumerable<System.Windows.FrameworkElement> RightContextMenuItems { get; }

		/// <summary>
		/// Implementations add their geometry and text to DrawContext. RealRect is the cell's full
		/// area and CellRect the area it is drawn into. They may raise NeedsUpdate when something,
		/// such as text glyphs, is not ready.
		/// </summary>
		public abstract
		void Render(
			System.Windows.Rect RealRect,
			System.Windows.Rect CellRect,
			DrawContext DrawContext,
			System.Boolean PlanungsMode,
			System.Boolean ShowPlanningMode,
			ref AnwesenheitsPanel.UpdateForm NeedsUpdate
		);

		public virtual
		void OnZoomChanged()
		{
		}

		public virtual
		void SaveData()
		{
		}

		public virtual
		void DataSet()
		{
		}
	}

	/// <summary>
	/// Base class for a grid column. Most members are plain label and flag properties, and Width is
	/// reported already multiplied by the current zoom.
	/// </summary>
	public class DataColumn
	{
		internal
		DataTable? Grid;

		public
		System.String? Name { get; set; }

		public
		System.String? Auftrag { get; set; }

		public virtual
		System.String? ToolTip
		{
			get;
			set;
		}

		public virtual
		System.String? ToolTip2
		{
			get;
			set;
		}

		public
		System.String? MonthYear { get; set; }

		public
		System.String? Datum { get; set; }

		/// <summary>
		/// The base column has no holiday; DatumsColumn overrides both holiday members.
		/// </summary>
		public virtual
		System.String? Feiertag
			=>
			null;

		public virtual
		System.Boolean IstFeiertag
			=>
			false;

		public
		System.String? AnwesenheitsBezeichnung { get; set; }

		public
		System.String? PlanungsBezeichnung { get; set; }

		public
		System.String? PlanungsBezeichnung2 { get; set; }

		public
		System.String? AnwesenheitsBezeichnung2 { get; set; }

		public
		System.String? AnwesendStunden { get; set; }

		public
		System.Boolean HasAnwesendStunden { get; set; }

		public
		System.String? FehlStunden { get; set; }

		public
		System.Boolean HasFehlStunden { get; set; }

		public
		System.String? PlanStunden { get; set; }

		public
		System.Boolean HasPlanStunden { get; set; }

		public
		System.Boolean HasBemerkungen { get; set; }

		public
		System.String? Bemerkungen { get; set; }

		public
		System.Boolean offDay { get; set; }

		public
		System.Boolean IsReadOnlyTime { get; set; }

		public
		System.Boolean IsReadOnlyFreeze { get; set; }

		public
		System.String? Anhörung { get; set; }

		/// <summary>
		/// The stored width is for zoom 1, and the getter scales and rounds it. Example: stored 50
		/// at zoom 1.25 gives 62.5, which Math.Round's default to-even mode turns into 62. The
		/// setter stores the unscaled value.
		/// </summary>
		public
		double Width
		{
			get =>
				System.Math.Round(_Width*AnwesenheitsGrid.ZoomValue);
			set =>
				_Width=value;
		}
		/// <summary>
		/// Position in DataTable.Columns, assigned by AddColoumn. addCell(int, …) depends on this
		/// matching the array index.
		/// </summary>
		internal
		System.Int32 ID;

		double
		_Width;

		/// <summary>
		/// Left and Right are plain fields with no logic here; they are filled from outside.
		/// </summary>
		public
		double Left;

		public
		double Right;

		public virtual
		void OnZoomChanged()
		{
		}

		public virtual
		void Render(
			System.Windows.Rect RealRect,
			System.Windows.Rect CellRect,
			DrawContext DrawContext,
			System.Boolean PlanungsMode,
			System.Boolean ShowFullDate,
			ref AnwesenheitsPanel.UpdateForm NeedsUpdate
		)
		{
		}
	}

	/// <summary>
	/// Base class for a grid row. It owns the cells keyed by column and a zoom-scaled height that
	/// works like DataColumn.Width.
	/// </summary>
	public class DataRow
	{
		internal
		DataTable? Grid;

		/// <summary>
		/// Keyed by column instance, so each column can hold at most one cell per row.
		/// </summary>
		public
		System.Collections.Generic.Dictionary<DataColumn, DataCell> Cells=new System.Collections.Generic.Dictionary<DataColumn, DataCell>();

		public
		System.String? MonthYear { get; set; }

		public
		System.String? DayString { get; set; }

		public virtual
		System.String? Name
		{
			get;
			set;
		}

		public
		System.String? Auftrag { get; set; }

		public
		System.String? Status { get; set; }

		public
		data.ValueTypeClasses.ZeitraumType? Zeitraum { get; set; }

		public
		System.String? ToolTip { get; set; }

		public
		System.String? ToolTip2 { get; set; }

		public
		System.DateTime? ColumnDate { get; set; }

		public
		System.String? Feiertag { get; set; }

		public
		System.String? AnwesenheitsBezeichnung { get; set; }

		public
		System.String? PlanungsBezeichnung { get; set; }

		public
		System.String? AnwesenheitsBezeichnung2 { get; set; }

		public
		System.String? PlanungsBezeichnung2 { get; set; }

		public
		System.String? AnwesendStunden { get; set; }

		public
		System.String? FehlStunden { get; set; }

		public
		System.String? PlanStunden { get; set; }

		public
		System.Boolean HasAnwesendStunden { get; set; }

		public
		System.Boolean HasFehlStunden { get; set; }

		public
		System.Boolean HasPlanStunden { get; set; }

		public
		System.String? Bemerkungen { get; set; }

		public
		System.Boolean HasBemerkungen { get; set; }

		public
		System.String? Anhörung { get; set; }

		public
		System.Boolean offDay { get; set; }

		public
		System.Boolean IsReadOnlyTime { get; set; }

		public
		System.Boolean IsReadOnlyFreeze { get; set; }

		public
		System.Boolean IsReadOnlyAGH { get; set; }

		/// <summary>
		/// A row not yet attached to a table counts as read-only.
		/// </summary>
		public
		System.Boolean IsReadOnlyPage
			=>
			Grid?.IsReadOnly??true;

		public
		double Height
		{
			get =>
				System.Math.Round(_Height*AnwesenheitsGrid.ZoomValue);
			set =>
				_Height=value;
		}
		internal
		System.Int32 ID;

		private double _Height;

		/// <summary>
		/// Starts at 1 and only changes when OnZoomChanged copies the global zoom, so ZoomValue is
		/// the zoom this row last reacted to.
		/// </summary>
		private double lastzoom=1;

		/// <summary>
		/// Dictionary.Add throws if the column already has a cell in this row. The cell gets this
		/// row's Grid, so the row's Grid should be set before cells are added.
		/// </summary>
		public
		void addCell(DataColumn Column, DataCell Cell)
		{
			Cells.Add(Column, Cell);
			Cell.Column=Column;
			Cell.Row=this;
			Cell.Grid=Grid;
		}

		/// <summary>
		/// Looks the column up by array index, so ColumnID must be a valid index into Grid.Columns,
		/// and Grid must be non-null.
		/// </summary>
		public
		void addCell(System.Int32 ColumnID, DataCell Cell)
		{
			var column = Grid!.Columns[ColumnID];
			Cells.Add(column, Cell);
			Cell.Column=column;
			Cell.Row=this;
			Cell.Grid=Grid;
		}

		public
		double ZoomValue
			=>
			lastzoom;

		public virtual
		void OnZoomChanged()
			=>
			lastzoom=AnwesenheitsGrid.ZoomValue;

		public virtual
		void Render(System.Int32 Index, System.Windows.Rect RealRect, System.Windows.Rect CellRect, System.Windows.Media.StreamGeometryContext GeoHeaderLeftContext, System.Collections.Generic.List<IGlyphtext> GlyphHeaderDrawing, ref AnwesenheitsPanel.UpdateForm NeedsUpdate)
		{
		}
	}

	/// <summary>
	/// Owns the column and row arrays, caches the summary cells, and passes save and load calls on
	/// to every cell.
	/// </summary>
	public class DataTable
	{
		/// <summary>
		/// A new random Guid per instance identifies the table.
		/// </summary>
		public readonly System.Guid ID=System.Guid.NewGuid();

		public
		System.String Titel;

		/// <summary>
		/// Both arrays are replaced, never resized in place, by AddColoumn and AddRows.
		/// GetSummaryCells detects changes by comparing references.
		/// </summary>
		public
		DataColumn[] Columns=System.Array.Empty<DataColumn>();

		public
		DataRow[] Rows=System.Array.Empty<DataRow>();

		public
		bool IsReadOnly;

		SummaryCell[]? _SummaryCells;

		/// <summary>
		/// Builds the list of SummaryCell cells once and caches it until AddColoumn or AddRows
		/// clears the cache. The loop snapshots both arrays, walks rows outer and columns inner,
		/// and runs again if either array reference changed meanwhile, so the result always matches
		/// one consistent pair of arrays.
		/// </summary>
		public
		SummaryCell[] GetSummaryCells()
		{
			SummaryCell[] cells;
			DataRow[] rows;
			DataColumn[] _Columns;
			do
			{
				if(_SummaryCells==null)
				{
					_Columns=Columns;
					rows=Rows;
					cells=(from row in rows
						from column in _Columns
						where row.Cells.ContainsKey(column)
						select row.Cells[column]).OfType<SummaryCell>().ToArray();
				}
				else
					return _SummaryCells;
			}
			while(rows!=Rows||_Columns!=Columns);

			// Only a result whose snapshots still equal the current arrays is stored in the cache.
			return _SummaryCells=cells;
		}

		internal
		AnwesenheitsPanel? Panel;

		public
		double LastZoom;

		public
		double BezeichnungWidth
			=>
			System.Math.Round(AwTheme.RowHeaderWidth * AnwesenheitsGrid.ZoomValue);

		public
		double HeaderHeight
			=>
			System.Math.Round(AwTheme.ColumnHeaderHeight * AnwesenheitsGrid.ZoomValue);

		public
		DataTable(System.String Titel="")
			=>
			this.Titel=Titel;

		/// <summary>
		/// Numbers the new columns from the current length. With 3 existing columns, two new ones
		/// get IDs 3 and 4, matching their positions after concatenation. It also attaches them to
		/// this table, zeroes LastZoom and drops the summary cache.
		/// </summary>
		public
		void AddColoumn(System.Collections.Generic.IEnumerable<DataColumn> newColumns)
		{
			var Index = Columns.Length;
			foreach(var Column in newColumns)
			{
				Column.ID=Index;
				Column.Grid=this;
				Index++;
			}

			Columns=Columns.Concat(newColumns).ToArray();
			LastZoom=0;
			_SummaryCells=null;
		}

		/// <summary>
		/// Builds the export model from the TeilnehmerRow rows and DatumsColumn columns only; other
		/// row and column types are skipped.
		/// </summary>
		internal
		Content.Library.Templates.AwListeExportModel CreateExportModel(data.EntityClasses.Auftraege Auftrag, System.Int32? AbschnittID, AnwesenheitPageViewModel ViewModel)
		{
			var model = new Content.Library.Templates.AwListeExportModel
				{
					TokenizerIDs = Rows.OfType<TeilnehmerRow>()
						.Select(cRow => cRow.TvID)
						.ToArray(),
					TokenizerReferenceType = Raldero.Tokens.ReferenceType.Teilnahme
				};

			// A selected section's period overrides the view model's start and end dates.
			var referenzDatum = ViewModel.SelectedAbschnitt?.Zeitraum.Von ?? ViewModel.Datum;
			var EndeDatum = ViewModel.SelectedAbschnitt?.Zeitraum.Bis ?? ViewModel.EndDatum;

			model.Auftrag = Auftrag;
			model.AbschnittID = AbschnittID;
			model.Referenzdatum = referenzDatum;
			model.Start = referenzDatum;
			model.Ende = EndeDatum;

			model.Jahr = referenzDatum.Year;
			// Month is set to the first day of the reference month.
			model.Monat = new System.DateTime(referenzDatum.Year, referenzDatum.Month, 1);
			model.MonatZahl = referenzDatum.Month;
			model.MonatJahr = referenzDatum.ToString("MMMM yyyy");
			// The escaped slash is written as a literal "/" rather than the culture's date
			// separator. The result is the month without a leading zero, a slash, then the
			// four-digit year.
			model.MonatJahrKurz = referenzDatum.ToString("M\\/yyyy");

			model.Liste = Rows.OfType<TeilnehmerRow>()
				.Select(cRow => new Content.Library.Templates.AwListeExportRowModel(cRow, Auftrag))
				.ToArray();

			model.Header = Columns.OfType<DatumsColumn>()
				.Select(cRow => new Content.Library.Templates.AwListeExportHeaderModel(cRow, Auftrag))
				.ToArray();
			return model;
		}

		/// <summary>
		/// Like AddColoumn, IDs continue from the current row count. Example: with 10 rows, the
		/// first new row gets ID 10.
		/// </summary>
		public
		void AddRows(System.Collections.Generic.IEnumerable<DataRow> newRows)
		{
			var Index = Rows.Length;
			foreach(var Row in newRows)
			{
				Row.ID=Index;
				Index++;
			}

			Rows=Rows.Concat(newRows).ToArray();
			_SummaryCells=null;
		}

		/// <summary>
		/// Asks every cell in every row to save; the base DataCell implementation does nothing.
		/// </summary>
		public
		void SaveData()
		{
			foreach(var row in Rows)
				foreach(var data in row.Cells.Values)
					data.SaveData();
		}

		public
		void DataSet()
		{
			foreach(var row in Rows)
				foreach(var data in row.Cells.Values)
					data.DataSet();
		}
	}

	/// <summary>
	/// A column for one calendar day. It draws the day in its header, looks up public holidays from
	/// the panel and rebuilds its text glyphs whenever the zoom changes.
	/// </summary>
	public
	class DatumsColumn : DataColumn
	{
		private
		System.String?
		_Feiertag;

		private
		System.Boolean?
		_IstFeiertag;

		public
		System.String Header;

		public
		System.String Status
			=>
			null!;

		public
		data.ValueTypeClasses.ZeitraumType Zeitraum
			=>
			null!;

		/// <summary>
		/// The four glyph factories stay null until OnZoomChanged runs with a table and panel
		/// attached. Until then Render only requests a text update.
		/// </summary>
		TextToGlyphFactory? MonthYearGlyphFactory;

		TextToGlyphFactory? DayHorizontalGlyphFactory;

		TextToGlyphFactory? DayVerticalTopGlyphFactory;

		TextToGlyphFactory? DayVerticalBottomGlyphFactory;

		public
		System.Boolean IsReadOnlyAGH { get; set; }

		public
		System.Boolean IsReadOnlyPage
			=>
			Grid!.IsReadOnly;

		public
		System.String? DayString { get; set; }

		public
		System.DateTime ColumnDate { get; set; }

		public
		System.Int32? UE
		{
			get;
			set;
		}

		private
		double lastzoom = 1;

		private
		readonly
		System.String FullDateString;

		/// <summary>
		/// The header is the two-digit day and the base width is 50 at zoom 1. FullDateString is
		/// two-digit month, slash, two-digit year, abbreviated day name, comma, space, two-digit
		/// day and a period.
		/// </summary>
		public
		DatumsColumn(System.DateTime Datum)
		{
			ColumnDate=Datum;
			Header=Datum.Day.ToString("00");
			FullDateString = ColumnDate.ToString("MM\\/yyddd, dd.");
			Width=50;
		}

		/// <summary>
		/// Caches the holiday name. A day without a holiday caches an empty string, so the panel's
		/// holiday list is searched only once. It requires Grid.Panel to be set.
		/// </summary>
		public override
		System.String? Feiertag
			=>
				_Feiertag??=Grid
					.Panel!._Feiertage
					.FirstOrDefault(x=>x.Tag==ColumnDate.Date)?.Bezeichnung??string.Empty;

		/// <summary>
		/// Cached the same way as Feiertag, so a holiday list changed later is not noticed by this
		/// column.
		/// </summary>
		public override
		System.Boolean IstFeiertag
			=>
				_IstFeiertag??=Grid!
					.Panel!._Feiertage
					.Any(x=>x.Tag==ColumnDate.Date);

		public
		double ZoomValue => lastzoom;

		/// <summary>
		/// Records the zoom and rebuilds the header glyphs at the scaled font size. If the day name
		/// has n characters, the string is 10+n long. For n=2 the ranges are (0,5) for month/year,
		/// (5,7) for day name through day, (9,2) for the day digits and (5,2) for the day name
		/// alone.
		/// </summary>
		public override
		void OnZoomChanged()
		{
			lastzoom=AnwesenheitsGrid.ZoomValue;
			if(Grid?.Panel!=null&&!string.IsNullOrWhiteSpace(FullDateString))
			{
				var factories=Grid.Panel!.GetGlyphFactories(FullDateString, Math.Round(AwTheme.ColumnHeaderFontSize*lastzoom), true, [new(0, 5),
					new(5, FullDateString.Length-5),
					new(FullDateString.Length-3, 2),
					new(5, FullDateString.Length-10)
				], true);
				// Factories are taken by the position of their range, so the day name becomes the
				// upper vertical text and the day digits the lower one.
				MonthYearGlyphFactory=factories[0];
				DayHorizontalGlyphFactory=factories[1];
				DayVerticalTopGlyphFactory=factories[3];
				DayVerticalBottomGlyphFactory=factories[2];
			}
		}

		/// <summary>
		/// Always outlines CellRect into the HUD geometry. It then draws either the full-date pair
		/// (day text over month/year in the lighter colour) or the two-line vertical layout, and
		/// finally a holiday corner marker.
		/// </summary>
		public override
		void Render(
			Rect RealRect,
			Rect CellRect,
			DrawContext DrawContext,
			System.Boolean PlanungsMode,
			System.Boolean ShowFullDate,
			ref AnwesenheitsPanel.UpdateForm NeedsUpdate
		)
		{

			var formatMonthYear = MonthYearGlyphFactory;
			var formatdayHorizontal = DayHorizontalGlyphFactory;
			var formatdayVerticalTop = DayVerticalTopGlyphFactory;
			var formatdayVerticalBottom = DayVerticalBottomGlyphFactory;

			var ContextHudHeaderLeft=DrawContext.Hud.Context;
			var ContextHudHeaderLeftBemerkungen=DrawContext.HudBemerkungen.Context;
			// The outline figure is filled, and its closing PolyLineTo segments are stroked with
			// smooth joins.
			ContextHudHeaderLeft.BeginFigure(CellRect.TopLeft, true, false);
			ContextHudHeaderLeft.PolyLineTo([
				CellRect.TopRight,CellRect.BottomRight,CellRect.BottomLeft,CellRect.TopLeft
			], true, true);
			if(ShowFullDate)
			{
				// In full-date mode the horizontal and month/year factories are used, but the test
				// checks the vertical ones. All four are set together in OnZoomChanged, so they
				// are null or non-null as a group.
				if(formatdayVerticalTop!=null&&formatdayVerticalBottom!=null)
				{
					DrawContext.HudTexte.Add(formatdayHorizontal!.BuildGlyphRun(PlanungsMode?AwTheme.ColumnHeaderPlanForeground:AwTheme.ColumnHeaderForeground, CellRect, new(Math.Floor(RealRect.Left+(RealRect.Width-formatdayHorizontal.Size.Width)/2)+0.5, Math.Floor(RealRect.Bottom-7*AnwesenheitsGrid.ZoomValue)-0.5-Math.Floor(formatdayHorizontal.Size.Height))));
					DrawContext.HudTexte.Add(formatMonthYear!.BuildGlyphRun(PlanungsMode?AwTheme.ColumnHeaderLightPlanForeground:AwTheme.ColumnHeaderLightForeground, CellRect, new(Math.Floor(RealRect.Left+(RealRect.Width-formatMonthYear.Size.Width)/2)+0.5, Math.Floor(RealRect.Bottom-7*AnwesenheitsGrid.ZoomValue)+1.5)));
				}
				else if(NeedsUpdate<AnwesenheitsPanel.UpdateForm.TextUpdate)
					NeedsUpdate=AnwesenheitsPanel.UpdateForm.TextUpdate;
			}
			else if(formatdayVerticalTop!=null&&formatdayVerticalBottom!=null)
			{
				DrawContext.HudTexte.Add(formatdayVerticalTop.BuildGlyphRun(PlanungsMode?AwTheme.ColumnHeaderPlanForeground:AwTheme.ColumnHeaderForeground, CellRect, new(Math.Floor(RealRect.Left+(RealRect.Width-formatdayVerticalTop.Size.Width)/2)+0.5, Math.Floor(RealRect.Bottom-7*AnwesenheitsGrid.ZoomValue)-0.5-Math.Floor(formatdayVerticalTop.Size.Height))));
				DrawContext.HudTexte.Add(formatdayVerticalBottom.BuildGlyphRun(PlanungsMode?AwTheme.ColumnHeaderPlanForeground:AwTheme.ColumnHeaderForeground, CellRect, new(Math.Floor(RealRect.Left+(RealRect.Width-formatdayVerticalBottom.Size.Width)/2)+0.5, Math.Floor(RealRect.Bottom-7*AnwesenheitsGrid.ZoomValue)+1.5)));
			}
			else if(NeedsUpdate<AnwesenheitsPanel.UpdateForm.TextUpdate)
				NeedsUpdate=AnwesenheitsPanel.UpdateForm.TextUpdate;

			// The marker size follows the zoom this column last saw: 11 at zoom 1.
			var m = AwTheme.BemerkungenHeight*lastzoom;
			// The triangle is drawn only for a holiday, and only when its top-right corner
			// overlaps CellRect. A cell whose corner lies outside that area gets no marker.
			if(!string.IsNullOrWhiteSpace(Feiertag)&&RealRect.Right-m<CellRect.Right&&RealRect.Top+m>CellRect.Top)
			{
				// Filled, unclosed triangle running along the top edge, down the right edge and
				// back, inset by one pixel from the top and right.
				ContextHudHeaderLeftBemerkungen.BeginFigure(new(RealRect.Right-m, RealRect.Top+1), true, false);
				ContextHudHeaderLeftBemerkungen.PolyLineTo([
					new(RealRect.Right-1, RealRect.Top+1),
					new(RealRect.Right-1, RealRect.Top+m),
					new(RealRect.Right-m, RealRect.Top+1)
				], true, false);
			}
		}
	}
}
