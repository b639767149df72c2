using System.Windows;
using System.Windows.Controls;

namespace Priletra.life;

/// <summary>
/// Text box with a chooser: its ContentModes name what can be chosen (contacts, staff,
/// participants, ...), the chosen item is the <see cref="ContentControl.Content"/> and its key the
/// <see cref="SelectedValue"/>; the text shows it.
/// </summary>
public class TextboxWithChoosing : ContentControl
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

    public delegate void SelectedValueHasChangedEventHandler(object sender, EventArgs e);

    public event SelectedValueHasChangedEventHandler? SelectedValueHasChanged;

    public static readonly DependencyProperty TextProperty = DependencyProperty.Register(nameof(Text), typeof(string), typeof(TextboxWithChoosing),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
            (d, e) => ((TextboxWithChoosing)d).EditValueChanged?.Invoke(d, new DevExpress.Xpf.Editors.EditValueChangedEventArgs(e.OldValue, e.NewValue))));

    /// <summary>Raised when <see cref="EditValue"/> (the text) changes.</summary>
    public event EventHandler<DevExpress.Xpf.Editors.EditValueChangedEventArgs>? EditValueChanged;

    public static readonly DependencyProperty SelectedValueProperty = DependencyProperty.Register(nameof(SelectedValue), typeof(object), typeof(TextboxWithChoosing),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
            (d, e) => ((TextboxWithChoosing)d).SelectedValueHasChanged?.Invoke(d, EventArgs.Empty)));

    public string? Text { get => (string?)GetValue(TextProperty); set => SetValue(TextProperty, value); }

    public object? SelectedValue { get => GetValue(SelectedValueProperty); set => SetValue(SelectedValueProperty, value); }

    /// <summary>The caret position in <see cref="Text"/>.</summary>
    public int SelectionStart { get; set; }

    /// <summary>Whether the list of choices is open; <see cref="OpenPopupCommand"/> opens it.</summary>
    public bool IsPopupOpen { get; set; }

    public ICommand OpenPopupCommand => new Raldero.Components.Commands.RelayCommand<object>(() => { IsPopupOpen = true; SelectButtonClick?.Invoke(this, new RoutedEventArgs()); });

    /// <summary>Raised when the select button opens the choices (<see cref="OpenPopupCommand"/>).</summary>
    public event RoutedEventHandler? SelectButtonClick;

    /// <summary>What the box chooses.</summary>
    public ContentModes ContentMode { get; set; }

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
}
