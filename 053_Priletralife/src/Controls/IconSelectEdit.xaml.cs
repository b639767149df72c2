/*
 * Provides an icon picker whose catalogue is built once per process by the static constructor from
 * Listings.Icons, an embedded JSON resource for tags and texts, and application resources for
 * templates. Each instance starts with the whole catalogue in Icons, and SearchString replaces
 * Icons with a tag filter. EditValue holds the chosen icon's name and binds two-way by default;
 * setting it looks up SelectedIcon and DisplayIcon by name, and choosing SelectedIcon writes its
 * name back, stopping once both agree so the callbacks do not loop.
 */
using Microsoft.Win32;

using Raldero.Images;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.IO;
using Priletra.life.Controls.Models;
using Priletra.life.Enumerations;


namespace Priletra.life.Controls;
/// <summary>
/// Interaction logic for IconSelectEdit.xaml
/// </summary>
public partial class IconSelectEdit : UserControl
{

    /// <summary>
    /// Manifest resource name looked up in the assembly that contains
    /// Raldero.Images.StaticProperties; if it does not match, the stream is null and building the
    /// catalogue throws from the StreamReader constructor.
    /// </summary>
    private const string IconKeyDescriptionFilename = "Ql.Images.IconKeyDescription.json";

    public static readonly DependencyProperty ShowBorderProperty = DependencyProperty.Register("ShowBorder", typeof(bool), typeof(IconSelectEdit), new PropertyMetadata(true));
    public static readonly DependencyProperty DisplaySizeProperty = DependencyProperty.Register("DisplaySize", typeof(Size), typeof(IconSelectEdit), new PropertyMetadata(new Size(32, 32)));
    public static readonly DependencyProperty DisplayIconProperty = DependencyProperty.Register("DisplayIcon", typeof(IconDetailModel), typeof(IconSelectEdit), new PropertyMetadata(null));
    public static readonly DependencyProperty SearchStringProperty = DependencyProperty.Register("SearchString", typeof(string), typeof(IconSelectEdit), new PropertyMetadata(null, OnSearchStringChanged));
    public static readonly DependencyProperty SelectedIconProperty = DependencyProperty.Register("SelectedIcon", typeof(IconDetailModel), typeof(IconSelectEdit), new PropertyMetadata(null, OnSelectedIconChanged));
    public static readonly DependencyProperty IsPopupOpenProperty = DependencyProperty.Register("IsPopupOpen", typeof(bool), typeof(IconSelectEdit), new PropertyMetadata(false));
    public static readonly DependencyProperty IconsProperty = DependencyProperty.Register("Icons", typeof(IEnumerable<IconDetailModel>), typeof(IconSelectEdit), new PropertyMetadata(null));
    public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register("EditValue", typeof(string), typeof(IconSelectEdit), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.AffectsRender, OnEditValueChanged));

    /// <summary>
    /// Runs on first use of the type and reads Application.Current, so the control must be used
    /// only after the WPF application object exists.
    /// </summary>
    static IconSelectEdit()
    {
        DetailsModels = InitialiseViewModels();
    }

    public IEnumerable<IconDetailModel>? Icons
    {
        get { return (IEnumerable<IconDetailModel>?)GetValue(IconsProperty); }
        set { SetValue(IconsProperty, value); }
    }
    public Size DisplaySize
    {
        get { return (Size)GetValue(DisplaySizeProperty); }
        set { SetValue(DisplaySizeProperty, value); }
    }
    public bool IsPopupOpen
    {
        get { return (bool)GetValue(IsPopupOpenProperty); }
        set { SetValue(IsPopupOpenProperty, value); }
    }
    public string? EditValue
    {
        get { return (string?)GetValue(EditValueProperty); }
        set { SetValue(EditValueProperty, value); }
    }

    public string? SearchString
    {
        get { return (string?)GetValue(SearchStringProperty); }
        set { SetValue(SearchStringProperty, value); }
    }

    public IconDetailModel? SelectedIcon
    {
        get { return (IconDetailModel)GetValue(SelectedIconProperty); }
        set { SetValue(SelectedIconProperty, value); }
    }

    public IconDetailModel? DisplayIcon
    {
        get { return (IconDetailModel)GetValue(DisplayIconProperty); }
        set { SetValue(DisplayIconProperty, value); }
    }
    public bool ShowBorder
    {
        get { return (bool)GetValue(ShowBorderProperty); }
        set { SetValue(ShowBorderProperty, value); }
    }

    public static IEnumerable<IconDetailModel>? DetailsModels { get; set; }


    private static void OnSearchStringChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var iconSelector = (IconSelectEdit)d;
        var newValue = e.NewValue == null ? string.Empty : e.NewValue.ToString();
        // A null search counts as empty and restores the full catalogue; otherwise an icon matches
        // when any tag contains the text ignoring case, so "arr" matches a tag "Arrow", and icons
        // without tags never match.
        iconSelector.Icons = string.IsNullOrEmpty(newValue) ? DetailsModels : DetailsModels!.Where(x => x.Tags.Any(t => t.Contains(newValue, StringComparison.OrdinalIgnoreCase)));
    }

    private static void OnSelectedIconChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var iconSelector = (IconSelectEdit)d;
        // Writes the new icon's name only when it differs from EditValue, which ends the round
        // trip started by OnEditValueChanged; when the selection is cleared, EditValue takes the
        // previous icon's name instead of null.
        iconSelector.EditValue = e.NewValue is IconDetailModel model and not null && iconSelector.EditValue != model.Name ? model.Name : e.NewValue is null && e.OldValue is IconDetailModel oldModel and not null ? oldModel.Name : iconSelector.EditValue;
    }
    private static void OnEditValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var iconSelector = (IconSelectEdit)d;
        if (e.NewValue == null)
        {
            // A null name leaves SelectedIcon and DisplayIcon unchanged.
            return;
        }

        var icon = DetailsModels!.FirstOrDefault((x) => x.Name == e.NewValue.ToString());

        iconSelector.SelectedIcon = icon;
        iconSelector.DisplayIcon = icon;

    }
    public IconSelectEdit()
    {
        // Set before InitializeComponent so bindings created from XAML already see the full
        // catalogue.
        Icons = DetailsModels;
        InitializeComponent();
    }

    private static IconDetailModel[] LoadIconsFromResources()
    {
        // One model per listing entry, named and captioned by its key, with no tags, an empty
        // description and no template until InitialiseViewModels fills them.
        return Enumerations.Listings.Icons.Select((icon) => new IconDetailModel()
        {
            Name = icon.Key,
            Tags = [],
            DisplayText = icon.Key,
            DescriptionText = "",
        }).ToArray();
    }
    internal static IconDetailModel[] InitialiseViewModels()
    {
        using (var iconStream = typeof(Raldero.Images.StaticProperties).Assembly.GetManifestResourceStream(IconKeyDescriptionFilename))
        using (var iconJson = new StreamReader(iconStream!))
        {
            var models = JsonNode.Parse(iconJson.ReadToEnd())!.AsArray().Select((JsonNode x) => JsonSerializer.Deserialize<IconDetailModel>(x)).ToList();

            var imageModels = LoadIconsFromResources();
            models.ForEach(info =>
            {
                // The result keeps the listing's order and entries; JSON entries whose name is not
                // in the listing are skipped, and listing icons missing from the JSON keep their
                // defaults.
                var model = imageModels.FirstOrDefault(x => x.Name == info.Name);
                if (model == null)
                {
                    return;
                }
                model.Tags = info.Tags;
                model.DisplayText = info.DisplayText;
                model.DescriptionText = info.DescriptionText;
                // Tries a resource keyed by the icon name, then the name plus "-small", so "save"
                // falls back to "save-small"; with neither, Template stays null, and a resource of
                // another type makes the cast throw.
                model.Template = (DataTemplate)Application.Current.TryFindResource(info.Name)! ?? (DataTemplate)Application.Current.TryFindResource(info.Name + "-small")!;
            });
            return imageModels;
        }
    }

}
