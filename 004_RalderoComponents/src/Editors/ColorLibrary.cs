/*
 * Builds a fixed set of color palettes for DevExpress editors and exposes them together as one
 * PaletteCollection, StandardPalette. Each hand-made palette is a CustomPalette whose colors come
 * from ColorHelper.ColorFromHex applied to eight-digit hex strings. Two more entries come from
 * DevExpress's PredefinedColorCollections, one of them turned into a gradient palette by
 * ColorPalette.CreateGradientPalette. All members are static readonly, so the palettes are built
 * once and shared by every caller.
 */
using Raldero.Components.Media;
using DevExpress.Xpf.Editors;

namespace Raldero.Components.Editors {
	/// <summary>
	/// The private palettes are referenced only by StandardPalette below; UsedColorsName is the one
	/// other member reachable from outside the class, and only within the assembly.
	/// </summary>
	public static class ColorLibrary {
		/// <summary>
		/// Ten colors under a German display name, passed as the first constructor argument with
		/// the color array second; no third argument is given, unlike the two gradient palettes.
		/// </summary>
		private static readonly CustomPalette NeonPalette = new("Leuchtende Farben", new[] {
			ColorHelper.ColorFromHex("#FF61FF02"),
			ColorHelper.ColorFromHex("#FFFF1A00"),
			ColorHelper.ColorFromHex("#FFFFFD00"),
			ColorHelper.ColorFromHex("#FFE503FF"),
			ColorHelper.ColorFromHex("#FF00FFFF"),
			ColorHelper.ColorFromHex("#FFDAFD5D"),
			ColorHelper.ColorFromHex("#FF4179DE"),
			ColorHelper.ColorFromHex("#FF9D03FF"),
			ColorHelper.ColorFromHex("#FFFF0071"),
			ColorHelper.ColorFromHex("#FFD5ECF2"),
		});

		/// <summary>
		/// Ten colors, the same count as each blank-line-separated row of ten in
		/// Office2016GradientPalette below.
		/// </summary>
		private static readonly CustomPalette Office2016Palette = new("Designfarben 1", new[] {
			ColorHelper.ColorFromHex("#FFFFFFFF"),
			ColorHelper.ColorFromHex("#FF000000"),
			ColorHelper.ColorFromHex("#FFE7E6E6"),
			ColorHelper.ColorFromHex("#FF44546A"),
			ColorHelper.ColorFromHex("#FF5B9BD5"),
			ColorHelper.ColorFromHex("#FFED7D31"),
			ColorHelper.ColorFromHex("#FFA5A5A5"),
			ColorHelper.ColorFromHex("#FFFFC000"),
			ColorHelper.ColorFromHex("#FF4472C4"),
			ColorHelper.ColorFromHex("#FF70AD47"),
		});

		/// <summary>
		/// Unnamed (null) and holding fifty colors, written as five rows of ten separated by blank
		/// lines; the blank lines are layout only, and the array is one flat list of fifty. It
		/// passes true as a third constructor argument, as Office2023GradientPalette does, while
		/// the named palettes leave it out.
		/// </summary>
		private static readonly CustomPalette Office2016GradientPalette = new(null, new[] {
			ColorHelper.ColorFromHex("#FFF2F2F2"),
			ColorHelper.ColorFromHex("#FF7F7F7F"),
			ColorHelper.ColorFromHex("#FFD0CECE"),
			ColorHelper.ColorFromHex("#FFD6DCE4"),
			ColorHelper.ColorFromHex("#FFDEEBF6"),
			ColorHelper.ColorFromHex("#FFFBE5D5"),
			ColorHelper.ColorFromHex("#FFEDEDED"),
			ColorHelper.ColorFromHex("#FFFFF2CC"),
			ColorHelper.ColorFromHex("#FFD9E2F3"),
			ColorHelper.ColorFromHex("#FFE2EFD9"),
			
			ColorHelper.ColorFromHex("#FFD8D8D8"),
			ColorHelper.ColorFromHex("#FF595959"),
			ColorHelper.ColorFromHex("#FFAEABAB"),
			ColorHelper.ColorFromHex("#FFADB9CA"),
			ColorHelper.ColorFromHex("#FFBDD7EE"),
			ColorHelper.ColorFromHex("#FFF7CBAC"),
			ColorHelper.ColorFromHex("#FFDBDBDB"),
			ColorHelper.ColorFromHex("#FFFEE599"),
			ColorHelper.ColorFromHex("#FFB4C6E7"),
			ColorHelper.ColorFromHex("#FFC5E0B3"),

			ColorHelper.ColorFromHex("#FFBFBFBF"),
			ColorHelper.ColorFromHex("#FF3F3F3F"),
			ColorHelper.ColorFromHex("#FF757070"),
			ColorHelper.ColorFromHex("#FF8496B0"),
			ColorHelper.ColorFromHex("#FF9CC3E5"),
			ColorHelper.ColorFromHex("#FFF4B183"),
			ColorHelper.ColorFromHex("#FFC9C9C9"),
			ColorHelper.ColorFromHex("#FFFFD965"),
			ColorHelper.ColorFromHex("#FF8EAADB"),
			ColorHelper.ColorFromHex("#FFA8D08D"),

			ColorHelper.ColorFromHex("#FFA5A5A5"),
			ColorHelper.ColorFromHex("#FF262626"),
			ColorHelper.ColorFromHex("#FF3A3838"),
			ColorHelper.ColorFromHex("#FF323F4F"),
			ColorHelper.ColorFromHex("#FF2E75B5"),
			ColorHelper.ColorFromHex("#FFC55A11"),
			ColorHelper.ColorFromHex("#FF7B7B7B"),
			ColorHelper.ColorFromHex("#FFBF9000"),
			ColorHelper.ColorFromHex("#FF2F5496"),
			ColorHelper.ColorFromHex("#FF538135"),

			ColorHelper.ColorFromHex("#FF7F7F7F"),
			ColorHelper.ColorFromHex("#FF0C0C0C"),
			ColorHelper.ColorFromHex("#FF171616"),
			ColorHelper.ColorFromHex("#FF222A35"),
			ColorHelper.ColorFromHex("#FF1E4E79"),
			ColorHelper.ColorFromHex("#FF833C0B"),
			ColorHelper.ColorFromHex("#FF525252"),
			ColorHelper.ColorFromHex("#FF7F6000"),
			ColorHelper.ColorFromHex("#FF1F3864"),
			ColorHelper.ColorFromHex("#FF375623")
		},
		true
		);

		/// <summary>
		/// Ten colors, the same count as each group of ten in Office2023GradientPalette just below.
		/// </summary>
		private static readonly CustomPalette Office2023Palette = new("Designfarben 3", new[] {
			ColorHelper.ColorFromHex("#FFFFFFFF"),
			ColorHelper.ColorFromHex("#FF000000"),
			ColorHelper.ColorFromHex("#ffe8e8e8"),
			ColorHelper.ColorFromHex("#ff142740"),
			ColorHelper.ColorFromHex("#ff156082"),
			ColorHelper.ColorFromHex("#ffE97132"),
			ColorHelper.ColorFromHex("#ff196B24"),
			ColorHelper.ColorFromHex("#ff0F9ED5"),
			ColorHelper.ColorFromHex("#ffA02B93"),
			ColorHelper.ColorFromHex("#ff4EA72E"),
		});

		/// <summary>
		/// Also unnamed, with true as third argument and fifty colors like
		/// Office2016GradientPalette, but listed without blank-line breaks; counted in tens, the
		/// groups start at #fff2f2f2, #ffd9d9d9, #ffbfbfbf, #ffa7a6a7 and #ff808080.
		/// </summary>
		private static readonly CustomPalette Office2023GradientPalette = new(null, new[] {
			ColorHelper.ColorFromHex("#fff2f2f2"),
			ColorHelper.ColorFromHex("#ff808080"),
			ColorHelper.ColorFromHex("#ffd0d0d0"),
			ColorHelper.ColorFromHex("#ffdce9f8"),
			ColorHelper.ColorFromHex("#ffc4e5f3"),
			ColorHelper.ColorFromHex("#fff8e2d5"),
			ColorHelper.ColorFromHex("#ffc3f0ca"),
			ColorHelper.ColorFromHex("#ffcfecf9"),
			ColorHelper.ColorFromHex("#fff0d0ef"),
			ColorHelper.ColorFromHex("#ffdbf1d1"),
			ColorHelper.ColorFromHex("#ffd9d9d9"),
			ColorHelper.ColorFromHex("#ff585858"),
			ColorHelper.ColorFromHex("#ff747474"),
			ColorHelper.ColorFromHex("#ffacc8e9"),
			ColorHelper.ColorFromHex("#ffabc8e9"),
			ColorHelper.ColorFromHex("#fff3c9af"),
			ColorHelper.ColorFromHex("#ff8de191"),
			ColorHelper.ColorFromHex("#ff9ddbf6"),
			ColorHelper.ColorFromHex("#ffe0a0dc"),
			ColorHelper.ColorFromHex("#ffb8e5a3"),
			ColorHelper.ColorFromHex("#ffbfbfbf"),
			ColorHelper.ColorFromHex("#ff404040"),
			ColorHelper.ColorFromHex("#ff393939"),
			ColorHelper.ColorFromHex("#ff5b92d6"),
			ColorHelper.ColorFromHex("#ff5bb1df"),
			ColorHelper.ColorFromHex("#ffeaab88"),
			ColorHelper.ColorFromHex("#ff5ad15e"),
			ColorHelper.ColorFromHex("#ff75c8f1"),
			ColorHelper.ColorFromHex("#ffd372ca"),
			ColorHelper.ColorFromHex("#ff93d878"),
			ColorHelper.ColorFromHex("#ffa7a6a7"),
			ColorHelper.ColorFromHex("#ff262626"),
			ColorHelper.ColorFromHex("#ff393939"),
			ColorHelper.ColorFromHex("#ff315b94"),
			ColorHelper.ColorFromHex("#ff1e475f"),
			ColorHelper.ColorFromHex("#ffb65523"),
			ColorHelper.ColorFromHex("#ff1c501c"),
			ColorHelper.ColorFromHex("#ff2c749b"),
			ColorHelper.ColorFromHex("#ff74256f"),
			ColorHelper.ColorFromHex("#ff437c29"),
			ColorHelper.ColorFromHex("#ff808080"),
			ColorHelper.ColorFromHex("#ff0d0d0d"),
			ColorHelper.ColorFromHex("#ff161616"),
			ColorHelper.ColorFromHex("#ff1f3c63"),
			ColorHelper.ColorFromHex("#ff142e40"),
			ColorHelper.ColorFromHex("#ff793816"),
			ColorHelper.ColorFromHex("#ff133415"),
			ColorHelper.ColorFromHex("#ff1c4e68"),
			ColorHelper.ColorFromHex("#ff4f1948"),
			ColorHelper.ColorFromHex("#ff2b521a"),
		},
		true
		);

		/// <summary>
		/// Twenty colors in groups of ten, five and five; some hex values repeat across groups, for
		/// example E57428 in the first and last group and F7DA8E in the first two (written in
		/// different letter case).
		/// </summary>
		private static readonly CustomPalette QlPalette = new("Priletra.life-Farben", new[] {
			ColorHelper.ColorFromHex("#FF0072C6"),
			ColorHelper.ColorFromHex("#FF0BA04A"),
			ColorHelper.ColorFromHex("#FFE57428"),
			ColorHelper.ColorFromHex("#FFE42D2C"),
			ColorHelper.ColorFromHex("#FFA0519F"),
			ColorHelper.ColorFromHex("#ff83beec"),
			ColorHelper.ColorFromHex("#ff9ae69a"),
			ColorHelper.ColorFromHex("#ffF7DA8E"),
			ColorHelper.ColorFromHex("#fff67780"),
			ColorHelper.ColorFromHex("#ffd471d8"),

			ColorHelper.ColorFromHex("#FF92CBEE"),
			ColorHelper.ColorFromHex("#FFACD8B1"),
			ColorHelper.ColorFromHex("#FFF7DA8E"),
			ColorHelper.ColorFromHex("#FFF3B8B8"),
			ColorHelper.ColorFromHex("#FFDFBCD9"),

			ColorHelper.ColorFromHex("#ff0063b1"),
			ColorHelper.ColorFromHex("#ff309048"),
			ColorHelper.ColorFromHex("#ffE57428"),
			ColorHelper.ColorFromHex("#ffac2239"),
			ColorHelper.ColorFromHex("#ff543255"),
		});

		/// <summary>
		/// Static readonly fields are initialized in textual order, so every palette field
		/// referenced here must be declared above this line, or it would still be null when this
		/// array is built. The collection holds nine palettes in array order: the six fields above
		/// plus three built inline, one from PredefinedColorCollections.Standard and two from
		/// PredefinedColorCollections.Office (a named CustomPalette and an unnamed gradient
		/// palette).
		/// </summary>
		public static readonly PaletteCollection StandardPalette = new("Priletra.life-Palette", new ColorPalette[] {
			QlPalette,
			NeonPalette,
			new CustomPalette("Standardfarben", PredefinedColorCollections.Standard),
			Office2016Palette, Office2016GradientPalette,
			new CustomPalette("Designfarben 2", PredefinedColorCollections.Office),
			ColorPalette.CreateGradientPalette(null, PredefinedColorCollections.Office),
			Office2023Palette, 
			Office2023GradientPalette
		}
		);

		/// <summary>
		/// Internal, so only code in the same assembly can read this label; nothing in this class
		/// uses it.
		/// </summary>
		internal static readonly string UsedColorsName = "Bereits verwendete Farben";
	}
}
