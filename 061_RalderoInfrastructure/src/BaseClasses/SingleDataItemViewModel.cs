using DevExpress.Mvvm;
using Raldero.Infrastructure.UI;
using System;
using System.Xml.Serialization;

namespace Raldero.Infrastructure.BaseClasses
{
    /// <summary>
    /// Edits a copy of an item's values. ReadValues copies from the item, and WriteValues writes
    /// back into it.
    /// </summary>
    public abstract class SingleDataItemViewModel<T> 
        : Raldero.Infrastructure.UI.ViewModelBase
    {
        #region Methods
        #region Abstract Methods
        public abstract void ReadValues(T Item);
        public abstract void WriteValues(T Item);
        #endregion
        #endregion
        #region Properties
        [XmlIgnore]public T OriginalItem { get; set; }
        #endregion
        #region Constructors
        protected SingleDataItemViewModel()
        {
        }
        protected SingleDataItemViewModel(T Item) 
            : this()
        {
            // Calls the abstract ReadValues from the base constructor, before fields of the
            // derived class are initialised.
            InitializeOriginalItem(Item);
        }
        protected void InitializeOriginalItem(T Item)
        {
            OriginalItem = Item;
            ReadValues(Item);
        }
        #endregion
        #region Methods
        /// <summary>
        /// Does nothing without an original item, and does the same in AcceptValues.
        /// </summary>
        public virtual void RestoreOriginalValues()
        {
            if (OriginalItem != null)
            {
                this.ReadValues(OriginalItem);
            }
        }
        public void AcceptValues()
        {
            if (OriginalItem != null)
                WriteValues(OriginalItem);
        }
        /// <summary>
        /// Compares input and output value and sets oupput value to input value if they are differnt
        /// </summary>
        /// <typeparam name="TValue">Type to compare</typeparam>
        /// <param name="InputValue">Value used for input comparison</param>
        /// <param name="OutputValue">Value used for output value (could be a property in the object which holds the data)</param>
        /// <param name="SetOutput">Setter for the Output value if they are different (writes the data to the other side, if any)</param>
        /// <returns></returns>
        public bool WriteValue<TValue>(TValue InputValue, TValue OutputValue, Action<TValue> SetOutput)
        {
            // Uses object.Equals, so two nulls count as equal and boxed values compare by value.
            // Example: 5 and 5 return false and nothing is set.
            if (!object.Equals(InputValue, OutputValue))
            {
                SetOutput(InputValue);
                return true;
            }
            return false;
        }
        #endregion
    }
}
