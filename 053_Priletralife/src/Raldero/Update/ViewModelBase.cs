/*
 * Adds property-change notification support for the update view models. Refresh reports every
 * readable public property by name through Changed, and the generic subclass derives a property
 * name from a lambda so callers can name a property without a string literal.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Raldero.Update
{

    public partial class ViewModelBase : INotifyPropertyChanged
    {

        public event PropertyChangedEventHandler PropertyChanged;

        //** NotifyPropertyChanged

        public virtual void Refresh()
        {
            // Uses reflection on the runtime type, so properties added by subclasses are reported
            // too, each with the verify flag set to true.
            foreach (var p in this.GetType().GetProperties().Where(x => x.CanRead))
            {
                Changed(p.Name, true);
            }
        }

        /// <summary>
        /// The argument is ignored; this behaves exactly like Refresh().
        /// </summary>
        [Obsolete]
        public virtual void Refresh(bool RefreshEntityObjects)
        {
            foreach (var p in this.GetType().GetProperties().Where(x => x.CanRead))
            {
                Changed(p.Name, true);
            }
        }

        //** Validate

        [Conditional("DEBUG"), DebuggerStepThrough]
        public void VerifyPropertyName(string propertyName)
        {
            // Verify that the property name matches a real,  
            // public, instance property on this object. 
            if (GetType().GetProperty(propertyName) == null)
            {
                string msg = "Invalid property name: " + propertyName;
            }
        }

    }

    public class ViewModelBase<T> : ViewModelBase
    {

        public void Changed(String Propertyname)
        {
            Changed(Propertyname, true);
        }

        /// <summary>
        /// Matches only a body of the form Convert(parameter.Property), which the compiler creates
        /// when a value-type property is boxed to object, as in x =&gt; x.ID. A reference-type
        /// property gives a bare member access, and then no Changed call is made; the Verify
        /// argument is not used.
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        public void Changed(Expression<Func<T, Object>> Expression, bool Verify = true)
        {
            if (Expression.Body is UnaryExpression && ((UnaryExpression)Expression.Body).Operand is MemberExpression
                && ((MemberExpression)((UnaryExpression)Expression.Body).Operand).Expression is ParameterExpression
                && ((MemberExpression)((UnaryExpression)Expression.Body).Operand).Member is PropertyInfo)
            {
                Changed(((MemberExpression)((UnaryExpression)Expression.Body).Operand).Member.Name, false);
            }
        }

    }

}
