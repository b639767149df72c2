using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Editors;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Documents;

using Raldero.Components.Dialogs;
using Raldero.Components.Editors;

namespace Priletra.life;

/// <summary>
///     A SelectEditBase implementation for Addresses.
/// </summary>
public class AddressSelectEdit : SelectEditBase<RecipientSourceViewModel>
{
    /// <summary>
    ///     The SelectAddressDialog DialogTitle dependency property.
    /// </summary>
    public static readonly DependencyProperty DialogTitleProperty = DependencyProperty.Register("DialogTitle",
        typeof(string), typeof(AddressSelectEdit), new FrameworkPropertyMetadata("Adresse wählen"));

    /// <summary>
    ///     The SelectAddressDialog DialogDescription dependency property.
    /// </summary>
    public static readonly DependencyProperty DialogDescriptionProperty = DependencyProperty.Register("DialogDescription",
        typeof(string), typeof(AddressSelectEdit), new FrameworkPropertyMetadata(null));

    /// <summary>
    ///     The SelectAddressDialog DialogIconKey dependency property.
    /// </summary>
    public static readonly DependencyProperty DialogIconKeyProperty = DependencyProperty.Register("DialogIconKey",
        typeof(string), typeof(AddressSelectEdit), new FrameworkPropertyMetadata(null));

    /// <summary>
    ///     Represents an ObservableCollection of Addresses.
    /// </summary>
    private readonly ObservableCollection<RecipientSourceViewModel> _Items = new();

    /// <summary>
    ///     Represents an QlDataContext.
    /// </summary>
    private readonly QlDataContext db;

    /// <summary>
    ///     Initializes a new instance of AddressSelectEdit class.
    /// </summary>
    public AddressSelectEdit()
    {
        //Database
        db = ConnectionManager.NewDataContext(nameof(AddressSelectEdit) + "." + nameof(ItemsQuery), null);

        //ItemsSource
        NewSelectedItems = new ObservableCollection<RecipientSourceViewModel>();

        //Events
        CustomDisplayText += OnCustomDisplayText;
    }

    /// <summary>
    ///     Called when the SelectEditBaseDialog was confirmed by the user; takes the first selected address.
    /// </summary>
    public override void DialogConfirmed()
    {
        // Only the first selected recipient is taken; with no selection the value becomes null.
        EditValue = ((System.Collections.Generic.IEnumerable<RecipientSourceViewModel>)NewSelectedItems).FirstOrDefault()?.Address;

        // Clear/Reload
        Items.Clear();
    }

    /// <summary>
    ///     Called when the SelectEditBaseDialog was cancelled by the user; clears the items.
    /// </summary>
    public override void DialogCancelled()
    {
        // Dropping the items on cancel means the next opening starts with an empty list.
        Items.Clear();
    }

    /// <summary>
    ///     Builds the display text from the selected address.
    /// </summary>
    private void OnCustomDisplayText(object sender, CustomDisplayTextEventArgs e)
    {
        // Reads the event's value; values that are not an AdressenBase keep the default display
        // text.
        if (e.EditValue is AdressenBase adresse)
            e.DisplayText = adresse.Anzeigename + " (" + adresse.Anschrift?.Strasse +
                            ")";
        else if (e.EditValue != null)
            return;
        else
            e.DisplayText = null;

        // Marks the event handled so the computed text, including null, is used as the display
        // text.
        e.Handled = true;
    }

    #region Properties

    /// <summary>
    ///     Gets entity that the SelectEditBase represents.
    /// </summary>
    public override ObservableCollection<RecipientSourceViewModel> Items => _Items;


    /// <summary>
    ///     Gets or sets DialogTitle.
    ///     Used the DependecyProperty
    /// </summary>
    public override string DialogTitle
    {
        get => GetValue(DialogTitleProperty)?.ToString();
        set => SetValue(DialogTitleProperty, value);
    }


    /// <summary>
    ///     Gets or sets DialogDescription.
    ///     Used the DependecyProperty
    /// </summary>
    public override string DialogDescription
    {
        get => GetValue(DialogDescriptionProperty)?.ToString();
        set => SetValue(DialogDescriptionProperty, value);
    }


    /// <summary>
    ///     Gets or sets DialogIconKey.
    ///     Used the DependecyProperty
    /// </summary>
    public override string DialogIconKey
    {
        get => GetValue(DialogIconKeyProperty)?.ToString();
        set => SetValue(DialogIconKeyProperty, value);
    }


    /// <summary>
    ///     Setzt die Größe des Dialoges.
    ///     Die Breite beträgt 1000 und die Höhe 600 Pixel.
    /// </summary>
    public override DialogSettings DialogSettings
    {
        // A new object each read, so changes made to the returned settings are not kept; the
        // setter ignores assignments.
        get => new()
        {
            Width = 1000,
            Height = 600,
            Padding = new Thickness(0)
        };
        set { }
    }


    /// <summary>
    ///     Returns the ItemsQuery.
    /// </summary>
    public override IQueryable<RecipientSourceViewModel> ItemsQuery => null;

    #endregion
}
