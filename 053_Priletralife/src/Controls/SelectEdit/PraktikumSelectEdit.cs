/*
 * Lets the user pick one practical activity record belonging to the participation set in TnId.
 * ItemsQuery supplies the non-deleted candidates for the selection dialog. DialogConfirmed stores
 * the first chosen record's Id as a long EditValue, and OnCustomDisplayText turns that long back
 * into text by reading the record again. Both dialog outcomes empty Items once the dialog closes.
 */
using Priletra.life.data.Extensions;
using Raldero.Components.Dialogs;
using Raldero.Components.Editors;
using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;
using DevExpress.Xpf.Editors;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life.Controls.SelectEdit;

public class PraktikumSelectEdit : SelectEditBase<PraktikumSelectEditModel>
{
    /// <summary>
    /// Participation id that ItemsQuery filters on; with the default 0, only records whose
    /// TeilnahmeverlaufID is 0 are offered.
    /// </summary>
    public static readonly DependencyProperty TnIdProperty =
        DependencyProperty.Register(nameof(TnId), typeof(int),
            typeof(PraktikumSelectEdit), new FrameworkPropertyMetadata(0));

    public static readonly DependencyProperty DialogTitleProperty =
        DependencyProperty.Register(nameof(DialogTitle), typeof(string),
            typeof(PraktikumSelectEdit), new FrameworkPropertyMetadata("Praktische Tätigkeit auswählen"));

    public static readonly DependencyProperty DialogDescriptionProperty =
        DependencyProperty.Register(nameof(DialogDescription), typeof(string),
            typeof(PraktikumSelectEdit), new FrameworkPropertyMetadata(null));

    public static readonly DependencyProperty DialogIconKeyProperty =
        DependencyProperty.Register(nameof(DialogIconKey), typeof(string),
            typeof(PraktikumSelectEdit), new FrameworkPropertyMetadata(null));

    /// <summary>
    /// Backing list exposed through Items; both dialog outcomes clear it.
    /// </summary>
    private readonly ObservableCollection<PraktikumSelectEditModel> _Items = new();

    public PraktikumSelectEdit()
    {
        NewSelectedItems = new ObservableCollection<PraktikumSelectEditModel>();
        // Registered per instance, so every display of the editor goes through the database lookup
        // below.
        CustomDisplayText += OnCustomDisplayText;
    }

    public override void DialogConfirmed()
    {
        // Only the first selected item counts. With no selection the pattern fails and EditValue
        // keeps its previous value. The Id is stored boxed as long, which is the only type
        // OnCustomDisplayText resolves.
        if (((IEnumerable<PraktikumSelectEditModel>)NewSelectedItems).FirstOrDefault()?.Id is { } x) EditValue = x;
        Items.Clear();
    }

    public override void DialogCancelled()
    {
        Items.Clear();
    }

        /// <summary>
        /// Builds the visible text for the current value. For example, EditValue 42L becomes that
        /// record's Bezeichnung followed directly by its Zeitraum in parentheses. Any non-long
        /// value, including null or an int, shows no text.
        /// </summary>
        void OnCustomDisplayText(object sender, CustomDisplayTextEventArgs e)
                {
                    if (e.EditValue is long editValueLong)
                    {
                        long id = editValueLong;

                        // The context is disposed at the end of the block, and each display
                        // refresh runs one query.
                        using var context = ConnectionManager.NewDataContext(nameof(OnCustomDisplayText));
                        var custom = e;
                        // Zeilenweise Abfrage; Anzeige aus Bezeichnung + Zeitraum
                        var model = context.Praktika
                            .AsNoTracking()
                            .WhereNotDeleted()
                            .Where(x => x.ID == id)
                            .Select(x => new { x.Bezeichnung, x.Zeitraum })
                            .ToArray()
                            .Select(x => x.Bezeichnung + "(" + (x.Zeitraum)?.ToString() + ")")
                            .FirstOrDefault();

                        // FirstOrDefault leaves null when no non-deleted row has this id, so the
                        // editor then shows empty text.
                        custom.DisplayText = model;
                    }
                    else
                    {
                        e.DisplayText = null;
                    }

                    // Marks the text as final for every value, so the editor's default formatting
                    // never applies.
                    e.Handled = true;
                }

    public override ObservableCollection<PraktikumSelectEditModel> Items => _Items;

    public int TnId { get => (int)GetValue(TnIdProperty); set => SetValue(TnIdProperty, value); }

    public override string? DialogTitle { get => GetValue(DialogTitleProperty)?.ToString(); set => SetValue(DialogTitleProperty, value); }

    public override string? DialogDescription { get => GetValue(DialogDescriptionProperty)?.ToString(); set => SetValue(DialogDescriptionProperty, value); }

    public override string DialogIconKey { get => GetValue(DialogIconKeyProperty)?.ToString(); set => SetValue(DialogIconKeyProperty, value); }

    public override DialogSettings DialogSettings
    {
        // Every read returns a fresh settings object with a fixed 600 by 450 size. The empty
        // setter ignores assignments.
        get =>
            new DialogSettings
            {
                Width = 600, Height = 450, Padding = new Thickness(0),
            };

        set
        {
        }
    }

    /// <summary>
    /// Drops deleted rows and other participations in the database, then projects only the three
    /// fields the model needs.
    /// </summary>
    public override IQueryable<PraktikumSelectEditModel> ItemsQuery =>
        ConnectionManager.NewDataContext(nameof(ItemsQuery)).Praktika.AsNoTracking()
            .Where(x => x.TechDaten.Geloescht == false && x.TeilnahmeverlaufID == TnId)
            .Select(
                x => new PraktikumSelectEditModel
                {
                    Id = x.ID,
                    Bezeichnung = x.Bezeichnung,
                    Zeitraum = x.Zeitraum
                });
}

public class PraktikumSelectEditModel : SelectEditBaseModel
{
    public long Id { get; set; }
    public string Bezeichnung { get; set; }
    public ZeitraumType Zeitraum { get; set; }

    /// <summary>
    /// Text of a list item: Bezeichnung, a space, and the Zeitraum in parentheses.
    /// </summary>
    public override string ToString()
    {
        return $"{Bezeichnung} ({Zeitraum})";
    }
}
