// Stand-in for DevExpress.Mvvm.UI.ServiceBase (not served here): a service placed in a view's
// interaction behaviours registers itself, under its Name, with the view model of the element it
// is attached to (its DataContext, when that holds services), so that the view model's GetService
// finds it; it moves along when the DataContext changes and leaves when detached.
using System.Windows;
using System.Windows.Markup;

namespace DevExpress.Mvvm.UI
{
    [RuntimeNameProperty(nameof(Name))]
    public partial class ServiceBase
    {
        ISupportServices client;

        public string Name { get; set; }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.DataContextChanged += OnDataContextChanged;
            RegisterWith(AssociatedObject.DataContext);
        }

        protected override void OnDetaching()
        {
            AssociatedObject.DataContextChanged -= OnDataContextChanged;
            RegisterWith(null);
            base.OnDetaching();
        }

        void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e) => RegisterWith(e.NewValue);

        void RegisterWith(object dataContext)
        {
            client?.ServiceContainer.UnregisterService(this);
            client = dataContext as ISupportServices;
            client?.ServiceContainer.RegisterService(Name, this);
        }
    }
}
