/*
 * A single-choice picker for a social-analysis profile that belongs to the participation record in
 * TnId. ItemsQuery supplies the dialog with the non-deleted profiles linked to that record, each
 * as an id and a name. On confirm, the first chosen row's id becomes EditValue. The item list is
 * cleared on both confirm and cancel. To show the current value, the stored id is looked up again
 * in a fresh data context and displayed as the profile's name.
 */
using DevExpress.Xpf.Editors;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Editors;
using Raldero.Components.Dialogs;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Raldero.Types;
using Priletra.life.Infrastructure;

namespace Priletra.life.Controls.SelectEdit;

public class SozialanalyseSelectEdit : SelectEditBase<SozialanalyseSelectEditModel>
{
    private readonly ObservableCollection<SozialanalyseSelectEditModel> _Items = new();

    /// <summary>
    /// This defaults to 0, so until TnId is set the query only matches profiles whose
    /// TeilnahmeverlaufID is 0.
    /// </summary>
    public static readonly DependencyProperty TnIdProperty = DependencyProperty.Register(
        "TnId", typeof(int), typeof(SozialanalyseSelectEdit), new FrameworkPropertyMetadata(0));

    public static readonly DependencyProperty DialogTitleProperty = DependencyProperty.Register(
        "DialogTitle", typeof(string), typeof(SozialanalyseSelectEdit),
        new FrameworkPropertyMetadata("Sozialanalyse auswählen"));

    public static readonly DependencyProperty DialogDescriptionProperty = DependencyProperty.Register(
        "DialogDescription", typeof(string), typeof(SozialanalyseSelectEdit), new FrameworkPropertyMetadata(null));

    public static readonly DependencyProperty DialogIconKeyProperty = DependencyProperty.Register(
        "DialogIconKey", typeof(string), typeof(SozialanalyseSelectEdit), new FrameworkPropertyMetadata(null));

    public SozialanalyseSelectEdit()
    {
        NewSelectedItems = new ObservableCollection<SozialanalyseSelectEditModel>();
        CustomDisplayText += OnCustomDisplayText;
    }

    public override ObservableCollection<SozialanalyseSelectEditModel> Items => _Items;

    public int TnId
    {
        get => (int)GetValue(TnIdProperty);
        set => SetValue(TnIdProperty, value);
    }

    public override string DialogTitle
    {
        get => GetValue(DialogTitleProperty)?.ToString();
        set => SetValue(DialogTitleProperty, value);
    }

    public override string DialogDescription
    {
        get => GetValue(DialogDescriptionProperty)?.ToString();
        set => SetValue(DialogDescriptionProperty, value);
    }

    public override string DialogIconKey
    {
        get => GetValue(DialogIconKeyProperty)?.ToString();
        set => SetValue(DialogIconKeyProperty, value);
    }

    /// <summary>
    /// Each read returns a new settings object and assignments are ignored, so the dialog stays 600
    /// by 450 with no padding.
    /// </summary>
    public override DialogSettings DialogSettings
    {
        get => new() { Width = 600, Height = 450, Padding = new Thickness(0) };
        set { }
    }

    public override IQueryable<SozialanalyseSelectEditModel> ItemsQuery
    {
        get
        {
            // Returns an unexecuted query on a new context without change tracking. Each profile
            // is projected to its id and name.
            return ConnectionManager.NewDataContext().SozialanalyseTnProfile
                .AsNoTracking()
                .Where(x => x.TechDaten.Geloescht == false && x.TeilnahmeverlaufID == this.TnId)
                .Select(x => new SozialanalyseSelectEditModel
                {
                    Id = x.ID,
                    Bezeichnung = x.Bezeichnung
                });
        }
    }


    public override void DialogConfirmed()
    {
        // Only the first selected row counts. With nothing selected, EditValue keeps its previous
        // value.
        var r = ((IEnumerable<SozialanalyseSelectEditModel>)NewSelectedItems).FirstOrDefault();
        if (r?.Id is {} i)
        {
            EditValue = i;
        }

        Items.Clear();
    }

    public override void DialogCancelled()
    {
        Items.Clear();
    }

    private void OnCustomDisplayText(object? sender, CustomDisplayTextEventArgs e)
    {
        // Only a long value is resolved. An id with no matching non-deleted profile, or any other
        // value type, gives null text.
        if (e.EditValue is long i)
        {
            using var dc = ConnectionManager.NewDataContext();
            e.DisplayText = dc.SozialanalyseTnProfile.AsNoTracking().Where(x => x.ID == i && !x.TechDaten.Geloescht)
                .Select(x => x.Bezeichnung).FirstOrDefault();
        }
        else
        {
            e.DisplayText = null;
        }

        // Marks the text as supplied here, so the editor shows it instead of its own formatting.
        e.Handled = true;
    }
}
