/*
 * Copies the primary and secondary attendance keys and a HerkunftID between an AnwesenheitTn
 * entity and bindable properties. ReadValues loads the entity into the properties, and WriteValues
 * writes them back. A change to SecondaryKey also raises a change notification for the derived
 * HasSecondaryKey flag.
 */
using System.ComponentModel.DataAnnotations;
using System.Windows;
using DevExpress.Mvvm.POCO;
using Priletra.Navigator;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Priletra.life.Resources;
using Raldero.Components.Dialogs;
using Raldero.Components.GridControl;
using Raldero.Components.UI;


namespace Priletra.life
{
    public class AnwesenheitViewModel : SingleDbDataItemViewModel<AnwesenheitTn>
    {
        public AnwesenheitViewModel()
        {

        }
        public AnwesenheitViewModel(AnwesenheitTn OriginalItem) : base(OriginalItem)
        {

        }

        public Anwesenheitsschluessel PrimaryKey
        {
            get
            {
                return GetValue<Anwesenheitsschluessel>();
            }
            set
            {
                SetValue(value);
            }
        }
        
        public Anwesenheitsschluessel SecondaryKey
        {
            get
            {
                return GetValue<Anwesenheitsschluessel>();
            }
            set
            {
                // OnSecondaryKeyChanged is passed as the change callback because HasSecondaryKey
                // has no storage of its own; without it, bindings to HasSecondaryKey would keep a
                // stale value.
                SetValue(value, OnSecondaryKeyChanged);
            }
        }

        private void OnSecondaryKeyChanged()
        {
            RaisePropertyChanged(nameof(HasSecondaryKey));
        }

        /// <summary>
        /// Derived from SecondaryKey on every read; it is true for any non-null key.
        /// </summary>
        public bool HasSecondaryKey => SecondaryKey != null;

        public long? HerkunftID
        {
            get
            {
                return GetValue<long?>();
            }
            set
            {
                SetValue(value);
            }
        }

        /// <summary>
        /// Returning false tells the base view model that this item carries no technical data
        /// block.
        /// </summary>
        public override bool SupportsTechDaten => false;

        public override void ReadValues(AnwesenheitTn Item)
        {
            // A null entity leaves every property unchanged.
            if (Item == null)
            {
                return;
            }

            // The values are assigned through the property setters, so loading an entity raises
            // the same notifications as a user edit, including HasSecondaryKey.
            PrimaryKey = Item.Anwesenheitsschluessel;
            SecondaryKey = Item.AnwesenheitsschluesselSekundär;
            HerkunftID = Item.HerkunftID;
        }

        /// <summary>
        /// The mirror of ReadValues: the keys and HerkunftID go back into the entry.
        /// </summary>
        public override void WriteValues(AnwesenheitTn Item)
        {
            if (Item == null)
            {
                return;
            }

            Item.Anwesenheitsschluessel = PrimaryKey;
            Item.AnwesenheitsschluesselSekundär = SecondaryKey;
            Item.HerkunftID = HerkunftID;
        }
    }
}
