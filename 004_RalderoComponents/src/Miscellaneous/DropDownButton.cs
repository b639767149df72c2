/*
 * Extends the DevExpress drop-down button with an Icon property and two delegate properties that
 * connect the popup to outside code. Each time the popup instance changes, ClosePopupAction is set
 * to a delegate that closes whichever popup is current when it is called. Every open-state change
 * is reported through IsPopupOpenChangedAction.
 */
using DevExpress.Xpf.Bars;

using System;
using System.Windows;

namespace Raldero.Components.Miscellaneous
{
    /// <summary>
    /// Drop-down button control.
    /// </summary>
    public class DropDownButton : DevExpress.Xpf.Core.DropDownButton
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DropDownButton"/> class.
        /// </summary>
        public DropDownButton()
        {
        }

        #region Dependency properties

        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(object), typeof(DropDownButton), 
                new PropertyMetadata(null));

        public object Icon
        {
            get { return GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        public static readonly DependencyProperty ClosePopupActionProperty =
            DependencyProperty.Register("ClosePopupAction", typeof(Action), typeof(DropDownButton), 
                new PropertyMetadata(null));

        public Action ClosePopupAction
        {
            get => (Action)GetValue(ClosePopupActionProperty);
            set => SetValue(ClosePopupActionProperty, value);
        }

        /// <summary>
        /// Reads ActualPopup at call time and does nothing when there is none.
        /// </summary>
        private void ClosePopup()
        {
            this.ActualPopup?.ClosePopup();
        }

        public static readonly DependencyProperty IsPopupOpenChangedActionProperty =
            DependencyProperty.Register("IsPopupOpenChangedAction", typeof(Action<bool>), typeof(DropDownButton),
                new PropertyMetadata(null));


        public Action<bool> IsPopupOpenChangedAction
        {
            get => (Action<bool>)GetValue(IsPopupOpenChangedActionProperty);
            set => SetValue(IsPopupOpenChangedActionProperty, value);
        }

        /// <summary>
        /// Base handling runs first; the callback then receives the new open state, and is skipped
        /// when it is unset.
        /// </summary>
        protected override void OnIsPopupOpenChanged(bool oldValue, bool newValue)
        {
            base.OnIsPopupOpenChanged(oldValue, newValue);
            this.IsPopupOpenChangedAction?.Invoke(newValue);
        }

        #endregion Dependency properties


        protected override void OnActualPopupChanged(BarPopupBase oldValue)
        {
            base.OnActualPopupChanged(oldValue);
            // Replaces any value assigned to ClosePopupAction from outside. A new delegate is
            // created on every popup change, but each behaves the same because ClosePopup looks up
            // the current popup itself.
            this.ClosePopupAction = new Action(this.ClosePopup);
        }
    }
}
