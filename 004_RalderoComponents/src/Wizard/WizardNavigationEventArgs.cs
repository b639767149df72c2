/*
 * Defines the arguments passed to wizard navigation events. Both navigation wrappers share one
 * page-change object, so a cancel set by a NavigatingFrom handler is seen by NavigationController
 * on that same object.
 */
using System;

namespace Raldero.Components.Wizard
{
    public class NavigatingEventArgs : NavigationEventArgs
    {
        public NavigatingEventArgs(WizardSelectedPageChangeEventArgs data, object parameter) : base(data, parameter)
        {
        }

        /// <summary>
        /// Writes straight through to Data, so cancelling here also cancels the page change being
        /// processed.
        /// </summary>
        public bool Cancel
        {
            get { return Data.Cancel; }
            set { Data.Cancel = value; }
        }
    }
    public class NavigationEventArgs
    {
        public NavigationEventArgs(WizardSelectedPageChangeEventArgs data, object parameter)
        {
            Data = data;
            Parameter = parameter;
        }

        public WizardSelectedPageChangeEventArgs Data { get; set; }

        public object Parameter { get; set; }
    }
    public class WizardSelectedPageChangeEventArgs : EventArgs
    {
        /// <summary>
        /// NavigationController swaps OnSelecting for OnSelected on this field between the changing
        /// and changed events.
        /// </summary>
        public WizardPageSelectionFlags SelectionFlags;
        public WizardPageBase OldSelectedPage;
        public WizardPageBase NewSelectedPage;

        public bool Cancel;

        public WizardSelectedPageChangeEventArgs(WizardPageBase oldSelectedPage, WizardPageBase newSelectedPage, WizardPageSelectionFlags selectionFlags, bool cancel = false)
        {
            OldSelectedPage = oldSelectedPage;
            NewSelectedPage = newSelectedPage;
            SelectionFlags = selectionFlags;
            Cancel = cancel;
        }
    }
}
