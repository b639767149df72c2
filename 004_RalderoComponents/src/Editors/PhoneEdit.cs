/*
 * Editor whose action passes the edited value to the system's tel: URI handler through the shell,
 * adding the scheme when it is absent. It is enabled whenever the value's text is non-empty,
 * without any check of the number's format.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace Raldero.Components.Editors
{
    public class PhoneEdit : ActionEditBase
    {
        #region [Constructor]
        public PhoneEdit()
        {
            ActionGlyph = FindResource("phone-call-small");
        }
        #endregion

        #region [Methods]
        public override void ActionExecute()
        {
            // A null or empty value returns quietly, matching the ActionCanExecute condition.
            if (string.IsNullOrEmpty(EditValue?.ToString()))
                return;

            try
            {
                // A value without the scheme is prefixed, so "123" becomes "tel:123"; "tel:123" is
                // passed unchanged.
                if (!EditValue.ToString().StartsWith("tel:"))
                {
                    ProcessStartInfo procInfo = new ProcessStartInfo("tel:" + EditValue?.ToString())
                    {
                        UseShellExecute = true
                    };
                    Process.Start(procInfo);
                }
                else
                {
                    ProcessStartInfo procInfo = new ProcessStartInfo(EditValue.ToString())
                    {
                        UseShellExecute = true
                    };
                    Process.Start(procInfo);
                }
            }
            catch (Exception ex)
            {
                // A failure to launch the handler is rethrown as an ArgumentException naming
                // EditValue, with the cause kept as the inner exception.
                throw new ArgumentException("Die Telefonieanwendung konnte nicht vom System aufgerufen werden. Details finden Sie in der inneren Ausnahme.", nameof(EditValue), ex);
            }
        }

        public override bool ActionCanExecute()
        {
            return !string.IsNullOrEmpty(EditValue?.ToString());
        }

        #endregion
    }

}
