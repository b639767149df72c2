/*
 * Extends the DevExpress popup colour editor with a fixed set of palettes and an optional palette
 * of colours already in use. The static palettes are built once at type initialization and
 * gathered in StandardPalette, and each instance's constructor copies that list into its own
 * Palettes collection. Assigning UsedColors fires UsedColorsChanged, which swaps the used-colours
 * palette in that per-instance collection, so the change stays within that picker's list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using DevExpress.Xpf.Editors;
using System.Windows.Controls;
using DevExpress.Xpf.Core;

namespace seltania.controlsWPF
{
    public class XamColorPicker : PopupColorEdit
    {
        /// <summary>
        /// Large chips, no "no colour" button, and the "more colours" button; the palettes start as
        /// a per-picker copy of the StandardPalette collection.
        /// </summary>
        public XamColorPicker()
        {
            ChipSize = ChipSize.Large;
            ShowNoColorButton = false;
            ShowMoreColorsButton = true;
            // Palettes gets a fresh collection built from an array of the shared entries because
            // UsedColorsChanged adds and removes items on it. Handing every picker the static
            // StandardPalette itself would make one picker's edits appear in all of them.
            Palettes = new PaletteCollection("Priletra.life-Palette", StandardPalette.ToArray());
        }

        /// <summary>
        /// Runs when UsedColors gets a new value. It first drops any palette named UsedColorsName,
        /// then appends a fresh one if the new value is a non-null colour sequence; setting null
        /// only removes it. Names are compared with null mapped to "", so a null name and an empty
        /// one count as equal.
        /// </summary>
        static void UsedColorsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = (XamColorPicker)d;
            var colors = e.NewValue as IEnumerable<Color>;
            if (picker.Palettes.Any(x => ((x.Name ?? "") == (UsedColorsName ?? ""))))
            {
                // Single throws if two palettes carry the name. This callback can't cause that on
                // its own, because it removes before it adds.
                picker.Palettes.Remove(picker.Palettes.Single(x => ((x.Name ?? "") == (UsedColorsName ?? ""))));
            }
            if (colors != null)
            {
                picker.Palettes.Add(new CustomPalette(UsedColorsName, colors));
            }
        }

        /// <summary>
        /// The default is null, so a picker shows no used-colours palette until this is set. WPF
        /// calls the change callback only when the new value differs from the old one, so mutating
        /// the same collection and assigning it again does not rebuild the palette; assign a new
        /// instance instead.
        /// </summary>
        public static readonly DependencyProperty UsedColorsProperty =
            DependencyProperty.Register(nameof(UsedColors), typeof(IEnumerable<Color>), typeof(XamColorPicker),
                new FrameworkPropertyMetadata(UsedColorsChanged));

        public IEnumerable<Color> UsedColors
        {
            get => (IEnumerable<Color>)GetValue(UsedColorsProperty);
            set => SetValue(UsedColorsProperty, value);
        }

        /// <summary>
        /// Each hex string is parsed by ColorConverter during type initialization. A string it
        /// can't parse would throw there and leave the whole class unusable, not just this palette.
        /// </summary>
        private static readonly CustomPalette NeonPalette = new CustomPalette("Leuchtende Farben", new List<Color>
            {
                (Color)ColorConverter.ConvertFromString("#FF61FF02"),
                (Color)ColorConverter.ConvertFromString("#FFFF1A00"),
                (Color)ColorConverter.ConvertFromString("#FFFFFD00"),
                (Color)ColorConverter.ConvertFromString("#FFE503FF"),
                (Color)ColorConverter.ConvertFromString("#FF00FFFF"),
                (Color)ColorConverter.ConvertFromString("#FFDAFD5D"),
                (Color)ColorConverter.ConvertFromString("#FF4179DE"),
                (Color)ColorConverter.ConvertFromString("#FF9D03FF"),
                (Color)ColorConverter.ConvertFromString("#FFFF0071"),
                (Color)ColorConverter.ConvertFromString("#FFD5ECF2"),
            });

        /// <summary>
        /// Static initializers run in textual order, so the palettes StandardPalette reads must
        /// stay declared above it. If they were moved below it, they would still be null when it is
        /// built.
        /// </summary>
        private static readonly CustomPalette Office2016Palette = new CustomPalette("Designfarben 1", new List<Color>
        {
                (Color)ColorConverter.ConvertFromString("#FFFFFFFF"),
    (Color)ColorConverter.ConvertFromString("#FF000000"),
    (Color)ColorConverter.ConvertFromString("#FFE7E6E6"),
    (Color)ColorConverter.ConvertFromString("#FF44546A"),
    (Color)ColorConverter.ConvertFromString("#FF5B9BD5"),
    (Color)ColorConverter.ConvertFromString("#FFED7D31"),
    (Color)ColorConverter.ConvertFromString("#FFA5A5A5"),
    (Color)ColorConverter.ConvertFromString("#FFFFC000"),
    (Color)ColorConverter.ConvertFromString("#FF4472C4"),
    (Color)ColorConverter.ConvertFromString("#FF70AD47"),
        });

        /// <summary>
        /// Fifty colours in five runs of ten. Unlike the other palettes the name is null, and the
        /// final true argument is passed to CustomPalette's constructor.
        /// </summary>
        private static readonly CustomPalette Office2016GradientPalette = new CustomPalette(null, new List<Color>
        {
            (Color)ColorConverter.ConvertFromString("#FFF2F2F2"),
    (Color)ColorConverter.ConvertFromString("#FF7F7F7F"),
    (Color)ColorConverter.ConvertFromString("#FFD0CECE"),
    (Color)ColorConverter.ConvertFromString("#FFD6DCE4"),
    (Color)ColorConverter.ConvertFromString("#FFDEEBF6"),
    (Color)ColorConverter.ConvertFromString("#FFFBE5D5"),
    (Color)ColorConverter.ConvertFromString("#FFEDEDED"),
    (Color)ColorConverter.ConvertFromString("#FFFFF2CC"),
    (Color)ColorConverter.ConvertFromString("#FFD9E2F3"),
    (Color)ColorConverter.ConvertFromString("#FFE2EFD9"),
            (Color)ColorConverter.ConvertFromString("#FFD8D8D8"),
    (Color)ColorConverter.ConvertFromString("#FF595959"),
    (Color)ColorConverter.ConvertFromString("#FFAEABAB"),
    (Color)ColorConverter.ConvertFromString("#FFADB9CA"),
    (Color)ColorConverter.ConvertFromString("#FFBDD7EE"),
    (Color)ColorConverter.ConvertFromString("#FFF7CBAC"),
    (Color)ColorConverter.ConvertFromString("#FFDBDBDB"),
    (Color)ColorConverter.ConvertFromString("#FFFEE599"),
    (Color)ColorConverter.ConvertFromString("#FFB4C6E7"),
    (Color)ColorConverter.ConvertFromString("#FFC5E0B3"),
            (Color)ColorConverter.ConvertFromString("#FFBFBFBF"),
    (Color)ColorConverter.ConvertFromString("#FF3F3F3F"),
    (Color)ColorConverter.ConvertFromString("#FF757070"),
    (Color)ColorConverter.ConvertFromString("#FF8496B0"),
    (Color)ColorConverter.ConvertFromString("#FF9CC3E5"),
    (Color)ColorConverter.ConvertFromString("#FFF4B183"),
    (Color)ColorConverter.ConvertFromString("#FFC9C9C9"),
    (Color)ColorConverter.ConvertFromString("#FFFFD965"),
    (Color)ColorConverter.ConvertFromString("#FF8EAADB"),
    (Color)ColorConverter.ConvertFromString("#FFA8D08D"),
            (Color)ColorConverter.ConvertFromString("#FFA5A5A5"),
    (Color)ColorConverter.ConvertFromString("#FF262626"),
    (Color)ColorConverter.ConvertFromString("#FF3A3838"),
    (Color)ColorConverter.ConvertFromString("#FF323F4F"),
    (Color)ColorConverter.ConvertFromString("#FF2E75B5"),
    (Color)ColorConverter.ConvertFromString("#FFC55A11"),
    (Color)ColorConverter.ConvertFromString("#FF7B7B7B"),
    (Color)ColorConverter.ConvertFromString("#FFBF9000"),
    (Color)ColorConverter.ConvertFromString("#FF2F5496"),
    (Color)ColorConverter.ConvertFromString("#FF538135"),
            (Color)ColorConverter.ConvertFromString("#FF7F7F7F"),
    (Color)ColorConverter.ConvertFromString("#FF0C0C0C"),
    (Color)ColorConverter.ConvertFromString("#FF171616"),
    (Color)ColorConverter.ConvertFromString("#FF222A35"),
            (Color)ColorConverter.ConvertFromString("#FF1E4E79"),
    (Color)ColorConverter.ConvertFromString("#FF833C0B"),
    (Color)ColorConverter.ConvertFromString("#FF525252"),
    (Color)ColorConverter.ConvertFromString("#FF7F6000"),
    (Color)ColorConverter.ConvertFromString("#FF1F3864"),
    (Color)ColorConverter.ConvertFromString("#FF375623")
        }, true);

        /// <summary>
        /// A static field; every picker starts from its own copy of this collection.
        /// </summary>
        private static readonly PaletteCollection StandardPalette = new PaletteCollection("Priletra.life-Palette",
        Office2016Palette,
        Office2016GradientPalette,
        new CustomPalette("Designfarben 2", PredefinedColorCollections.Office),
        ColorPalette.CreateGradientPalette(null, PredefinedColorCollections.Office),
        NeonPalette,
        new CustomPalette("Standardfarben", PredefinedColorCollections.Standard)


    );

        /// <summary>
        /// Serves both as the title of the palette that UsedColorsChanged adds and as the key it
        /// matches to find the old one, so the two uses always agree.
        /// </summary>
        private static readonly string UsedColorsName = "Bereits verwendete Farben";

    }
}
