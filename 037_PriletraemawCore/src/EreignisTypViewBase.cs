/*
 * Base for view types that notify bindings: Changed raises PropertyChanged for the given name and
 * does nothing when nothing has subscribed.
 */
using System.ComponentModel;
using Priletra.emaw.Core;
using Priletra.emaw.Core.emaw218;


namespace Priletra.emaw.Core
{
    public abstract class EreignisTypViewBase : INotifyPropertyChanged
    {
        public void Changed(string PropertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(PropertyName));
        }

        public virtual event PropertyChangedEventHandler PropertyChanged;
    }
}
