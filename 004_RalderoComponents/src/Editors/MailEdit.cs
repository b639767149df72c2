/*
 * Editor whose action button passes the edited value to the system's mail handler as a mailto: URI
 * through the shell. It adds the scheme when it is missing. The button is enabled only while the
 * value's text passes IsValidMailAddress.
 */
using Raldero.Infrastructure.Extensions;

using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace Raldero.Components.Editors
{
    public class MailEdit : ActionEditBase
    {
        #region [Constructor]
        public MailEdit()
        {
            ActionGlyph = FindResource("mail-back-small");
        }
        #endregion

        #region [Methods]
        public override void ActionExecute()
        {
            try
            {
                ProcessStartInfo procInfo;
    
                if (!EditValue.ToString().StartsWith("mailto:"))
    
                    procInfo = new ProcessStartInfo("mailto:" + EditValue?.ToString());
    
                else
                    procInfo = new ProcessStartInfo(EditValue.ToString());
    
                // Shell execution lets the URI go to its registered protocol handler instead of
                // being run as an executable path.
                procInfo.UseShellExecute = true;
                Process.Start(procInfo);
            }
            catch (Exception ex)
            {
                // Any failure from starting the handler is rethrown as an ArgumentException naming
                // EditValue, with the original kept as the inner exception.
                throw new ArgumentException("Die E-Mail-Anwendung konnte nicht vom System aufgerufen werden. Details finden Sie in der inneren Ausnahme.", nameof(EditValue), ex);
            }
        }

        public override bool ActionCanExecute()
        {
            // A null EditValue yields false through the null-coalescing operator.
            return EditValue?.ToString().IsValidMailAddress() ?? false;
        }
        #endregion
    }

}
