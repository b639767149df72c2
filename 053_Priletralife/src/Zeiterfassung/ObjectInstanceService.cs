using System;
using System.Windows;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI;

namespace Priletra.life.Zeiterfassung
{
    /// <summary>
    /// Defines the <see cref="ObjectInstanceService" /> for <see cref="System.Object" />.
    /// </summary>
    public class ObjectInstanceService : ServiceBase, IObjectInstanceService
    {
        /// <summary>
        /// Defines the InstanceProperty.
        /// </summary>
        public static readonly DependencyProperty InstanceProperty =
            DependencyProperty.Register("Instance", typeof(object), typeof(ObjectInstanceService), new PropertyMetadata(null));

        #region IObjectInstanceService Members

        /// <summary>
        /// Gets or sets the Instance.
        /// </summary>
        public object Instance
        {
            get
            { return GetValue(InstanceProperty); }
            // Backed by a dependency property so XAML bindings can supply and track the instance.
            set
            { SetValue(InstanceProperty, value); }
        }

        #endregion
    }
}
