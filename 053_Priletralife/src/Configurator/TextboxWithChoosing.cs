using System.IO;
using System.Windows;
using System.Windows.Controls;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Resources.ClaML.ICD_10_GM;

namespace Priletra.life;

/// <summary>
/// Text box with a chooser: its ContentModes name what can be chosen (contacts, staff,
/// participants, ...), the chosen item is the <see cref="ContentControl.Content"/> and its key the
/// <see cref="SelectedValue"/>; the text shows it. The select button opens a file or folder dialog
/// (Datei, Verzeichnis) or the popup: the records of the mode that the text matches, the
/// <see cref="PopupContentViewModel"/>'s info on the chosen one and its clear button.
/// </summary>
public partial class TextboxWithChoosing : ContentControl
{
    public enum ContentModes
    {
        Unknown,
        AghAbrechnung, Auftragstyp, Ausbildung, Benutzer, Berufsfelder, Datei, DatenbankString, ExecuteCommand, Fall, Formel,
        InvoiceTemplate, Kompetenz, Kompetenzen, Kontakt, KontakteAdressen, KontakteAnsprechpartner,
        KontakteAnsprechpartnerWithoutParent, Konto, Kostenstelle, Krankenkasse, Krankheit, KundenDbMandanten, Leistungen,
        Massnahme, Mitarbeiter, MitarbeiterAnzeige, Mitglieder, Mitgliedschaft, Person, Produkt, Qualifizierungsstufe,
        Ressourcen, Seite, Standort, TeilnahmeverlaufInklMitarbeiter, Teilnehmer, Tätigkeit, Tätigkeitsschlüssel,
        Vertragsarten, Verträge, Verzeichnis, Weiterbildung, Wirtschaftszweig
    }

    /// <summary>A record the popup offers: its key, its text and the record itself.</summary>
    public record Choice(object Value, string? Text, object? Item);

    public TextboxWithChoosing()
    {
        Popup = new PopupContentViewModel { Parent = this };
        OpenPopupCommand = new Raldero.Components.Commands.RelayCommand<object>(OpenPopup);
        ClearCommand = new Raldero.Components.Commands.RelayCommand<object>(() => { Choose(null, string.Empty, null); IsPopupOpen = false; });
        SelectPageCommand = new Raldero.Components.Commands.RelayCommand<object>(SelectFromPage);
        InitializeComponent();
    }

    public delegate void SelectedValueHasChangedEventHandler(object sender, SelectedValueChangedEventArgs e);

    public event SelectedValueHasChangedEventHandler? SelectedValueHasChanged;

    /// <summary>Set while a choice of the user is written, so that the change tells it from a bound value.</summary>
    private bool UserChoosing;

    public static readonly DependencyProperty TextProperty = DependencyProperty.Register(nameof(Text), typeof(string), typeof(TextboxWithChoosing),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) =>
        {
            var Box = (TextboxWithChoosing)d;
            Box.EditValueChanged?.Invoke(d, new DevExpress.Xpf.Editors.EditValueChangedEventArgs(e.OldValue, e.NewValue));
            // typing while the popup is open narrows its records
            if (Box.IsPopupOpen && !Box.UserChoosing)
                Box.FilterChoices();
        }));

    /// <summary>Raised when <see cref="EditValue"/> (the text) changes.</summary>
    public event EventHandler<DevExpress.Xpf.Editors.EditValueChangedEventArgs>? EditValueChanged;

    public static readonly DependencyProperty SelectedValueProperty = DependencyProperty.Register(nameof(SelectedValue), typeof(object), typeof(TextboxWithChoosing),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
            (d, e) => ((TextboxWithChoosing)d).SelectedValueHasChanged?.Invoke(d, new SelectedValueChangedEventArgs { IsUserInitiated = ((TextboxWithChoosing)d).UserChoosing })));

    public static readonly DependencyProperty ContentModeProperty = DependencyProperty.Register(nameof(ContentMode), typeof(ContentModes), typeof(TextboxWithChoosing),
        new FrameworkPropertyMetadata(ContentModes.Unknown));

    public static readonly DependencyProperty IsPopupOpenProperty = DependencyProperty.Register(nameof(IsPopupOpen), typeof(bool), typeof(TextboxWithChoosing),
        new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

    public static readonly DependencyProperty ChoicesProperty = DependencyProperty.Register(nameof(Choices), typeof(Choice[]), typeof(TextboxWithChoosing));

    public static readonly DependencyProperty SelectPageVisibilityProperty = DependencyProperty.Register(nameof(SelectPageVisibility), typeof(Visibility), typeof(TextboxWithChoosing),
        new FrameworkPropertyMetadata(Visibility.Collapsed));

    public string? Text { get => (string?)GetValue(TextProperty); set => SetValue(TextProperty, value); }

    public object? SelectedValue { get => GetValue(SelectedValueProperty); set => SetValue(SelectedValueProperty, value); }

    /// <summary>The caret position in <see cref="Text"/>.</summary>
    public int SelectionStart { get; set; }

    /// <summary>Whether the list of choices is open; <see cref="OpenPopupCommand"/> opens it.</summary>
    public bool IsPopupOpen { get => (bool)GetValue(IsPopupOpenProperty); set => SetValue(IsPopupOpenProperty, value); }

    /// <summary>The records of the mode that the text matches, as the popup lists them.</summary>
    public Choice[]? Choices { get => (Choice[]?)GetValue(ChoicesProperty); set => SetValue(ChoicesProperty, value); }

    /// <summary>All records of the mode, loaded when the popup opens.</summary>
    private Choice[]? AllChoices;

    /// <summary>Shows the popup's button to the program's choice page, for modes that choose there (Tätigkeit).</summary>
    public Visibility SelectPageVisibility { get => (Visibility)GetValue(SelectPageVisibilityProperty); set => SetValue(SelectPageVisibilityProperty, value); }

    /// <summary>The info area of the popup: the chosen record, loaded by its key.</summary>
    public PopupContentViewModel Popup { get; }

    public ICommand OpenPopupCommand { get; }

    /// <summary>Removes the choice.</summary>
    public ICommand ClearCommand { get; }

    /// <summary>Opens the program's choice page of the mode.</summary>
    public ICommand SelectPageCommand { get; }

    /// <summary>Raised when the select button opens the choices (<see cref="OpenPopupCommand"/>).</summary>
    public event RoutedEventHandler? SelectButtonClick;

    /// <summary>What the box chooses.</summary>
    public ContentModes ContentMode { get => (ContentModes)GetValue(ContentModeProperty); set => SetValue(ContentModeProperty, value); }

    /// <summary>A box inside a wizard, whose info button opens the wizard's own info.</summary>
    public bool IsWizardBox { get; set; }

    public Visibility EditButtonVisibility { get; set; } = Visibility.Visible;

    public Visibility ClearButtonVisibility { get; set; } = Visibility.Visible;

    /// <summary>Opens the chosen item for editing; its list checks it with the box as target.</summary>
    public RoutedCommand? EditButtonCommand { get; set; }

    /// <summary>The key of the owner the choices belong to (e.g. the account holder of Konto).</summary>
    public object? ParentValue { get; set; }

    /// <summary>The value the box edits, as editors name it: its <see cref="Text"/>.</summary>
    public object? EditValue { get => Text; set => Text = value?.ToString(); }

    /// <summary>
    /// A file or folder is chosen in its dialog (the value a FileInfo or DirectoryInfo, the text its
    /// path); the other modes open the popup. The owner hears of it by SelectButtonClick.
    /// </summary>
    private void OpenPopup()
    {
        if (ContentMode == ContentModes.Datei)
        {
            var FileDialog = new Microsoft.Win32.OpenFileDialog { FileName = File.Exists(Text) ? Text : string.Empty };
            if (FileDialog.ShowDialog() == true)
                Choose(new FileInfo(FileDialog.FileName), FileDialog.FileName, new FileInfo(FileDialog.FileName));
        }
        else if (ContentMode == ContentModes.Verzeichnis)
        {
            var FolderDialog = new Microsoft.Win32.OpenFolderDialog { InitialDirectory = Directory.Exists(Text) ? Text : null };
            if (FolderDialog.ShowDialog() == true)
                Choose(new DirectoryInfo(FolderDialog.FolderName), FolderDialog.FolderName, new DirectoryInfo(FolderDialog.FolderName));
        }
        else if ((AllChoices = LoadChoices(ContentMode, ParentValue)) is not null || ContentMode is ContentModes.Tätigkeit or ContentModes.Tätigkeitsschlüssel)
        {
            SelectPageVisibility = AllChoices is null ? Visibility.Visible : Visibility.Collapsed;
            // a chosen record's text lists all; a typed text the records it matches
            if (SelectedValue is null)
                FilterChoices();
            else
                Choices = AllChoices;
            Popup.HasSelectedValue = SelectedValue is not null;
            Popup.BeginLoadData(Content, SelectedValue, ContentMode);
            IsPopupOpen = true;
        }

        SelectButtonClick?.Invoke(this, new RoutedEventArgs());
    }

    /// <summary>Takes the record the user picks in the popup's list.</summary>
    private void Choices_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (((ListBox)sender).SelectedItem is Choice Chosen)
        {
            Choose(Chosen.Value, Chosen.Text, Chosen.Item);
            IsPopupOpen = false;
        }
    }

    private void FilterChoices()
        => Choices = AllChoices?.Where(c => string.IsNullOrWhiteSpace(Text) || c.Text!.Contains(Text, StringComparison.CurrentCultureIgnoreCase)).ToArray();

    /// <summary>The activity is chosen on the program's page of the classification (a SystematikTätigkeit).</summary>
    private void SelectFromPage()
    {
        IsPopupOpen = false;
        if (Dialog.ShowSelectDialog<object>(typeof(TätigkeitenSystematikPage), "Tätigkeit auswählen") is SystematikTätigkeit Tätigkeit)
        {
            // the key box takes the activity itself and shows the key its owner makes of it
            if (ContentMode == ContentModes.Tätigkeitsschlüssel)
                Choose(Tätigkeit, null, Tätigkeit);
            else
                Choose(Tätigkeit.CodeNr, Tätigkeit.Bezeichnung, Tätigkeit);
        }
    }

    /// <summary>
    /// Writes the user's choice: the record first (SelectedValueHasChanged's handlers read it), then
    /// the text (unless null) and the key. Bindings stay, so bound sources take the choice.
    /// </summary>
    private void Choose(object? Value, string? ChosenText, object? Item)
    {
        UserChoosing = true;
        try
        {
            SetCurrentValue(ContentProperty, Item);
            if (ChosenText is not null)
                SetCurrentValue(TextProperty, ChosenText);
            SetCurrentValue(SelectedValueProperty, Value);
        }
        finally
        {
            UserChoosing = false;
        }
    }

    /// <summary>
    /// The records a list mode offers, by key and text (null for a mode without a list): the
    /// records not deleted; contact persons of the contact in ParentValue where it is given; a
    /// product's main version; the sites of the active client.
    /// </summary>
    private static Choice[]? LoadChoices(ContentModes Mode, object? ParentValue)
    {
        if (Mode == ContentModes.Krankheit)
            return Krankheiten.Liste.OfType<Krankheiten.IKrankheit>().Where(k => k.CanBeSelected)
                .Select(k => new Choice(k.Code, $"{k.Code} {k.Bezeichnung}", k)).ToArray();
        if (Mode is ContentModes.Mitarbeiter or ContentModes.MitarbeiterAnzeige or ContentModes.Benutzer)
            return Listings.Mitarbeiter.Values.Where(m => Mode != ContentModes.Benutzer || m.User != null)
                .Select(m => new Choice(m.ID, m.Name?.ToString(NameType.NameFormat.NachnameVorname), m)).Where(c => c.Text is not null).OrderBy(c => c.Text).ToArray();
        if (Mode is not (ContentModes.Kontakt or ContentModes.Krankenkasse or ContentModes.KontakteAnsprechpartner or ContentModes.KontakteAnsprechpartnerWithoutParent
            or ContentModes.Teilnehmer or ContentModes.Massnahme or ContentModes.Fall or ContentModes.Produkt or ContentModes.Vertragsarten or ContentModes.Standort))
            return null;

        using var db = ConnectionManager.NewDataContext();
        int? KontaktID = Mode == ContentModes.KontakteAnsprechpartner && ParentValue is not null ? System.Convert.ToInt32(ParentValue) : null;
        int? MandantID = MainModule.ActMandant?.ID;
        IEnumerable<Choice> Records = Mode switch
        {
            ContentModes.Kontakt or ContentModes.Krankenkasse => db.Kontakte.AsNoTracking().Where(x => x.TechDaten.Geloescht == false)
                .AsEnumerable().Select(x => new Choice(x.ID, x.Anzeigename, x)),
            ContentModes.KontakteAnsprechpartner or ContentModes.KontakteAnsprechpartnerWithoutParent => db.KontakteAnsprechpartner.AsNoTracking().Include(x => x.Kontakt)
                .Where(x => x.TechDaten.Geloescht == false && (KontaktID == null || x.KontakteId == KontaktID))
                .AsEnumerable().Select(x => new Choice(x.ID, $"{x.Name?.ToString(NameType.NameFormat.NachnameVorname)} ({x.Kontakt?.Anzeigename})", x)),
            ContentModes.Teilnehmer => db.Teilnehmer.AsNoTracking().Where(x => x.TechDaten.Geloescht == false)
                .AsEnumerable().Select(x => new Choice(x.ID, x.Name?.ToString(NameType.NameFormat.NachnameVorname), x)),
            ContentModes.Massnahme => db.Auftraege.AsNoTracking().Where(x => x.TechDaten.Geloescht == false)
                .AsEnumerable().Select(x => new Choice(x.ID, x.Anzeigename ?? string.Empty, x)),
            ContentModes.Fall => db.Fälle.AsNoTracking().Where(x => x.TechDaten.Geloescht == false)
                .AsEnumerable().Select(x => new Choice(x.ID, x.Fallbezeichnung, x)),
            ContentModes.Produkt => db.Produkte.AsNoTracking().Where(x => x.TechDaten.Geloescht == false && !x.IstÄnderung)
                .AsEnumerable().Select(x => new Choice(x.ID, x.Bezeichnung, x)),
            ContentModes.Vertragsarten => db.Vertragsarten.AsNoTracking().Where(x => x.TechDaten.Geloescht == false)
                .AsEnumerable().Select(x => new Choice(x.ID, x.Bezeichnung, x)),
            _ => db.AdressenBase.OfType<FirmenAdressen>().AsNoTracking().Where(x => x.FirmaId == MandantID && x.TechDaten.Geloescht == false)
                .AsEnumerable().Select(x => new Choice(x.ID, x.Anzeigename, null)),
        };
        return Records.Where(c => c.Text is not null).OrderBy(c => c.Text).ToArray();
    }
}
