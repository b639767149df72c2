/*
 * Checks a date editor's value against the ZeitraumType range its binding resolves to. A range
 * whose Von is later than its Bis is rejected, and so is a null value when the owning DevExpress
 * editor does not allow null input.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;


using Priletra.life.data.ValueTypeClasses;

using DevExpress.Xpf.Editors;

namespace Priletra.life;

public class TimeSpanValidationRule : ValidationRule
{
    public override ValidationResult Validate (object value, CultureInfo cultureInfo)
    {
        return Validate (value, cultureInfo, value as BindingExpressionBase);
    }

    /// <summary>
    /// The range check runs first, so its message wins over the null message, and a range with Von
    /// or Bis null is not compared. Both checks need owner to be a BindingExpression; otherwise the
    /// result is valid.
    /// </summary>
    public override ValidationResult Validate (object value, CultureInfo cultureInfo, BindingExpressionBase owner)
    {
        if (owner is BindingExpression currBinding)
        {

            if (currBinding.ResolvedSource is ZeitraumType t)
            {
                if (t.Von != null && t.Bis != null)
                {
                    if (t.Von > t.Bis)
                    {
                        return new ValidationResult (false, "Das Ende-Datum darf nicht vor dem Start-Datum liegen.");
                    }
                }
            }

            var owningControl = owner.Target as BaseEdit;

            if (owningControl != null)
            {
                if (!owningControl.AllowNullInput && value == null)
                {
                    return new ValidationResult (false, "Das Datum muss hier angegeben werden.");
                }
            }

        }

        return ValidationResult.ValidResult;
    }
}
