/*
 * Binds one boolean property of AttributeItemViewModel, chosen by name, to a label and help text,
 * and reads or writes that flag on any item through reflection.
 */
using System;
using System.Reflection;

namespace Priletra.life
{
    public class AttributeUseCaseViewModel
    {
        static private Type ItemType = typeof(AttributeItemViewModel);
        private readonly PropertyInfo Prop;

        public string Bezeichnung { get; private set; }
        public string HelpText { get; private set; }

        public AttributeUseCaseViewModel(string PropName, string Bezeichnung, string HelpText)
        {
            this.Bezeichnung = Bezeichnung;
            this.HelpText = HelpText;
            // GetProperty returns null for an unknown name, so the get and set accessors then fail
            // with a NullReferenceException.
            this.Prop = ItemType.GetProperty(PropName);
        }

        public bool get_IsSelected(AttributeItemViewModel Item) { return (bool)Prop.GetValue(Item, null); }
        public void set_IsSelected(AttributeItemViewModel Item, bool value) { Prop.SetValue(Item, value, null); }

        /// <summary>
        /// IsSelected of Item in the indexer form the edit view model uses.
        /// </summary>
        public bool this[AttributeItemViewModel Item] { get => get_IsSelected(Item); set => set_IsSelected(Item, value); }

    }
}
