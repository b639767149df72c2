/*
 * Holds one template's metadata and settings, backed by a description file in an online directory.
 * ReadValues takes name, remarks and usage and type tags from that file, while LoadSettings fills
 * formats, content items, sign mappings and the linked template ID from the file's XML.
 * WriteValues, called by Save, writes tags and link data back and then the XML.
 * LoadTemplateFileEntry relies on LoadSettings having set TemplateID, and GetStream and SetStream
 * need the template file it fetches. One static XmlSerializer, created lazily, handles the XML in
 * both directions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using Aspose.Cells;
using Aspose.Pdf;
using Aspose.Words;
using DevExpress.Xpf.Controls;
using Raldero.Components.BaseClasses;
using Raldero.Components.Converters;
using Raldero.Components.Miscellaneous;
using Raldero.Infrastructure;
using Raldero.Types.Enums;
using Priletra.life.Configurator;
using Priletra.life.Content.Library.Vorlagenverwaltung;
using Priletra.life.Types;
using Priletra.life.Types.Model;

namespace Priletra.life.Content.Library.Templates;

#region Templates

[XmlRoot(Namespace = "http://vendor.example/templates")]
public class TemplateViewModel : SingleDataItemViewModel<OnlineDirectoryEntryFile>
{
    /// <summary>
    /// Source of ID, name, remarks and tags, and the stream that holds the serialized settings.
    /// </summary>
    [XmlIgnore] internal OnlineDirectoryEntryFile DescriptionEntryFile;

    /// <summary>
    /// The linked template document; null until LoadTemplateFileEntry fetches it, and again after
    /// ResetTemplateFile.
    /// </summary>
    [XmlIgnore] internal DirectoryEntryFile TemplateEntryFile;

    /// <summary>
    /// Shared by every instance and created on first use by InitSerializer.
    /// </summary>
    [XmlIgnore] private static XmlSerializer XmlSerializer;

    /// <summary>
    /// Parameterless constructor used by XmlSerializer when deserializing; with no file, ReadValues
    /// returns at once and only ContentItems is set.
    /// </summary>
    public TemplateViewModel() : this(null, null)
    {
    }

    public TemplateViewModel(OnlineDirectoryEntryFile DescriptionEntryFile, DirectoryEntryFile TemplateEntryFile = null)
    {
        // Created first so ContentItems is not null even when no file is given.
        ContentItems = new ObservableCollection<TemplateContentViewModel>();

        this.DescriptionEntryFile = DescriptionEntryFile;
        this.TemplateEntryFile = TemplateEntryFile;

        OriginalItem = DescriptionEntryFile;
        ReadValues(DescriptionEntryFile);
    }

    public override void ReadValues(OnlineDirectoryEntryFile Item)
    {
        if (Item == null)
            return;

        ID = Item.ID;
        ParentID = Item.ParentTreeNode.ID;
        Bezeichnung = Item.Bezeichnung;
        Bemerkungen = Item.Beschreibung;

        // With tags, usage flags come from every "{Usage:...}" tag and Type from the first
        // "{TemplateType:...}" tag, falling back to Excel; without tags, Type is Excel and Usage
        // is left untouched.
        if (Item.Tags.Any())
        {
            var usageTags = Item.Tags.Where(tag => tag != null && UsageRegEx.IsMatch(tag)).Select(TagToUsageType)
                .ToArray();
            // OfType drops tags whose parse gave null; writing the field instead of Usage skips
            // the setter's change notifications.
            _Usage = EnumFlagToListConverter<TemplateUsageType>.ConvertBack(usageTags.OfType<TemplateUsageType>());
            Type = Item.Tags.Where(tag => tag != null && TemplateTypeRegEx.IsMatch(tag)).Select(TagToTemplateType)
                .OfType<TemplateType>().FirstOrDefault(TemplateType.Excel);
        }
        else
        {
            Type = TemplateType.Excel;
        }

        ResetChangeTracker();
    }

    /// <summary>
    /// Maps Type to a data template resource key; any other Type value falls back to the
    /// unknown-type key.
    /// </summary>
    public DataTemplate TypIcon
        => (DataTemplate) App.FindDataTemplate(Type switch
        {
            TemplateType.Excel => "FileTyp_Excel",
            TemplateType.Word => "FileTyp_DOC",
            TemplateType.Pdf => "FileTyp_PDF",
            _ => "FileTyp_Unbekannt"
        });

    public void LoadSettings()
    {
        if (DescriptionEntryFile == null)
            throw new
                InvalidOperationException("Das Dokument für die Vorlagen-Einstellungen ist nicht angegeben. Die verwendete Vorlage könnte fehlerhaft sein oder es liegt ein anderes Problem vor. DescriptionEntryFile is null");

        using (var settingsDOcStream = DescriptionEntryFile.GetStream())
        {
            if (settingsDOcStream == null)
                throw new
                    InvalidOperationException($"Das Dokument für die Vorlagen-Einstellungen ist leer. Die verwendete Vorlage könnte fehlerhaft sein oder es liegt ein anderes Problem vor. OnlineDirectoryEntryFile.ID: {DescriptionEntryFile.ID}");

            var xmlEvents = new XmlDeserializationEvents();
            // Rewinds the stream so deserialization starts at the beginning, whatever position
            // GetStream left it at.
            settingsDOcStream.Position = 0;
            InitSerializer();
            try
            {
                // Only formats, content items, sign mappings, usage, template ID, process type and
                // type are copied over; ID, name and remarks stay as ReadValues set them.
                var readInstance = (TemplateViewModel) XmlSerializer.Deserialize(XmlReader.Create(settingsDOcStream),
                    xmlEvents);

                if (readInstance == null)
                    throw new ArgumentNullException("Fehler beim Deserialisieren der Dokumenteinstellungen.");

                //assign back
                ExcelFormat = readInstance.ExcelFormat;
                WordFormat = readInstance.WordFormat;
                PdfFormat = readInstance.PdfFormat;
                // A missing ContentItems element yields an empty collection; SignMappingItems
                // needs no such check because its getter never returns null.
                ContentItems = readInstance.ContentItems ?? new ObservableCollection<TemplateContentViewModel>();
                SignMappingItems = readInstance.SignMappingItems;
                _Usage = readInstance.Usage;
                TemplateID = readInstance.TemplateID;
                FormFieldProcessType = readInstance.FormFieldProcessType;
                Type = readInstance.Type;

                // Deserialized items carry no back reference, so each gets this instance as
                // parent.
                foreach (var contentItem in ContentItems)
                    contentItem.ParentViewModel = this;
                readInstance = null;
            }
            catch (Exception ex)
            {
                // Any failure in the try block, the null check included, surfaces as
                // PageNotCompatibleException with the cause as inner exception.
                throw new PageNotCompatibleException(
                    $"Die Einstellungen für die Vorlage '{Bezeichnung}' konnten nicht geladen werden. Sie ist entweder nicht oder nicht mehr kompatibel mit dieser Programmversion.",
                    ex);
            }
        }
    }

    /// <summary>
    /// Serializes the view model, apart from [XmlIgnore] members, into memory and stores the bytes
    /// in DescriptionEntryFile; WriteValues calls it as its last step.
    /// </summary>
    private void SaveSettings()
    {
        using (var settingsDOcStream = new MemoryStream())
        {
            InitSerializer();
            var xmlWriterSettings = new XmlWriterSettings {Indent = false};
            using (var xmlWriter = XmlWriter.Create(settingsDOcStream, xmlWriterSettings))
            {
                XmlSerializer.Serialize(xmlWriter, this);
                settingsDOcStream.Flush();
                // Rewound so FillWithStream reads from the start of the written XML.
                settingsDOcStream.Position = 0;
            }

            DescriptionEntryFile.FillWithStream(settingsDOcStream);
        }
    }

    /// <summary>
    /// Produces the same XML as SaveSettings, with an XML declaration, as a string; FromXml reads
    /// it back.
    /// </summary>
    internal string ToXml()
    {
        InitSerializer();
        var xmlWriterSettings = new XmlWriterSettings
        {
            Indent = false,
            OmitXmlDeclaration = false
        };

        using (var sw = new StringWriter(CultureInfo.InvariantCulture))
        {
            using (var xmlWriter = XmlWriter.Create(sw, xmlWriterSettings))
            {
                XmlSerializer.Serialize(xmlWriter, this);
                return sw.ToString();
            }
        }
    }

    /// <summary>
    /// Parses XML from ToXml into a new instance; the parameterless constructor runs, so the result
    /// has neither description nor template file.
    /// </summary>
    internal static TemplateViewModel FromXml(string xml)
    {
        InitSerializer();
        using (var sr = new StringReader(xml))
        {
            using (var xmlReader = XmlReader.Create(sr))
            {
                return (TemplateViewModel) XmlSerializer.Deserialize(xmlReader);
            }
        }
    }

    /// <summary>
    /// The extra types let the serializer handle the content items and sign mappings inside the
    /// collections.
    /// </summary>
    private static void InitSerializer()
    {
        XmlSerializer ??= new XmlSerializer(typeof(TemplateViewModel),
            new[] {typeof(TemplateContentViewModel), typeof(AttendanceSignMappingViewModel)});
    }

    /// <summary>
    /// Syncs Item: changed name and remarks, one tag per usage flag, one tag for Type, link ID and
    /// link type, then the settings XML. For example, Usage Gesperrt|Obsolet yields the tags
    /// "{Usage:Gesperrt}" and "{Usage:Obsolet}", and any other usage tag is removed.
    /// </summary>
    public override void WriteValues(OnlineDirectoryEntryFile Item)
    {
        if (!Equals(Item.Bezeichnung, Bezeichnung))
            Item.Bezeichnung = Bezeichnung;
        if (!Equals(Item.Beschreibung, Bemerkungen))
            Item.Beschreibung = Bemerkungen;

        // A null Usage gives an empty list, so every usage tag is removed below.
        var usages = Usage != null ? EnumFlagToListConverter<TemplateUsageType>.Convert(Usage.Value) : [];

        foreach (var templateUsageType in usages)
            if (!Item.Tags.Contains(UsageTypeToTag(templateUsageType)))
                Item.Tags.Add(UsageTypeToTag(templateUsageType));
        // ToArray snapshots the matches so tags can be removed while iterating; a usage tag naming
        // no enum member makes Enum.Parse throw here.
        foreach (var tag in Item.Tags.Where(i => i != null && UsageRegEx.IsMatch(i)).ToArray())
            if (!usages.Contains(TagToUsageType(tag) ?? default))
                Item.Tags.Remove(tag);
        // The new type tag is added and any other type tag is removed, so ReadValues finds only
        // the current type.
        if (!Item.Tags.Contains(TemplateTypeToTag(Type)))
            Item.Tags.Add(TemplateTypeToTag(Type));
        foreach (var tag in Item.Tags.Where(i => i != null && TemplateTypeRegEx.IsMatch(i)).ToArray())
            if (tag != TemplateTypeToTag(Type))
                Item.Tags.Remove(tag);

        // Link ID and link type are assigned only when they differ.
        if (Item.LinkId != TemplateID)
            Item.LinkId = TemplateID;
        if (Item.LinkType != DocumentLinkType.Template)
            Item.LinkType = DocumentLinkType.Template;

        // The settings XML goes into the same description file, after the metadata.
        SaveSettings();
    }
    /// <summary>
    /// Each matches a tag such as "{TemplateType:Word}" anywhere in a string and captures the text
    /// up to the first closing brace, here "Word".
    /// </summary>
    private static Regex UsageRegEx = new Regex(@"\{Usage\:(?<Type>[^}]*)\}");
    private static Regex TemplateTypeRegEx = new Regex(@"\{TemplateType\:(?<Type>[^}]*)\}");

    /// <summary>
    /// Doubled braces emit literal braces: Obsolet gives "{Usage:Obsolet}", the form UsageRegEx and
    /// TagToUsageType read back.
    /// </summary>
    public static string UsageTypeToTag(TemplateUsageType UsageType) => $"{{Usage:{UsageType}}}";

    public static string TemplateTypeToTag(TemplateType TemplateType) => $"{{TemplateType:{TemplateType}}}";

    /// <summary>
    /// Returns null for null or for a string without the pattern; a captured name that is no member
    /// of the enum makes Enum.Parse throw ArgumentException.
    /// </summary>
    public static TemplateUsageType? TagToUsageType(string Tag)
    {
        if (Tag == null)
            return null;
        var m = UsageRegEx.Match(Tag);

        if (m.Success)
            return (TemplateUsageType) Enum.Parse(typeof(TemplateUsageType), m.Groups["Type"].Value);

        return null;
    }

    /// <summary>
    /// Same rules as TagToUsageType, for template type tags.
    /// </summary>
    public static TemplateType? TagToTemplateType(string Tag)
    {
        if (Tag == null)
            return null;
        var m = TemplateTypeRegEx.Match(Tag);

        if (m.Success)
            return (TemplateType) Enum.Parse(typeof(TemplateType), m.Groups["Type"].Value);

        return null;
    }

    /// <summary>
    /// Requires a linked template ID, and DescriptionEntryFile must be set because WriteValues
    /// writes into it.
    /// </summary>
    public void Save()
    {
        if (TemplateID == 0)
            throw new ArgumentException("Template-ID cannot be zero.");
        WriteValues(DescriptionEntryFile);
    }

    public bool Delete()
    {
        return DescriptionEntryFile.Delete();
    }

    /// <summary>
    /// True once LoadTemplateFileEntry has fetched the linked file; GetStream and SetStream rely on
    /// it.
    /// </summary>
    public bool IsTemplateFileLoaded => TemplateEntryFile != null;

    public void ResetTemplateFile()
    {
        this.TemplateEntryFile = null;
    }

    /// <summary>
    /// Order matters: LoadSettings supplies TemplateID from the settings XML, and only then can the
    /// library lookup run; a zero ID after loading throws.
    /// </summary>
    public void LoadTemplateFileEntry(OnlineDokumentenBibliothek Library)
    {
        LoadSettings();

        if (TemplateID == 0)
            throw new
                ArgumentException("Die ID für die Vorlage ist 0. Hier liegt ein Fehler vor.");

        try
        {
            TemplateEntryFile = Library.GetFileByID(TemplateID);
        }
        catch
        {
            throw;
        }
    }

    /// <summary>
    /// Reads the linked template file, so IsTemplateFileLoaded must be true.
    /// </summary>
    public Stream GetStream() => TemplateEntryFile.ToStream(true, true, true);

    /// <summary>
    /// Replaces the linked template file's content with stream.
    /// </summary>
    public void SetStream(Stream stream) => TemplateEntryFile.FillWithStream(stream);

    #region Properties

    #region ID

    public int? ID
    {
        get => GetValue<int?>();
        set => SetValue(value);
    }

    public int ParentID
    {
        get => GetValue<int>();
        set => SetValue(value);
    }

    #endregion

    #region TemplateID

    /// <summary>
    /// Die ID des verlinkten Vorlagen-Dokuments aus der OnlineDokumentenbibliothek.
    /// </summary>
    public int TemplateID
    {
        get => GetValue<int>();
        set => SetValue(value);
    }

    #endregion

    #region Bezeichnung

    public string Bezeichnung
    {
        get => GetValue<string>();
        // OpenDialogBezeichnung is derived from this name, so its change is raised as well.
        set => SetValue(value, () => RaisePropertyChanged(nameof(OpenDialogBezeichnung)));
    }

    /// <summary>
    /// Appends the short display names of the Gesperrt and Obsolet flags that are set, in
    /// parentheses and comma-separated; with neither flag, or a null Usage, it is the plain name.
    /// </summary>
    public string OpenDialogBezeichnung
    {
        get
        {
            var usageNames = new List<string>();
            if ((Usage ?? 0).HasFlag(TemplateUsageType.Gesperrt))
                usageNames.Add(EnumHelper.GetAttribute<DisplayAttribute>(TemplateUsageType.Gesperrt).ShortName);
            if ((Usage ?? 0).HasFlag(TemplateUsageType.Obsolet))
                usageNames.Add(EnumHelper.GetAttribute<DisplayAttribute>(TemplateUsageType.Obsolet).ShortName);
            return Bezeichnung + (usageNames.Any() ? " (" + string.Join(", ", usageNames) + ")" : "");
        }
    }

    #endregion

    #region Bemerkungen

    public string Bemerkungen
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    #endregion

    #region Type

    public TemplateType Type
    {
        get => GetValue<TemplateType>();
        set => SetValue(value);
    }

    #endregion
    public FormFieldProcessType FormFieldProcessType
    {
        get => GetValue<FormFieldProcessType>();
        set => SetValue(value);
    }

    #region Usage

    /// <summary>
    /// Kept in a plain field instead of GetValue storage; ReadValues and LoadSettings write it
    /// directly.
    /// </summary>
    TemplateUsageType? _Usage;

    public TemplateUsageType? Usage
    {
        get => _Usage;
        set
        {
            // Notifies only on a real change, raising both Usage and the derived
            // OpenDialogBezeichnung.
            if (_Usage != value)
            {
                _Usage = value;
                UsageChanged();
            }
        }
    }

    private void UsageChanged()
    {
        RaisePropertiesChanged(nameof(Usage));
        RaisePropertiesChanged(nameof(OpenDialogBezeichnung));
    }

    #endregion

    /// <summary>
    /// Recomputed on each read from the current Type: usage values whose TemplateUsageAttribute
    /// does not list Type are excluded.
    /// </summary>
    [XmlIgnore]
    public object SupportedUsageTypes
        => EnumSourceHelperCore.GetEnumSource<TemplateUsageType>(false,
            ItemsSortMode: EnumItemsSortModes.ByEnumValueAscending | EnumItemsSortModes.DisplayNameDescending,
            Exclude: EnumHelper<TemplateUsageType>.GetValues()
                .Where(x => !EnumHelper.GetAttribute<TemplateUsageAttribute>(x).ContainsType(Type)).Cast<object>()
                .ToArray());

    /// <summary>
    /// Same filtering by Type, applied to content types.
    /// </summary>
    [XmlIgnore]
    public object SupportedContentTypes
        => EnumSourceHelperCore.GetEnumSource<ContentTypes>(false,
            ItemsSortMode: EnumItemsSortModes.ByEnumValueAscending | EnumItemsSortModes.DisplayNameDescending,
            Exclude: EnumHelper<ContentTypes>.GetValues()
                .Where(x => !EnumHelper.GetAttribute<TemplateUsageAttribute>(x).ContainsType(Type)).Cast<object>()
                .ToArray());

    [XmlIgnore]
    public object SupportedProcessModes
        => EnumSourceHelperCore.GetEnumSource<ContentProcessMode>(false, ItemsSortMode: EnumItemsSortModes.ByEnumValueAscending,
            Exclude: EnumHelper<ContentTypes>.GetValues()
                .Where(x => EnumHelper.GetAttribute<TemplateUsageAttribute>(x)?.ContainsType(Type) ?? true)
                .Cast<object>()
                .ToArray());


    #region ExcelFormat

    /// <summary>
    /// Each save format element is serialized under its own XML namespace.
    /// </summary>
    [XmlElement(Namespace = "http://vendor.example/cells")]
    public Aspose.Cells.SaveFormat? ExcelFormat
    {
        get => GetValue<Aspose.Cells.SaveFormat?>();
        set => SetValue(value);
    }

    #endregion

    #region WordFormat

    [XmlElement(Namespace = "http://vendor.example/words")]
    public Aspose.Words.SaveFormat? WordFormat
    {
        get => GetValue<Aspose.Words.SaveFormat?>();
        set => SetValue(value);
    }

    #endregion

    #region PdfFormat

    [XmlElement(Namespace = "http://vendor.example/pdf")]
    public Aspose.Pdf.SaveFormat? PdfFormat
    {
        get => GetValue<Aspose.Pdf.SaveFormat?>();
        set => SetValue(value);
    }

    #endregion

    /// <summary>
    /// A null format falls back to the enum's default value before the library maps it to an
    /// extension.
    /// </summary>
    public string GetSaveExcelFileExtension()
        => Aspose.Cells.FileFormatUtil.SaveFormatToExtension(ExcelFormat ?? default);

    public string GetSaveWordFileExtension()
        => Aspose.Words.FileFormatUtil.SaveFormatToExtension(WordFormat ?? default);

    public string GetSavePdfFileExtension() => ".pdf";

    /// <summary>
    /// Picks the extension by Type: PDF is always ".pdf", and an unknown Type throws.
    /// </summary>
    public string GetSaveFileExtension()
    {
        return Type switch
        {
            TemplateType.Excel => GetSaveExcelFileExtension(),
            TemplateType.Word => GetSaveWordFileExtension(),
            TemplateType.Pdf => GetSavePdfFileExtension(),
            _ => throw new ArgumentOutOfRangeException()
        };
    }


    #region UnsupportElements

    /// <summary>
    /// The getter creates and stores an empty list on first read, so callers never receive null.
    /// </summary>
    public List<UnsupportedElement> UnsupportElements
    {
        get
        {
            if (GetValue<List<UnsupportedElement>>() == null)
                SetValue(new List<UnsupportedElement>());
            return GetValue<List<UnsupportedElement>>();
        }
        set => SetValue(value);
    }

    #endregion

    #region ContentItems

    public ObservableCollection<TemplateContentViewModel> ContentItems
    {
        get => GetValue<ObservableCollection<TemplateContentViewModel>>();
        set => SetValue(value);
    }

    [XmlIgnore]
    public TemplateContentViewModel SelectedContentItem
    {
        get => selectedContentItem;
        set => SetValue(ref selectedContentItem, value, () => SelectedContentItemChanged(), nameof(SelectedContentItem));
    }

    private TemplateContentViewModel selectedContentItem;

    /// <summary>
    /// isUserInitiated is false when the setter triggers this and true when
    /// SelectContentElementFieldByName calls it. Without a View nothing happens; the grid scrolls
    /// only while it is not editing, and the view model scrolls to any non-null selection.
    /// </summary>
    private void SelectedContentItemChanged(bool isUserInitiated = false)
    {
        if (View != null)
            View.ViewModel.IsUserInitiatedTextSelection = isUserInitiated;

        if (View?.ContentItemsGridView == null)
            return;

        if (!View.ContentItemsGridView.IsEditing)
            View.ContentItemsGridView.ScrollIntoView(SelectedContentItem);

        if (SelectedContentItem != null)
            View.ViewModel.ScrollIntoView(SelectedContentItem);
    }

    #endregion

    #region SignMappingItems

    /// <summary>
    /// Created lazily like UnsupportElements, so LoadSettings and the sign mapping view's cell
    /// validation can enumerate it without a null check.
    /// </summary>
    public ObservableCollection<AttendanceSignMappingViewModel> SignMappingItems
    {
        get
        {
            if (GetValue<ObservableCollection<AttendanceSignMappingViewModel>>() == null)
                SetValue(new ObservableCollection<AttendanceSignMappingViewModel>());
            return GetValue<ObservableCollection<AttendanceSignMappingViewModel>>();
        }
        set => SetValue(value);
    }

    [XmlIgnore]
    public AttendanceSignMappingViewModel SelectedSignMappingItem
    {
        get => GetValue<AttendanceSignMappingViewModel>();
        set => SetValue(value);
    }

    [XmlIgnore]
    public AttendanceSignMappingViewModel[] SelectedSignMappingItems
    {
        get => GetValue<AttendanceSignMappingViewModel[]>();
        set => SetValue(value);
    }

    #endregion

    /// <summary>
    /// Assigned from outside; SelectedContentItemChanged does nothing while it is null.
    /// </summary>
    [XmlIgnore]
    public TemplateManagerPage View { get; set; }

    /// <summary>
    /// Moves the description file, updates its parent node, then copies the new node's ID into
    /// ParentID.
    /// </summary>
    internal void ChangeParent(TreeNode SelectedCategory)
    {
        DescriptionEntryFile.Move(SelectedCategory);
        DescriptionEntryFile.SetParentTreeNode(SelectedCategory);
        ParentID = SelectedCategory.ID;
    }

    #endregion

    public void SelectContentElementFieldByName(string fieldName)
    {
        // Compares PdfReference and fieldName with line breaks stripped from both; no match
        // selects null.
        SelectedContentItem = ContentItems.FirstOrDefault(x => NormalizeReferenceName(x.PdfReference) == NormalizeReferenceName(fieldName));
        // Runs after the setter's own callback with false, so the user-initiated flag ends up true
        // and scrolling happens even when the selection did not change.
        SelectedContentItemChanged(true);
    }

    /// <summary>
    /// Strips CRLF, CR and LF: "Feld\r\nName" becomes "FeldName". Null stays null, so a null
    /// fieldName matches an item whose PdfReference is null.
    /// </summary>
    internal static string NormalizeReferenceName(string value)
        => value?.Replace("\r\n", "").Replace("\r", "").Replace("\n", "");
}
#endregion
