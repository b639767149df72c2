/*
 * Holds two types: a serializable name, description and ID record, and a page field that shows a
 * picture kept as a file in a document library. The field keeps the file id in Value for record
 * data, or in ImageFileId while its page is in design mode. Reading Image fetches the file's bytes
 * and caches a BitmapImage built from them; setting Image encodes the picture to PNG, re-encodes
 * it as a size-capped JPEG and creates, overwrites or deletes the library file. Files sit in a
 * folder per page TableID and field ID, so AssociatedPage must be set before any image is read or
 * written.
 */
using Priletra.life.Classes.ValueConverter;
using Priletra.life.Enumerations;
using Raldero.Components.UI;
using Raldero.Types;
using Raldero.Types.Enums;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Xml.Serialization;

namespace Priletra.life.Configurator.Tools
{
    /// <summary>
    /// A named entry whose Name and Description setters raise change notifications and whose ID and
    /// IsDefaultItem are written as XML attributes.
    /// </summary>
    [Serializable, TypeConverter(typeof(ExpandableObjectConverter))]
    public class FileToolEntry : ViewModelBase
    {
        /// <summary>
        /// Entries made with this constructor are flagged as default items, and DefaultValue(true)
        /// on IsDefaultItem matches that starting value.
        /// </summary>
        public FileToolEntry()
        {
            IsDefaultItem = true;
        }
        /// <summary>
        /// Copies only Name, Description and ID; IsDefaultItem is not copied, so a copy starts with
        /// false.
        /// </summary>
        public FileToolEntry(FileToolEntry Entry)
        {
            Name = Entry.Name;
            Description = Entry.Description;
            ID = Entry.ID;
        }

        private string _Name;
        [DisplayName("Name"), Description("Ein Name für dieses Dokument. Dies muss nicht der ursprüngliche Dateiname sein.")]
        public string Name
        {
            get => _Name;
            set
            {
                _Name = value;
                Changed("Name");
            }
        }
        private string _Description;
        [DisplayName("Beschreibung"), Description("Eine Beschreibung oder Anmerkungen zu diesem Dokument dient als Unterstützung für die Benutzer."), PropertyEditor("MemoTemplate")]
        public string Description
        {
            get => _Description;
            set
            {
                _Description = value;
                Changed("Description");
            }
        }
        [DisplayName("ID"), Description("Eine interne Identifikationsnummer, die von Priletra.life vergeben wird."), XmlAttribute]
        public int ID { get; set; }
        [DisplayName("Vorgabe-Eintrag"), Description("Zeigt an, dass es sich um ein Item handelt, dass im Seiten-Konfigurator vorgegeben wurde.")]
        [Browsable(false), XmlAttribute, DefaultValue(true)]
        public bool IsDefaultItem { get; set; }

        /// <summary>
        /// Falls back to a fixed German label when Name is null, empty or only whitespace, so a
        /// list of entries never shows a blank line.
        /// </summary>
        public override string ToString()
        {
            if (!string.IsNullOrWhiteSpace(Name))
                return Name;
            else
                return "unbenanntes Dokument";
        }

        protected override bool ChangeTrackingEnabled => false;
    }
    /// <summary>
    /// A field holding one image, stored as an int file id, with display, scaling, JPEG conversion
    /// and colour settings shown in the property grid.
    /// </summary>
    public class ImageTool : ToolBase, IColorable, ISupportsTokenTool
    {

        [Browsable(false)]
        public override bool SupportsDisplayInTable { get; } = true;
        [Browsable(false)]
        public override bool SupportsUseInTable { get; } = true;
        public ImageTool() : base()
        {
            // Maps the field to a single Int column named Value, which matches the int file id
            // that Value holds at run time.
            _SqlMapping = new SqlFieldDescription[] {
                new SqlFieldDescription(System.Data.SqlDbType.Int, "", "", "Value", 0)
            };
        }
        public override DateTime _CreationTime => DateTime.Parse("2016-07-11");
        public override string _Description => "Ein Feld, mit dem ein Bild angezeigt werden kann.";
        public override string _Name => "Bild";
        public override string _TypeName => "ImageTool";
        public override string ToolboxName => "Bild";
        public override string ToolboxToolTip => _Description;
        [DisplayName("Bezeichnung"), Category("Allgemein"), Description("Die Bezeichnung zeigt an, welche Daten in diesem Feld eingegeben werden sollen. Der Benutzer sollte daran erkennen können, welche Eingabe erwartet wird.")]
        public override string Caption
        {
            get => _Caption;
            set { ProcessCaption(value); }
        }

        /// <summary>
        /// Must be null or a boxed int, because the cast to int? throws InvalidCastException for
        /// any other type. Setting it drops the cached bitmap and raises Image, so the next read
        /// loads the file the new id points at.
        /// </summary>
        object _Value;
        [Category("Daten"), DisplayName("Interne Datei-ID"), Description("Enthält die Identifikationsnummer der Bilddatei in der Bibliothek."),
            XmlIgnore, TypeConverter(typeof(Int32)), MergableProperty(false)]
        public override object Value { get => _Value; set { _Value = (int?)value; CachedImage = null; Changed("Value"); Changed("Image"); } }

        /// <summary>
        /// The id used while the page is in design mode; its setter raises Image but does not clear
        /// CachedImage.
        /// </summary>
        int _ImageFileId;
        [Browsable(false), XmlAttribute]
        public int ImageFileId { get => _ImageFileId; set { _ImageFileId = value; Changed("ImageFileId"); Changed("Image"); } }

        [Category("Daten"), DisplayName("Standardwert"), Description("Enthält den Standardwert dieses Feldes. Diese Angabe wird bei neuen Einträgen automatisch als Wert eingetragen."), TypeConverter(typeof(Int32))]
        public override object DefaultValue
        {
            get { return _DefaultValue; }
            set
            {
                // The same cast rule as Value applies: only null or a boxed int is accepted.
                _DefaultValue = (int?)value ?? null;
                Changed("DefaultValue");
            }
        }

        int? _DefaultValue;

        bool _ShowMenu = false;
        [Category("Bildbearbeitung"), DisplayName("Bild änderbar"), Description("Gibt an, ob Benutzer das Bild ändern dürfen (aktiviert) oder nicht (deaktiviert).")]
        public bool ShowMenu { get => _ShowMenu; set { _ShowMenu = value; Changed("ShowMenu"); Changed("ShowMenuResolved"); } }

        /// <summary>
        /// True in design mode whatever ShowMenu says; otherwise it follows ShowMenu.
        /// </summary>
        [Browsable(false), XmlIgnore]
        public bool ShowMenuResolved => AssociatedPage?.IsInDesignMode == true || ShowMenu;

        HorizontalAlignment _ImageHorizontalAlignment = HorizontalAlignment.Stretch;
        [Category("Darstellung"), DisplayName("Ausrichtung, horizontal"), DefaultValue(HorizontalAlignment.Stretch), Description("Gibt an, wie das Bild horizontal ausgerichtet wird: links (Left), in der Mitte (Center), rechts (Right) oder über die gesamte Breite (Stretch)."), PropertyEditor("AllowedToolValuesEnumTemplate")]
        public HorizontalAlignment ImageHorizontalAlignment { get => _ImageHorizontalAlignment; set { _ImageHorizontalAlignment = value; Changed("ImageHorizontalAlignment"); } }
        VerticalAlignment _ImageVerticalAlignment;
        [Category("Darstellung"), DisplayName("Ausrichtung, vertikal"), DefaultValue(VerticalAlignment.Top), Description("Gibt an, wie das Bild vertikal ausgerichtet wird: oben (Top), in der Mitte (Middle), unten (Bottom) oder über die gesamte Höhe (Stretch)."), PropertyEditor("AllowedToolValuesEnumTemplate")]
        public VerticalAlignment ImageVerticalAlignment { get => _ImageVerticalAlignment; set { _ImageVerticalAlignment = value; Changed("ImageVerticalAlignment"); } }
        Stretch _ImageStretch = Stretch.Uniform;
        [Category("Darstellung"), DisplayName("Skalierung"), DefaultValue(Stretch.Uniform), Description("Gibt an, wie das Bild skaliert wird: " +
            "\r\nFill (so groß wie möglich, ggfs. verzerrt), " +
            "\r\nUniform (so groß wie möglich ohne Verzerrung), " +
            "\r\nUniformToFill (so groß wie möglich, ohne Verzerrung, mit Abschneiden) und " +
            "\r\nNone (ursprüngliche Bildgröße)."), PropertyEditor("AllowedToolValuesEnumTemplate")]
        public Stretch ImageStretch { get => _ImageStretch; set { _ImageStretch = value; Changed("ImageStretch"); } }

        bool _ShowBorder = false;

        [Category("Darstellung"), DisplayName("Rahmen sichtbar"), DefaultValue(false), Description("Wenn aktiviert, wird ein Rahmen um das Element angezeigt.")]
        public bool ShowBorder { get => _ShowBorder; set { _ShowBorder = value; Changed("ShowBorder"); } }

        /// <summary>
        /// Cached decoded picture, reset to null whenever Value or Image is set so that the next
        /// read rebuilds it.
        /// </summary>
        System.Windows.Media.Imaging.BitmapImage CachedImage;
        [XmlIgnore, Browsable(false)]
        public System.Windows.Media.Imaging.BitmapSource Image
        {
            get
            {
                // While IsLoading is true nothing is read from the library and nothing is cached.
                if (IsLoading) return null;
                if (CachedImage == null)
                {
                    // GetImage returns null when there is no positive id, so the getter returns
                    // null and CachedImage stays null; it throws when the id is not in the
                    // library.
                    var Img = GetImage();
                    if (Img != null)
                    {
                        CachedImage = new System.Windows.Media.Imaging.BitmapImage();
                        CachedImage.BeginInit();
                        CachedImage.StreamSource = new System.IO.MemoryStream(Img);
                        CachedImage.EndInit();
                        return CachedImage;
                    }
                    else
                        return null;
                }
                else
                {
                    return CachedImage;
                }
            }
            set
            {
                // The cache is cleared before the write so a later read decodes the stored JPEG,
                // not the picture passed in.
                CachedImage = null;
                if (value == null)
                {
                    // A null picture deletes the library file and resets whichever id held it.
                    ClearImage();
                }
                else
                {
                    // Encoding any BitmapSource to PNG first yields plain file bytes that the
                    // Aspose loader in SaveAsJpeg can read from a stream.
                    using (System.IO.MemoryStream Stream = new System.IO.MemoryStream())
                    {
                        var Encoder = new System.Windows.Media.Imaging.PngBitmapEncoder();
                        Encoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(value));
                        Encoder.Save(Stream);
                        SaveAsJpeg(Stream);
                    }
                }
                Changed("Image");
            }
        }

        void ClearImage()
        {
            UpdateImageFile(null);
        }
        /// <summary>
        /// Fallbacks used when MaxLength is null and as starting values for Quality and Resolution.
        /// </summary>
        const int DefaultMaxImageSize = 800;
        const int DefaultImageQuality = 100;
        const int DefaultImageResolution = 96;
        /// <summary>
        /// Loads the encoded picture, shrinks it to fit MaxLength on both sides, saves it as a
        /// progressive JPEG with the set Quality and Resolution, and hands the bytes to
        /// UpdateImageFile.
        /// </summary>
        void SaveAsJpeg(System.IO.Stream ImageStream)
        {
            // Encoder.Save leaves the stream at its end, so it is rewound before Aspose loads it.
            ImageStream.Position = 0;
            using (Aspose.Imaging.Image ii = Aspose.Imaging.Image.Load(ImageStream))
            {
                using (System.IO.MemoryStream Stream = new System.IO.MemoryStream())
                {
                    var JpgOptions = new Aspose.Imaging.ImageOptions.JpegOptions
                    {
                        CompressionType = Aspose.Imaging.FileFormats.Jpeg.JpegCompressionMode.Progressive,
                        Quality = this.Quality,
                        ResolutionSettings = new Aspose.Imaging.ResolutionSetting(this.Resolution, this.Resolution),
                        Comment = "Picture created with Priletra.life.",
                    };
                    // For example, with MaxLength null the limit is 800: a 1600 by 1200 picture is
                    // first scaled by height to about 1067 by 800, then by width to 800 by 600.
                    var Sz = MaxLength ?? DefaultMaxImageSize;
                    // Each step keeps the aspect ratio, and pictures already within the limit on
                    // both sides keep their size.
                    if (ii.Height > Sz)
                        ii.ResizeHeightProportionally(Sz, Aspose.Imaging.ResizeType.HighQualityResample);
                    if (ii.Width > Sz)
                        ii.ResizeWidthProportionally(Sz, Aspose.Imaging.ResizeType.HighQualityResample);
                    ii.Save(Stream, JpgOptions);
                    Stream.Position = 0;
                    // ToArray copies the whole buffer whatever the position, so these bytes are
                    // the complete JPEG.
                    var Img = Stream.ToArray();
                    UpdateImageFile(Img);
                }
            }
        }
        /// <summary>
        /// Null means DefaultMaxImageSize applies, as SaveAsJpeg uses MaxLength ?? 800.
        /// </summary>
        int? _MaxLength;
        [DisplayName("Maximale Bildgröße"), Category("Bildbearbeitung"), DefaultValue(DefaultMaxImageSize), System.ComponentModel.DataAnnotations.Range(320, 4096), Description("Legt die maximale Größe der Bilddatei in Pixeln fest. Der Maximum-Wert gilt für die Höhe und Breite.")]
        public int? MaxLength { get => _MaxLength; set { _MaxLength = value; Changed("MaxLength"); } }
        int _Quality = DefaultImageQuality;
        [DisplayName("Qualität"), Category("Bildbearbeitung"), DefaultValue(DefaultImageQuality), System.ComponentModel.DataAnnotations.Range(1, 100), Description("Legt die Qualität fest, die bei der Umwandlung in JPG angewandt wird.")]
        public int Quality { get => _Quality; set { _Quality = value; Changed("Quality"); } }
        int _Resolution = DefaultImageResolution;

        [DisplayName("Auflösung"), Category("Bildbearbeitung"), DefaultValue(DefaultImageResolution), System.ComponentModel.DataAnnotations.Range(72, 300), Description("Legt die Auflösung (in PPI/DPI) fest, die bei der Umwandlung in JPG angewandt wird.")]
        public int Resolution { get => _Resolution; set { _Resolution = value; Changed("Resolution"); } }
        [DisplayName("Höhe"), Category("Darstellung"), Description("Legt die Höhe des Bildes fest."), DefaultValue(100.0), TypeConverter(typeof(LengthConverter))]
        public double Height { get => _Height; set { _Height = value; Changed("Height"); } }
        double _Height = 100.0;
        public override string ToolboxGroupName => "Layout";
        SqlFieldDescription[] _SqlMapping;
        public override SqlFieldDescription[] SqlMapping { get => _SqlMapping; set { _SqlMapping = value; Changed("SqlMapping"); } }

        public override Tuple<System.Windows.DataTemplate, System.Windows.DataTemplate> Icon => Listings.Icons["ImageTool"];

        /// <summary>
        /// Each resolved brush is the converted set brush, or a theme brush when the converter
        /// yields null; the label background falls back to Transparent.
        /// </summary>
        [Browsable(false)]
        public System.Windows.Media.Brush EditorForegroundResolved => Priletra.life.Classes.ValueConverter.ThemedColorConverter.Convert(EditorForeground) ?? App.GetBrush("Theme.Foreground", true);

        [Browsable(false)]
        public System.Windows.Media.Brush EditorBackgroundResolved => Priletra.life.Classes.ValueConverter.ThemedColorConverter.Convert(EditorBackground) ?? App.GetBrush("Theme.Editor.Background", true);
        [Browsable(false)]
        public System.Windows.Media.Brush EditorBorderBrushResolved => Priletra.life.Classes.ValueConverter.ThemedColorConverter.Convert(EditorBorderBrush) ?? App.GetBrush("Theme.Border", true);
        [Browsable(false)]
        public System.Windows.Media.Brush LabelForegroundResolved => Priletra.life.Classes.ValueConverter.ThemedColorConverter.Convert(LabelForeground) ?? App.GetBrush("QlGrayDark", true);
        [Browsable(false)]
        public System.Windows.Media.Brush LabelBackgroundResolved => Priletra.life.Classes.ValueConverter.ThemedColorConverter.Convert(LabelBackground) ?? System.Windows.Media.Brushes.Transparent;

        [DisplayName("Editor-Schriftfarbe"), Category("Darstellung"), Description("Legt die Textfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein."), PropertyEditor("SelectColorTemplate")]
        public System.Windows.Media.Brush EditorForeground { get => _EditorForeground; set { _EditorForeground = value; Changed("EditorForeground"); } }
        [DisplayName("Editor-Hintergrundfarbe"), Browsable(false), Category("Darstellung"), Description("Legt die Hintergrundfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein."), PropertyEditor("SelectColorTemplate")]
        public System.Windows.Media.Brush EditorBackground { get => _EditorBackground; set { _EditorBackground = value; Changed("EditorBackground"); } }
        [DisplayName("Editor-Rahmenfarbe"), Browsable(false), Category("Darstellung"), Description("Legt die Rahmenfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein."), PropertyEditor("SelectColorTemplate")]
        public System.Windows.Media.Brush EditorBorderBrush { get => _EditorBorderBrush; set { _EditorBorderBrush = value; Changed("EditorBorderBrush"); } }
        [DisplayName("Bezeichnung-Schriftfarbe"), Category("Darstellung"), Description("Legt die Textfarbe des Bezeichnungsfeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein."), PropertyEditor("SelectColorTemplate")]
        public System.Windows.Media.Brush LabelForeground { get => _LabelForeground; set { _LabelForeground = value; Changed("LabelForeground"); } }
        [DisplayName("Bezeichnung-Hintergrundfarbe"), Browsable(false), Category("Darstellung"), Description("Legt die Hintergrundfarbe des Bezeichnungsfeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein."), PropertyEditor("SelectColorTemplate")]
        public System.Windows.Media.Brush LabelBackground { get => _LabelBackground; set { _LabelBackground = value; Changed("LabelBackground"); } }

        System.Windows.Media.Brush _EditorForeground;
        System.Windows.Media.Brush _EditorBackground;
        System.Windows.Media.Brush _EditorBorderBrush;
        System.Windows.Media.Brush _LabelForeground;
        System.Windows.Media.Brush _LabelBackground;

        /// <summary>
        /// Created once on first use and kept for the life of this field.
        /// </summary>
        private OnlineDokumentenBibliothek Library;
        TreeNode PageFolder;
        TreeNode FieldFolder;

        /// <summary>
        /// Returns the stored file's bytes for the current id, or null when the id is zero or less.
        /// </summary>
        private byte[] GetImage()
        {
            InitializeFolders();
            // Unlike UpdateImageFile, this read takes Value when it is set and ImageFileId
            // otherwise, whether or not the page is in design mode.
            int FileId = Convert.ToInt32(Value ?? ImageFileId);
            if (FileId > 0)
            {
                var File = Library.GetFileByID(FileId, false);
                if (File == null)
                    throw new System.IO.FileNotFoundException($"Das Dokument mit der ID {FileId} wurde nicht in der Bibliothek gefunden.");
                else
                    return File.ToStream(true, false, true).ToArray();
            }
            return null;
        }
        /// <summary>
        /// Lazily builds the library connection from MainModule.DbConnectionString for the custom
        /// pages library kind.
        /// </summary>
        private void InitializeLibrary()
        {
            if (Library == null)
            {
                Library = new OnlineDokumentenBibliothek("CustomPage", MainModule.DbConnectionString, "[intern] PageConfig_(Eigene Seiten)", InterneBibliotheksarten.EigeneSeiten);
            }
        }
        /// <summary>
        /// Runs on every image read or write; the library must exist before the folders are looked
        /// up, and AssociatedPage is dereferenced without a null check.
        /// </summary>
        private void InitializeFolders()
        {
            InitializeLibrary();
            // Folders are created if missing: one per page TableID, then one per field ID under
            // it.
            PageFolder = Library.DirectoryRootTreeNode.GetOrCreateChildDirectory(AssociatedPage.TableID);
            FieldFolder = PageFolder.GetOrCreateChildDirectory(ID);
        }
        /// <summary>
        /// Writes image bytes to the library file for this field. The current id comes from Value,
        /// or in design mode from ImageFileId when Value is null. An existing file is overwritten, or deleted when
        /// the bytes are null or empty. Any other bytes become a new file.
        /// </summary>
        private void UpdateImageFile(byte[] Image)
        {
            InitializeFolders();
            // Outside design mode only Value is used, so a file reachable through ImageFileId
            // alone is not touched there and a new file is created instead.
            int FileId = Convert.ToInt32(AssociatedPage.IsInDesignMode ? (Value ?? ImageFileId) : Value);
            if (FileId > 0)
            {
                var File = Library.GetFileByID(FileId, false);
                if (File == null)
                    throw new System.IO.FileNotFoundException($"Das Dokument mit der ID {FileId} wurde nicht in der Bibliothek gefunden.");
                else
                {
                    // Null or empty bytes mean delete, which is how ClearImage removes the
                    // picture.
                    if (Image == null || Image.Length == 0)
                    {
                        Library.Delete(File);
                        // Clearing the used id after the delete keeps the record from pointing at a
                        // removed file.
                        if (Value == null)
                            ImageFileId = 0;
                        else
                            Value = null;
                    }
                    else
                        File.FillWithStream(new System.IO.MemoryStream(Image), null, null);
                }
                // Overwriting keeps the same file id, so neither Value nor ImageFileId changes and
                // no notification is raised here.
                return;
            }
            else
            {
                // With no existing file and no bytes there is nothing to store or delete.
                if (Image == null || Image.Length == 0)
                    return;
                // The file name is the field ID padded to six digits, for example ID 42 gives
                // 000042.jpg.
                var CreatedFileId = ((OnlineDirectoryEntryFile)FieldFolder.CreateFile(Image, $"{ID:000000}.jpg", null, null)).ID.Value;
                // Writing the new id through the property setters raises Image, and for Value also
                // clears the cached bitmap.
                if (AssociatedPage.IsInDesignMode)
                    ImageFileId = CreatedFileId;
                else
                    Value = CreatedFileId;
            }
        }

        #region Overrides

        /// <summary>
        /// Starts a new field with its caption set to the field name, which the Caption setter
        /// passes through ProcessCaption.
        /// </summary>
        public override ToolBase CreateInstance(string FieldName, IContainerTool Parent) { return new ImageTool { FieldName = FieldName, Caption = FieldName, Parent = Parent }; }

        #endregion

        #region IToken

        /// <summary>
        /// Images cannot be served as tokens, so any caller asking for one gets
        /// NotSupportedException.
        /// </summary>
        public Raldero.Tokens.TokenModel.DynamicPropertyToken CreateToken(Raldero.Tokens.Tokenizer Tokenizer)
        {
            throw new NotSupportedException("Bilder können über Platzhalter nicht abgerufen werden.");
        }

        #endregion
    }
}
