using System;
using System.Windows;
using System.Windows.Controls;

namespace seltania.controlsWPF
{
    /// <summary>
    /// A tab of a <see cref="ContentTab"/>: shows busy while its content loads, groups with other
    /// tabs of the same LoadContextId, and tells its ContentTab when an edit mode starts.
    /// </summary>
    public class ContentTabItem : TabItem, IEditMode
    {
        public static readonly DependencyProperty IsBusyProperty =
            DependencyProperty.Register(nameof(IsBusy), typeof(bool), typeof(ContentTabItem), new PropertyMetadata(false));
        public static readonly DependencyProperty IsInEditModeProperty =
            DependencyProperty.Register(nameof(IsInEditMode), typeof(bool), typeof(ContentTabItem), new PropertyMetadata(false));
        public static readonly DependencyProperty DisableMenuProperty =
            DependencyProperty.Register(nameof(DisableMenu), typeof(bool), typeof(ContentTabItem), new PropertyMetadata(false));
        public static readonly DependencyProperty LoadContextIdProperty =
            DependencyProperty.Register(nameof(LoadContextId), typeof(string), typeof(ContentTabItem), new PropertyMetadata(null));
        public static readonly DependencyProperty EditContentProperty =
            DependencyProperty.Register(nameof(EditContent), typeof(FrameworkElement), typeof(ContentTabItem), new PropertyMetadata(null));
        public static readonly DependencyProperty EditContentCaptionProperty =
            DependencyProperty.Register(nameof(EditContentCaption), typeof(string), typeof(ContentTabItem), new PropertyMetadata(null));

        public bool IsBusy { get => (bool)GetValue(IsBusyProperty); set => SetValue(IsBusyProperty, value); }
        public bool IsInEditMode { get => (bool)GetValue(IsInEditModeProperty); set => SetValue(IsInEditModeProperty, value); }
        public bool DisableMenu { get => (bool)GetValue(DisableMenuProperty); set => SetValue(DisableMenuProperty, value); }
        public string LoadContextId { get => (string)GetValue(LoadContextIdProperty); set => SetValue(LoadContextIdProperty, value); }
        /// <summary>The editor shown beside the tab's content while the tab is in edit mode; its DataContext is the edited entry.</summary>
        public FrameworkElement EditContent { get => (FrameworkElement)GetValue(EditContentProperty); set => SetValue(EditContentProperty, value); }
        /// <summary>The heading over EditContent, e.g. "Neuer Unterricht".</summary>
        public string EditContentCaption { get => (string)GetValue(EditContentCaptionProperty); set => SetValue(EditContentCaptionProperty, value); }
        /// <summary>The name under which the page's navigation selects this tab.</summary>
        public string NavigationTabName { get; set; }
        /// <summary>The application's accent colours, set once at start from StaticProperties.</summary>
        public static System.Windows.Media.Color AppAccentColor { get; set; }
        public static System.Windows.Media.Color AppAccentContrastColor { get; set; }

        private EditModeEventArgs.Modes _EditMode;
        /// <summary>
        /// Setting a mode other than None puts the tab into edit mode and raises the ContentTab's
        /// EditModeStarted; None ends it.
        /// </summary>
        public EditModeEventArgs.Modes EditMode
        {
            get => _EditMode;
            set
            {
                _EditMode = value;
                IsInEditMode = value != EditModeEventArgs.Modes.None;
                if (value != EditModeEventArgs.Modes.None)
                    (ItemsControl.ItemsControlFromItemContainer(this) as ContentTab)?.FireEventEditModeStartet(this, value);
            }
        }
    }

    public class EditModeEventArgs : EventArgs
    {
        public enum Modes
        {
            None, Add, Edit,
            // other names the callers (053) give the same three modes
            Default = None, Nothing = None, NoEdit = None, View = None, ModeView = None, ReadOnly = None, Browse = None, Lock = None,
            ADD = Add, AddMode = Add, Insert = Add, ModeNew = Add, EditNew = Add,
            EDIT = Edit, EditMode = Edit, ModeEdit = Edit, Update = Edit, UpdateMode = Edit, CleanEdit = Edit, Expert = Edit
        }

        public EditModeEventArgs(ContentTabItem TabItem, Modes Mode)
        {
            this.TabItem = TabItem;
            this.Mode = Mode;
        }

        public ContentTabItem TabItem { get; }
        public Modes Mode { get; }
    }
}
