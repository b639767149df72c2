/*
 * An action editor whose button opens the edited address in the default browser through the shell.
 */
using DevExpress.Xpf.Editors;
using System;
using System.Diagnostics;

namespace Raldero.Components.Editors
{
    public class UrlEdit : ActionEditBase
    {
        public UrlEdit()
        {
            // FindResource throws if the globe-small resource cannot be reached from the editor.
            ActionGlyph = FindResource("globe-small");
        }

        public override void ActionExecute()
        {
            if (string.IsNullOrEmpty(EditValue?.ToString()))
                return;

            try
            {
                if (!EditValue.ToString().StartsWith("http://") && !EditValue.ToString().StartsWith("https://"))
                {
                    ProcessStartInfo psi = new("https://" + EditValue?.ToString()) { UseShellExecute = true };
                    Process.Start(psi);
                    return;
                }
                ProcessStartInfo psi2 = new(EditValue.ToString()) { UseShellExecute = true };
                Process.Start(psi2);
            }
            catch (Exception ex)
            {
                // Any launch failure is rethrown as an ArgumentException that names EditValue and
                // keeps the cause as the inner exception.
                throw new ArgumentException("Der Standardbrowser oder die Adresse konnten nicht vom System aufgerufen werden. Details finden Sie in der inneren Ausnahme.", "EditValue", ex);
            }
        }

        public override bool ActionCanExecute()
        {
            // Mirrors the empty check at the start of ActionExecute.
            return !string.IsNullOrEmpty(EditValue?.ToString());
        }
    }
}
