/*
 * Validation rule that fails only for a null value, with ErrorMessage as its text; empty strings
 * and other values pass.
 */
using System.Globalization;
using System.Windows.Controls;

namespace Raldero.Components.ValidationRules
{
	public class NotNullValidationRule : ValidationRule
	{
		public string ErrorMessage { get; set; } = "Dieser Wert darf nicht leer sein.";

		public override ValidationResult Validate(object value, CultureInfo cultureInfo)
		{
			if (value == null)
				return new ValidationResult(false, ErrorMessage);
			else 
				return System.Windows.Controls.ValidationResult.ValidResult;
		}
	}
}
