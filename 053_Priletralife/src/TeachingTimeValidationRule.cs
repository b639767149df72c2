/*
 * Warns when a daily teaching-time row holds more than five teaching units, reading the number
 * from the bound data object.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Data;
using BindingExpression = System.Windows.Data.BindingExpression;

namespace Priletra.life
{
    public class TeachingTimeValidationRule : ValidationRule
    {
        public override System.Windows.Controls.ValidationResult Validate(object Value, CultureInfo CultureInfo)
        {
            // In WPF, a rule gets the BindingExpression only when it runs at the UpdatedValue or
            // CommittedValue step; any other value is reported as valid.
            if (Value is BindingExpression && Value != null)
            {
                String resultMessage = null;

                var bindExpression = (BindingExpression)Value;

                // The check reads the value already written to the source object, not the raw
                // input. Data items of other types pass.
                if (bindExpression.DataItem is AuftraegeInGeDatenUnterrichtszeiten)
                {
                    int? Stundenzahl = ((AuftraegeInGeDatenUnterrichtszeiten)bindExpression.DataItem).Stundenzahl;

                    // For example, 6 fails with the message, while 5 or an empty value passes.
                    if (Stundenzahl.HasValue && Stundenzahl.Value > 5)
                        resultMessage = "I.d.R. sind maximal 5 Unterrichtseinheiten täglich zulässig.";
                }

                if (!string.IsNullOrEmpty(resultMessage))
                {
                    return new System.Windows.Controls.ValidationResult(isValid: false, errorContent: resultMessage);
                }
            }

            return System.Windows.Controls.ValidationResult.ValidResult;
        }
    }
}
