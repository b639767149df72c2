/*
 * Validates a SpinEdit as a fraction between zero and one, and rejects any other input with a
 * critical error and a message.
 */
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Validation;
using System;
using System.Globalization;
using System.Windows;

namespace Raldero.Components.Editors
{
    public class PercentageInputBehavior : Behavior<SpinEdit>
    {
        protected override void OnAttached()
        {
            base.OnAttached();

            // The handler is subscribed here and removed in OnDetaching, so the editor holds no
            // handler after the behaviour detaches.
            AssociatedObject.Validate += ValidatePercentage;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Validate -= ValidatePercentage;
            base.OnDetaching();
        }

        private void ValidatePercentage(object sender, ValidationEventArgs e)
        {
            // The value is formatted and parsed with the current culture, and both bounds are
            // inclusive. Example: 0.25 and 1 pass, while 1.5, -0.1, null or non-numeric text fail.
            if (e.Value != null
                && decimal.TryParse(Convert.ToString(e.Value, CultureInfo.CurrentCulture), NumberStyles.Number, CultureInfo.CurrentCulture, out decimal value)
                && value >= Decimal.Zero && value <= Decimal.One)
            {
                return;
            }

            e.IsValid = false;
            e.ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical;
            e.ErrorContent = "Geben Sie einen Prozentwert zwischen 0 und 100 ein.";
            e.Handled = true;
        }
    }
}
