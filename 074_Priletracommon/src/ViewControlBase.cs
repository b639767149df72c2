/*
 * A content control base that raises property-change notifications for its subclasses, plus a
 * debug-only check that a property name exists.
 */
using System.Windows.Controls;
using System.ComponentModel;
using System.Diagnostics;

namespace Priletra.common
{
    /// <summary>
    /// Class to replace usercontrol with a viewControlBase.
    /// </summary>
    public class ViewControlBase : ContentControl, INotifyPropertyChanged
    {

        public event PropertyChangedEventHandler PropertyChanged;
    
        [Localizable(false)]

        public void Changed(string Propertyname, bool VerifyName = true)
        {
            // Skipping when no handler is attached avoids a null reference.
            if (PropertyChanged != null)
            {
                var e = new PropertyChangedEventArgs(Propertyname);
                PropertyChanged(this, e);
            }
        }
        /// <summary>
        /// Calls to this method are dropped from builds without DEBUG defined.
        /// </summary>
        [Conditional("DEBUG"), DebuggerStepThrough]
        public void VerifyPropertyName(string propertyName)
        {
            // Searches the runtime type's public properties, so subclass properties pass.
            if (GetType().GetProperty(propertyName) == null)
                Debug.Fail("Invalid property name: " + propertyName);
        }
       
    }
}
