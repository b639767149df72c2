/*
 * Base for view models that notifies WPF bindings of property changes, always posting the event
 * through the application dispatcher.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Raldero.Update
{
    public class ViewModelBase : System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;


        [System.ComponentModel.Localizable(false)]
        public void Changed(string Propertyname, bool VerifyName = true)
        {
            // BeginInvoke queues the event instead of raising it inline, so listeners run later on
            // the dispatcher thread. With no current Application, nothing is raised.
            System.Windows.Application.Current?.Dispatcher?.BeginInvoke(new Action(() =>
            {
                this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(Propertyname));
            }));
        }

        public virtual void Refresh()
        {
            // Raises a change for every public readable property, making bindings re-read all of
            // them.
            foreach (PropertyInfo x in this.GetType().GetProperties().Where(x => x.CanRead))
                Changed(x.Name);
        }

        /// <summary>
        /// Does the same as Refresh().
        /// </summary>
        [Obsolete]
        public virtual void Refresh(bool RefreshEntityObjects)
        {
            foreach (PropertyInfo x in this.GetType().GetProperties().Where(x => x.CanRead))
                Changed(x.Name);
        }

        /// <summary>
        /// Conditional removes calls to this method from builds that don't define DEBUG.
        /// </summary>
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public void VerifyPropertyName(string propertyName)
        {
            // Verify that the property name matches a real, public, instance property on this object.
            if (this.GetType().GetProperty(propertyName) == null)
            {
                string msg = "Invalid property name: " + propertyName;
            }
        }
    }
}
