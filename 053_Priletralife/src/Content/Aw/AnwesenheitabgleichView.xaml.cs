/*
 * Code-behind for the attendance reconciliation edit view. The view model comes from a XAML
 * resource named "ViewModel" and is captured in the constructor. It is published through the
 * ViewModel dependency property either when the control loads or when a non-null AssociatedObject
 * is set. Setting the entity forwards it to the view model, and loading asks the view model to
 * determine its current state.
 */
using System.Drawing.Design;
using System.Windows;
using System.Windows.Controls;

using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Aw
{
    /// <summary>
    /// Interaction logic for AnwesenheitAbgleichEditView.xaml
    /// </summary>
    public partial class AnwesenheitAbgleichEditView : UserControl
    {
        /// <summary>
        /// There is no default value, so ViewModel stays null until Loaded runs or a non-null
        /// AssociatedObject arrives.
        /// </summary>
        public static readonly DependencyProperty ViewModelProperty = DependencyProperty.Register("ViewModel", typeof(AnwesenheitAbgleichEditViewModel), typeof(AnwesenheitAbgleichEditView), new PropertyMetadata());
        internal AnwesenheitAbgleichEditViewModel IntialViewModel;

        public AnwesenheitAbgleichEditViewModel ViewModel
        {
            get { return (AnwesenheitAbgleichEditViewModel)GetValue(ViewModelProperty); }
            set { SetValue(ViewModelProperty, value); }
        }

        public AnwesenheitAbgleichEditView()
        {
            InitializeComponent();
            // This must run after InitializeComponent, because the XAML resources only exist after
            // that call. FindResource throws if no resource with that key is found.
            this.IntialViewModel = (AnwesenheitAbgleichEditViewModel)this.FindResource("ViewModel");
            this.Loaded += AnwesenheitAbgleichEditView_Loaded;
        }

        public static readonly DependencyProperty AssociatedObjectProperty = DependencyProperty.Register("AssociatedObject", typeof(CommonEntityBase), typeof(AnwesenheitAbgleichEditView), new PropertyMetadata(null, OnAssociatedObjectChanged));

        public CommonEntityBase AssociatedObject
        {
            get { return (CommonEntityBase)GetValue(AssociatedObjectProperty); }
            set { SetValue(AssociatedObjectProperty, value); }
        }

        private static void OnAssociatedObjectChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // A null value is ignored, so clearing AssociatedObject leaves the view model and the
            // entity already applied to it unchanged.
            if (e.NewValue != null)
            {
                var View = (AnwesenheitAbgleichEditView)d;
                // ViewModel is also assigned here, because the binding can set AssociatedObject
                // before Loaded fires.
                View.ViewModel = View.IntialViewModel;
                View.IntialViewModel.ApplyAssociatedObject((CommonEntityBase)e.NewValue);
            }
        }

        private void AnwesenheitAbgleichEditView_Loaded(object sender, RoutedEventArgs e)
        {
            this.ViewModel = this.IntialViewModel;
            // WPF can raise Loaded more than once, for example when the control is added to the
            // visual tree again, so this state check can repeat.
            this.IntialViewModel.DetermineCurrentState(false);
        }
    }
}
