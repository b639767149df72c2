/*
 * Bindable item holding an id, a numeric kind, a label and a group name; every property stores its
 * value through the base class's GetValue and SetValue.
 */
using Raldero.Components.UI;

namespace Priletra.life.Content.ViewModels.Items
{
    public class HandlungsbedarfZustItemViewModel:ViewModelBase
    {
        public int Id
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public int Art
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public string Bezeichnung
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        /// <summary>
        /// Für Datenbank-untersützte Propertychanged-Benachrichtigung, mit denen die UI-Aktualisierung im EmawHandlungsbedarfZusatzeigenschaftenUC ausgelöst wird.
        /// </summary>
        public string GroupName
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        /// <summary>
        /// Overrides the base switch to false, which turns change tracking off for these items.
        /// </summary>
        protected override bool ChangeTrackingEnabled => false;
    }
}
