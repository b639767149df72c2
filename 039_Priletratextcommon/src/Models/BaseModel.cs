/*
 * Base for the models, adding guarded property-change notification to ViewModelBase with its
 * change tracking turned off.
 */
namespace Priletra.text.common.Models
{
    using Raldero.Components.UI;
    using System;

    public abstract class BaseModel : ViewModelBase
    {
        public virtual int? ID { get; private set; }

        /// <summary>
        /// An exception thrown by a change handler is caught here, so it does not propagate out of
        /// the setter.
        /// </summary>
        protected virtual void FirePropertyChanged(string propertyName)
        {
            try
            {
                this.Changed(propertyName);
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Stores newValue and notifies only when the values differ by Equals; two nulls count as
        /// equal. Changed runs directly and again through FirePropertyChanged, so subclass
        /// overrides of FirePropertyChanged also run.
        /// </summary>
        protected bool CheckPropertyChanged<T>(string propertyName, ref T oldValue, T newValue)
        {
            if (oldValue == null && newValue == null)
                return false;
            if ((oldValue == null || !oldValue.Equals(newValue)))
            {
                oldValue = newValue;
                this.Changed(propertyName);
                FirePropertyChanged(propertyName);
                return true;
            }
            return false;
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
