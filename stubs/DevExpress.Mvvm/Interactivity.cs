// Stand-in for DevExpress.Mvvm.UI.Interactivity, not served here: behaviours attached to elements.
// A behaviour added to Interaction.GetBehaviors(element) is attached to that element (OnAttached),
// and detached again when removed (OnDetaching).
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Media.Animation;

namespace DevExpress.Mvvm.UI.Interactivity
{
    public abstract partial class Behavior : Animatable
    {
        readonly Type associatedType;
        protected Behavior(Type type) { associatedType = type; }

        public DependencyObject AssociatedObject { get; private set; }
        public bool IsAttached => AssociatedObject != null;
        protected Type AssociatedType => associatedType;

        public void Attach(DependencyObject obj)
        {
            // Attaching to a second object here just replaces AssociatedObject, without detaching
            // from the first. The library's Attach throws InvalidOperationException when the
            // behaviour is already attached to a different object.
            if (obj == AssociatedObject) return;
            AssociatedObject = obj;
            OnAttached();
        }

        public void Detach()
        {
            if (AssociatedObject == null) return;
            OnDetaching();
            AssociatedObject = null;
        }

        protected virtual void OnAttached() { }
        protected virtual void OnDetaching() { }
        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }

    public abstract partial class Behavior<T> : Behavior where T : DependencyObject
    {
        protected Behavior() : base(typeof(T)) { }
        public new T AssociatedObject => (T)base.AssociatedObject;
    }

    public sealed partial class BehaviorCollection : FreezableCollection<Behavior>
    {
        internal DependencyObject Owner;

        public BehaviorCollection() { ((INotifyCollectionChanged)this).CollectionChanged += OnChanged; }

        void OnChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (Behavior b in e.OldItems) b.Detach();
            if (e.NewItems != null && Owner != null)
                foreach (Behavior b in e.NewItems) b.Attach(Owner);
        }

        protected override Freezable CreateInstanceCore() => new BehaviorCollection();
    }

    public static partial class Interaction
    {
        public static readonly DependencyProperty BehaviorsProperty =
            DependencyProperty.RegisterAttached("BehaviorsInternal", typeof(BehaviorCollection), typeof(Interaction));

        public static BehaviorCollection GetBehaviors(DependencyObject d)
        {
            var behaviors = (BehaviorCollection)d.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection { Owner = d };
                d.SetValue(BehaviorsProperty, behaviors);
            }
            return behaviors;
        }
    }
}
