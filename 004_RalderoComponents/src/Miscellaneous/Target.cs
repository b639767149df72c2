using System;
using System.Windows;

namespace Raldero.Components.Miscellaneous
{
    /// <summary>
    /// Represents a target for value retrieval in the context of XAML markup extensions.
    /// </summary>
    public struct Target : IServiceProvider, System.Windows.Markup.IProvideValueTarget
    {
        /// <summary>
        /// Readonly; default(Target) leaves both fields null.
        /// </summary>
        private readonly DependencyObject _targetObject;
        private readonly DependencyProperty _targetProperty;

        /// <summary>
        /// Represents a target encapsulating a specific dependency property on a dependency object.
        /// </summary>
        /// <param name="targetObject">The dependency object that owns the target property.</param>
        /// <param name="targetProperty">The dependency property of the target.</param>
        public Target(DependencyObject targetObject, DependencyProperty targetProperty)
        {
            _targetObject = targetObject;
            _targetProperty = targetProperty;
        }

        /// <summary>
        /// Retrieves a service object of the specified type.
        /// </summary>
        /// <param name="serviceType">An object that specifies the type of service object to get.</param>
        /// <returns>
        /// A service object of type <paramref name="serviceType"/>.
        ///-or-
        /// null if there is no service object of type <paramref name="serviceType"/>.
        ///</returns>
        public object GetService(Type serviceType)
        {
            // Only IProvideValueTarget is answered. Any other requested service gets null, so
            // extensions that need more services cannot resolve here.
            if (serviceType == typeof(System.Windows.Markup.IProvideValueTarget))
            {
                // Returns a boxed copy that holds the same object and property references.
                return this;
            }

            return null;
        }

        /// <summary>
        /// Gets the object that provides the value for the target dependency property.
        /// </summary>
        object System.Windows.Markup.IProvideValueTarget.TargetObject
        {
            get { return _targetObject; }
        }

        /// <summary>
        /// Gets the dependency property that provides the value for the target.
        /// </summary>
        object System.Windows.Markup.IProvideValueTarget.TargetProperty
        {
            get { return _targetProperty; }
        }
    }
}
