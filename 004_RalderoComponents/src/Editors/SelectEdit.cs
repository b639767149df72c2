/*
 * Selection editor for SelectEditBaseModel items whose choices come from the bindable ItemsSource.
 * Dialog title, description, icon key and settings are plain properties, not dependency
 * properties, so they can't be binding targets. Both dialog outcomes are broadcast as a Message
 * through the DevExpress MVVM default messenger.
 */
using System.Windows;
using DevExpress.Mvvm;
using Raldero.Components.Dialogs;
using Raldero.Components.Editors;
using Raldero.Components.Editors.Common;

namespace Raldero.Components.Editors;

public class SelectEdit : SelectEditBase<SelectEditBaseModel>
{
    public static readonly DependencyProperty ItemsSourceProperty =
        DependencyProperty.Register(nameof(ItemsSource), typeof(IEnumerable<SelectEditBaseModel>), typeof(SelectEdit), new FrameworkPropertyMetadata(null));

    /// <summary>
    /// The items the dialog offers; they are queried each time the dialog opens.
    /// </summary>
    public IEnumerable<SelectEditBaseModel>? ItemsSource
    {
        get => (IEnumerable<SelectEditBaseModel>?)GetValue(ItemsSourceProperty);
        set => SetValue(ItemsSourceProperty, value);
    }

    /// <summary>
    /// Wraps the current sequence with AsQueryable on each access; a null ItemsSource yields null.
    /// </summary>
    public override IQueryable<SelectEditBaseModel>? ItemsQuery => ItemsSource?.AsQueryable();

    public override string DialogTitle { get; set; }
    public override string? DialogDescription { get; set; }
    
    public override string DialogIconKey { get; set; }
    public override DialogSettings? DialogSettings { get; set; }


    /// <summary>
    /// Cancel and confirm send messages that differ only in icon and details text.
    /// </summary>
    public override void DialogCancelled()
    {
        Messenger.Default.Send(new Message { DialogTitle = "Auswahl", Icon = DialogIcons.Warning, Details = "Dialog abgaybrochen" });
    }

    public override void DialogConfirmed()
    {
        Messenger.Default.Send(new Message { DialogTitle = "Auswahl", Icon = DialogIcons.Ok, Details = "Dialog bestätigt" });
    }
}
