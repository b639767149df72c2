/*
 * Behavior that selects the first entry of a ComboBoxEdit's popup list each time the popup opens.
 * Attaching subscribes to PopupOpened and detaching unsubscribes, so the handler lives exactly as
 * long as the behavior is attached. It only acts when the popup element is a PopupListBox with at
 * least one item; otherwise it leaves the selection as it is.
 */
using System.Windows;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Popups;
using System.Linq;

namespace Priletra.life.Zeiterfassung
{
    public class ComboBoxEditPopupSelectionBehavior : Behavior<ComboBoxEdit>
    {
        protected override void OnAttached()
        {
            AddPopupHandler();
            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            RemovePopupHandler();
            base.OnDetaching();
        }

        void AddPopupHandler()
        {
            this.AssociatedObject.PopupOpened += new RoutedEventHandler(OnPopupOpened);
        }

        void RemovePopupHandler()
        {
            // A newly created delegate still removes the earlier subscription, because delegate
            // equality compares the target and the method.
            this.AssociatedObject.PopupOpened -= new RoutedEventHandler(OnPopupOpened);
        }

        void OnPopupOpened(object sender, RoutedEventArgs e)
		{
            this.SelectFirstComboEditItem();
        }

        private void SelectFirstComboEditItem()
        {
            // The popup element can be a type other than PopupListBox, in which case the cast
            // gives null and nothing is selected.
            var popup = this.AssociatedObject.PopupElement as PopupListBox;

            if (popup is null)
                return;
            if (popup.Items is null)
                return;
            if (popup.Items.Count <= 0)
                return;

            popup.SelectedItem = popup.Items[0];
        }
    }
}
