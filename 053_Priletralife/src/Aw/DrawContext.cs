/*
 * Collects shapes into separate frozen StreamGeometry buckets through DrawStream.Context, then
 * ToDrawList turns them into an ordered list of draw stages that paint fills, borders and glyph
 * texts onto a DrawingContext. List order is paint order, so later stages cover earlier ones. Each
 * DrawStream hands out its geometry once and then starts empty again.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Drawing = System.Windows.Media.Drawing;
using Point = System.Windows.Point;

namespace Priletra.life.Aw;

/// <summary>
/// Sammelt alles einmalig in StreamGeometry auf, daraus werden die Zeichenstufen zusammengebaut.
/// </summary>
public class DrawContext
{
	public IGlyphtext TitelText;
	
	/// <summary>
	/// ToArray runs the whole list at once, so every stream is closed on this call. Streams not
	/// refilled before a second call give null geometry, and those stages draw nothing. PlanMode
	/// only chooses the header brush for Content, Hud and Titel.
	/// </summary>
	public IEnumerable<IDrawStage> ToDrawList(bool PlanMode)
	{ 
		return	
			DrawGeometry()
				.ToArray();

		// The order is layered: backgrounds first, then content and its texts, then the read-only
		// and outside-funding-period overlays above the content, and finally the HUD and title,
		// which stay on top.
		IEnumerable<IDrawStage> DrawGeometry() =>
			[
				new DrawGeo(AwTheme.ArbeitstagBackground, AwTheme.AnwesenheitsGridBorder, Arbeitstag.ToGeometry()),
				new DrawGeo(AwTheme.SummaryBackground, AwTheme.AnwesenheitsGridBorder, Summary.ToGeometry()),
				new DrawGeo(AwTheme.WochenendeBackground, AwTheme.AnwesenheitsGridBorder, Wochenende.ToGeometry()),

				..HintergründeOhneBorder.Values.Select(x=>new DrawGeo(x.Item1, x.Item2.ToGeometry())),
				..HintergründeMitBorder.Values.Select(x=>new DrawGeo(x.Item1, AwTheme.AnwesenheitsGridBorder, x.Item2.ToGeometry())),

				new DrawGeo(AwTheme.ZeitBoxBackground, AwTheme.ZeitBoxBorder, ZeitBox.ToGeometry()),
				new DrawGeo(PlanMode?AwTheme.ColumnHeaderPlanBackground:AwTheme.ColumnHeaderBackground, AwTheme.AnwesenheitsGridBorder, Content.ToGeometry()),
				new DrawGeo(AwTheme.BemerkungenFill, AwTheme.BemerkungenBorder, ContentBemerkungen.ToGeometry()),

				new DrawText(ContentTexte),

				new DrawGeo(AwTheme.SummaryBemerkungenBackground, AwTheme.SummaryBemerkungenBorder, SummaryOverlay.ToGeometry()),
				new DrawGeo(AwTheme.Schreibgeschützt, Schreibgeschützt.ToGeometry()),
				new DrawGeo(AwTheme.AusserhalbFörderzeitraum, AusserhalbFörderzeitraum.ToGeometry()),

				new DrawText(OverlayTexte),

				new DrawGeo(PlanMode?AwTheme.ColumnHeaderPlanBackground:AwTheme.ColumnHeaderBackground, AwTheme.AnwesenheitsGridBorder, Hud.ToGeometry()),
				new DrawGeo(AwTheme.RowHeaderBackground, AwTheme.AnwesenheitsGridBorder, HudRowHeader.ToGeometry()),
				new DrawText(HudTexte),
				new DrawGeo(AwTheme.BemerkungenFill, AwTheme.BemerkungenBorder, HudBemerkungen.ToGeometry()),

				new DrawGeo(PlanMode?AwTheme.ColumnHeaderPlanBackground:AwTheme.ColumnHeaderBackground, AwTheme.AnwesenheitsGridBorder, Titel.ToGeometry()),
				new DrawText([TitelText])
			];		
	}

	public DrawStream Hud = new DrawStream();
	public DrawStream HudRowHeader = new DrawStream();
	public List<IGlyphtext> HudTexte = new List<IGlyphtext>();
	public DrawStream Titel = new DrawStream();
	public DrawStream HudBemerkungen = new DrawStream();
	public DrawStream Arbeitstag = new DrawStream();
	public DrawStream Wochenende = new DrawStream();
	public DrawStream Summary = new DrawStream();
	/// <summary>
	/// Each key holds a fill brush and the stream of shapes painted with it. This dictionary's
	/// entries also get the grid border pen.
	/// </summary>
	public Dictionary<string, System.Tuple<Brush, DrawStream>
	> HintergründeMitBorder = new ();
	public Dictionary<string, System.Tuple<Brush, DrawStream>
	> HintergründeOhneBorder = new ();
	public DrawStream SummaryOverlay = new DrawStream();
	public DrawStream Schreibgeschützt = new DrawStream();
	public DrawStream AusserhalbFörderzeitraum = new DrawStream();
	public List<IGlyphtext> OverlayTexte = new List<IGlyphtext>();
	public DrawStream ZeitBox = new DrawStream();
	public DrawStream Content = new DrawStream();
	public DrawStream ContentBemerkungen = new DrawStream();
	public List<IGlyphtext> ContentTexte = new List<IGlyphtext>();

}

class DrawGeo : IDrawStage
{
	/// <summary>
	/// Without a pen, Foreground stays null and only the fill is drawn.
	/// </summary>
	public DrawGeo(Brush Background, Geometry Geometry)
	{
		this.Background = Background;
		this.Geometry = Geometry;
	}

	public DrawGeo(Brush Background, Pen Foreground, Geometry Geometry) : this(Background, Geometry)
	{
		this.Foreground = Foreground;
	}

	private readonly Brush Background;

	private readonly Pen Foreground;


	private readonly Geometry Geometry;

	public void Draw(DrawingContext drawingContext)
	{
		// Geometry is null when the stream was never opened or was already consumed, so that stage
		// is skipped.
		if (Geometry != null) drawingContext.DrawGeometry(Background, Foreground, Geometry);
	}
}

/// <summary>
/// erlaubt das Sammeln von Geometriedaten in einem Format, das sich in einen StreamGeometry{Context, Geo} umdrehen lässt.
/// Stream(Geometry) ist aber nicht serialisierbar.
/// </summary>
public class DrawStream
{
	/// <summary>
	/// Closes the open context, freezes the geometry and clears both fields, so the next Context
	/// access begins a new geometry. It returns null if nothing was opened since the last call. For
	/// example, a figure added and then two calls give the frozen geometry first and null second.
	/// </summary>
	public StreamGeometry ToGeometry()
	{
		var Geo = _Geo;
		if (Geo != null)
		{
			_Context.Close();
			_Geo.Freeze();
			_Context = null;
			_Geo = null!;
		}
		return Geo;
	}

	/// <summary>
	/// Creates and opens a geometry on first access and returns that same context until ToGeometry
	/// closes it.
	/// </summary>
	public StreamGeometryContext Context
	{
		get
		{
			if (this._Context == null)
			{
				this._Geo = new StreamGeometry();
				this._Context = this._Geo.Open();
			}
			return this._Context;
		}
	}

	private StreamGeometry _Geo;
	private StreamGeometryContext _Context;
}

class DrawText(IEnumerable<IGlyphtext> texte) : IDrawStage
{
	public readonly IEnumerable<IGlyphtext> texte = texte;

	public void Draw(DrawingContext drawingContext)
	{
		// Flattens every text's drawings into one group. The texts are read at draw time, so a
		// list passed in shows its contents as they are then.
		drawingContext.DrawDrawing(new DrawingGroup() { Children = new DrawingCollection(texte.SelectMany(y => y.getDrawing())) });
	}
}
