namespace Raldero.Components.Editors {
    using DevExpress.Xpf.Editors;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// Klasse, die einen ColorEdit um zwei neue Eigenschaften erweitert.
    /// </summary>
    public class ColorEdit: DevExpress.Xpf.Editors.ColorEdit {
        /// <summary>
        /// Konstruktor.
        /// </summary>
        public ColorEdit() {
            // The editor starts with large chips, no "no color" button and its own copy of the standard palette.
            // The used-colors palette is appended to this list when UsedColors is set.
            this.ChipSize = ChipSize.Large;
            this.ShowNoColorButton = false;
            this.ShowMoreColorsButton = true;
            this.Palettes = new PaletteCollection("Priletra.life-Palette", ColorLibrary.StandardPalette.ToArray());
            }

        #region Eigenschaften

        /// <summary>
        /// Schlüssel für UsedColors.
        /// </summary>
        public static readonly DependencyProperty UsedColorsProperty = DependencyProperty.Register("UsedColors",
            typeof(IEnumerable<Color>),
            typeof(ColorEdit),
            new FrameworkPropertyMetadata(UsedColorsChanged));
        /// <summary>
        /// This replaces the used-colors palette rather than adding a second one. Any palette with
        /// that name is removed first, then a new one is appended at the end of Palettes. Null and
        /// empty names count as equal.
        /// </summary>
        private static void UsedColorsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            ColorEdit target = (ColorEdit)d;
            if(target.Palettes.Any(x => (x.Name ?? "") == (ColorLibrary.UsedColorsName ?? ""))) {
                target.Palettes.Remove(target.Palettes.Single(x => (x.Name ?? "") == (ColorLibrary.UsedColorsName ?? "")));
                }
            // Setting UsedColors to null only removes the palette.
            if(e.NewValue is IEnumerable<Color> newColors) {
                target.Palettes.Add(new CustomPalette(ColorLibrary.UsedColorsName, newColors));
                }
            }
        /// <summary>
        /// Die verwendeten Farben
        /// </summary>
        public IEnumerable<Color> UsedColors {
            get => (IEnumerable<Color>)this.GetValue(UsedColorsProperty);
            set => this.SetValue(UsedColorsProperty, value);
            }
        /// <summary>
        /// Schlüssel für UseThemedColors.
        /// </summary>
        public static readonly DependencyProperty UseThemedColorsProperty =
            DependencyProperty.Register("UseThemedColors", typeof(bool), typeof(ColorEdit),
            new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));
        /// <summary>
        /// Legt fest, obs der Editor themenbasierte Farben verwenden soll.
        /// </summary>
        public bool UseThemedColors {
            get => (bool)this.GetValue(UseThemedColorsProperty);
            set => this.SetValue(UseThemedColorsProperty, value);
            }

        #endregion
        }
    }
