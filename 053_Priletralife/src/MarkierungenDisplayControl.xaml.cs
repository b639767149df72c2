/*
 * A Decorator that shows an ISupportsTags source's categories through a CategoryViewViewModel
 * created in its constructor and exposed as a dependency property for bindings. Setting Source
 * initializes that view model and gives the source its UpdateAllTags callback.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for MarkierungenDisplayControl.xaml
    /// </summary>
    public partial class MarkierungenDisplayControl : Decorator
    {
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(ISupportsTags),
            typeof(MarkierungenDisplayControl),
            new PropertyMetadata(null, OnSourceChanged));

        /// <summary>
        /// If ViewModel is replaced from outside, only a later Source change initializes the new
        /// instance.
        /// </summary>
        public static readonly DependencyProperty ViewModelProperty =
            DependencyProperty.Register("ViewModel", typeof(CategoryViewViewModel),
            typeof(MarkierungenDisplayControl),
            new PropertyMetadata(null));

        public MarkierungenDisplayControl()
        {
            ViewModel = new CategoryViewViewModel();
            InitializeComponent();
        }

        private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (MarkierungenDisplayControl)d;
            if(e.OldValue != e.NewValue)
            {
                var vm = e.NewValue as ISupportsTags;
                if(vm != null)
                {
                    // Passing true registers the view model's UpdateAllTags with the source, so
                    // later tag edits there refresh this display.
                    control.ViewModel.Initialize(vm, true);
                }
            }
        }

        public ISupportsTags Source
        {
            get { return (ISupportsTags)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public CategoryViewViewModel ViewModel
        {
            get { return (CategoryViewViewModel)GetValue(ViewModelProperty); }
            set { SetValue(ViewModelProperty, value); }
        }
    }
}
