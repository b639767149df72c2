/*
 * A WPF user control that passes its dependency property values into a CategoryViewViewModel it
 * creates itself and uses as the backing model for its category menu. Setting Source fills the
 * view model from an ISupportsTags. Setting AppointmentLabels replaces the category list and hides
 * the edit-all dialog button. SelectionMode and CheckedCategory are passed along as well, and
 * CheckedCategory also flows back from the view model through UpdateCheckedCategoryAction. The
 * popup handlers let the view model build the menu items when the popup opens, then recompute tags
 * and drop the items when it closes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Scheduling;
using Priletra.life.Scheduler;

namespace Priletra.life {

    /// <summary>
    /// Interaction logic for CategoryViewControl.xaml
    /// </summary>
    public partial class CategoryViewControl : UserControl
    {
        /// <summary>
        /// Registered without a change callback, so unlike the other properties here Mode is never
        /// forwarded to the view model.
        /// </summary>
        public static readonly
            DependencyProperty ModeProperty =
                DependencyProperty.Register("Mode", typeof(CatregoryModes),
                typeof(CategoryViewControl), new PropertyMetadata(CatregoryModes.Large));

        /// <summary>
        /// The callback runs only on an actual change, so the default Multiple is not pushed; it
        /// matches the view model's own starting value.
        /// </summary>
        public static readonly DependencyProperty SelectionModeProperty =
            DependencyProperty.Register("SelectionMode", typeof(CategorySelectionModes),
            typeof(CategoryViewControl),
            new PropertyMetadata(CategorySelectionModes.Multiple, OnSelectionModeChanged));

        public static readonly DependencyProperty AppointmentLabelsProperty =
            DependencyProperty.Register("AppointmentLabels", typeof(IEnumerable<AppointmentLabelItem>),
            typeof(CategoryViewControl),
            new PropertyMetadata(null, OnAppointmentLabelsChanged));

        public static readonly DependencyProperty CheckedCategoryProperty =
            DependencyProperty.Register("CheckedCategory", typeof(AppointmentLabelItem),
            typeof(CategoryViewControl),
            new PropertyMetadata(null, OnCheckedCheckedChanged));

        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(ISupportsTags),
            typeof(CategoryViewControl),
            new PropertyMetadata(null, OnSourceChanged));

        public CatregoryModes Mode
        {
            get { return (CatregoryModes)GetValue(ModeProperty); }
            set { SetValue(ModeProperty, value); }
        }

        public CategorySelectionModes SelectionMode
        {
            get { return (CategorySelectionModes)GetValue(SelectionModeProperty); }
            set { SetValue(SelectionModeProperty, value); }
        }

        private static void OnSelectionModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((CategoryViewControl)d).ViewModel.SelectionMode = (CategorySelectionModes)e.NewValue;
        }

        public IEnumerable<AppointmentLabelItem> AppointmentLabels
        {
            get { return (IEnumerable<AppointmentLabelItem>)GetValue(AppointmentLabelsProperty); }
            set { SetValue(AppointmentLabelsProperty, value); }
        }

        private static void OnAppointmentLabelsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // A null list is ignored, so clearing AppointmentLabels leaves the previous Categories
            // in the view model.
            if(e.NewValue != null)
            {
                var collection = (IEnumerable<AppointmentLabelItem>)e.NewValue;
                var viewMdl = ((CategoryViewControl)d).ViewModel;
                viewMdl.ShowEditAllButton = false;
                // Each item's SourceObject is cast to LabelModel, so any other type throws here.
                // The original AppointmentLabelItem is kept as SourceObject of the display item,
                // and ToArray builds the list once instead of re-running the projection on every
                // read.
                viewMdl.Categories = collection
                    .Select(x => new { x, c = (LabelModel)x.SourceObject })
                    .Select(a => new CategoryDisplayViewModel()
                    {
                        ID = a.c.ID.Value,
                        Bezeichnung = a.c.Bezeichnung,
                        Color = a.c.Color,                        
                        SourceObject = a.x
                    })
                    .ToArray();
            }
        }

        public AppointmentLabelItem CheckedCategory
        {
            get { return (AppointmentLabelItem)GetValue(CheckedCategoryProperty); }
            set { SetValue(CheckedCategoryProperty, value); }
        }

        /// <summary>
        /// The "as" cast turns any non-AppointmentLabelItem value into null. When the view model
        /// writes the value back through UpdateCheckedCategoryAction, WPF skips this callback if
        /// the value is unchanged, which ends the round trip.
        /// </summary>
        private static void OnCheckedCheckedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((CategoryViewControl)d).ViewModel.CheckedCategory = e.NewValue as AppointmentLabelItem;
        }

        public ISupportsTags Source
        {
            get { return (ISupportsTags)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (CategoryViewControl)d;
            var vm = e.NewValue as ISupportsTags;
            // A null Source is ignored; the view model keeps whatever it was initialized with
            // before.
            if(vm != null)
            {
                control.ViewModel.Initialize(vm);
            }
        }

        public CategoryViewViewModel ViewModel { get; }

        public CategoryViewControl()
        {
            ViewModel = new CategoryViewViewModel();
            // Sets up the two-way sync: each change of the view model's CheckedCategory is copied
            // into this control's dependency property.
            ViewModel.UpdateCheckedCategoryAction = () => CheckedCategory = ViewModel.CheckedCategory;
            InitializeComponent();
            // Must follow InitializeComponent, because CategoryDialogService is an element
            // declared in XAML and only exists after the markup is loaded.
            ViewModel.RegisterDialogService(CategoryDialogService);
        }

        private void PopupMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ViewModel.PopupMenuOpening(e);
        }

        /// <summary>
        /// Tags are recomputed first so the display reflects the choices made in the menu, and only
        /// then are the menu entries discarded.
        /// </summary>
        private void PopupMenuClosed(object sender)
        {
            ViewModel.UpdateAllTags();
            ViewModel.ClearMenuItems();
        }
    }
}
