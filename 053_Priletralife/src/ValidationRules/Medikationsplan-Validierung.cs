/*
 * Supplies WPF validation rules for medication and result forms. Two of them are generic: one
 * checks string length limits and one requires a non-null value. The PZN rule reads the number
 * from the bound MedikationEditViewModel and checks its modulo-11 check digit. The end-reason and
 * stay-reason rules only work through the binding overload, because they check the chosen ID
 * against the EMAW lists of the bound ErgebnisViewModelBase.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Content.Personen.Medikation.ViewModels;

namespace Priletra.life.ValidationRules
{
    public class StringRangeValidationRule : ValidationRule
    {
        // Returns a ValidationResult dependent upon the validation results
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            ValidationResult result = new ValidationResult(true, null);
            // comparing the length of the entered string with the MinimumLength and MaximumLength

            string RawValue = (value ?? String.Empty).ToString();

            // A limit of zero or less turns that check off, so the default of -1 leaves both sides
            // open. For example, with MinimumLength 3 and MaximumLength 0, "ab" fails and "abcdef"
            // passes.
            if ((MinimumLength > 0 && RawValue.Length < MinimumLength) || (MaximumLength > 0 && RawValue.Length > MaximumLength))
            {
                // sets the result as false when validation fails
                result = new ValidationResult(false, ErrorMessage);
            }
            return result;
        }

        // ErrorMessage represents the error message displayed when validation fails
        private string _errorMessage;

        // the property is used for setting the ErrorMessage
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { _errorMessage = value; }
        }

        // declared variables that store the minimum and maximum length
        private int _minimumLength = -1;
        private int _maximumLength = -1;

        public int MinimumLength
        {
            get
            {
                return _minimumLength;
            }
            set
            {
                _minimumLength = value;
            }
        }
        public int MaximumLength
        {
            get
            {
                return _maximumLength;
            }
            set
            {
                _maximumLength = value;
            }
        }
    }

    public class RequiredValidationRule : ValidationRule
    {
        // ErrorMessage represents the error message displayed when validation fails
        private string _errorMessage;

        // the property is used for setting the ErrorMessage
        public string ErrorMessage
        {
            // An empty or unset message falls back to a fixed German text, so the rule always
            // reports something.
            get { return string.IsNullOrEmpty(_errorMessage) ? "Dieses Feld muss gefüllt werden." : _errorMessage; }
            set { _errorMessage = value; }
        }

        // Returns a ValidationResult dependent upon the validation results
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            ValidationResult result = new ValidationResult(true, null);

            // Only null and DBNull fail. An empty string counts as filled.
            if (value == null || value == DBNull.Value)
            {
                // sets the result as false when validation fails
                result = new ValidationResult(false, ErrorMessage);
            }
            return result;
        }
    }

    /// <summary>
    /// 8-stellige PZN: Gewichte 1..7, Modulo 11; der Rest der gewichteten Summe ist die Prüfziffer.
    /// Ist der Rest 10, ist die PZN ungültig.
    /// </summary>
    public class PznValidationRule : ValidationRule
    {
        public PznValidationRule()
        {
            // Erst nach Aktualisierung der Quelle validieren
            ValidationStep = ValidationStep.UpdatedValue;
            // With UpdatedValue, the rule runs after the source has been written, so the value it
            // receives is the binding expression rather than the raw text.
            // ValidatesOnTargetUpdated runs it again when the source loads a new value into the
            // control.
            ValidatesOnTargetUpdated = true;
        }

        public override ValidationResult Validate(
            object value,
            System.Globalization.CultureInfo cultureInfo)
        {
            // WPF übergibt hier den BindingExpression-Wrapper
            var pzn = ((value as BindingExpression)?.DataItem as MedikationEditViewModel)?.Data.PZN?.Trim() ?? string.Empty;

            // The PZN is optional, so a missing number is valid. That includes a data item that is
            // not a MedikationEditViewModel, which also yields an empty string.
            if (string.IsNullOrWhiteSpace(pzn))
                return ValidationResult.ValidResult;

            return IsValidPzn8(pzn)
                ? ValidationResult.ValidResult
                : new ValidationResult(false, "Die PZN ist ungültig. Liegt ein Tippfehler vor?");
        }

        public static bool IsValidPzn8(string pzn)
        {
            // Only an exact length of 8 is accepted; the caller has already trimmed surrounding
            // spaces.
            if (string.IsNullOrWhiteSpace(pzn) || pzn.Length != 8)
                return false;

            int sum = 0;

            for (int i = 0; i < 7; i++)
            {
                if (!char.IsDigit(pzn[i]))
                    return false;

                var digitValue = int.Parse(pzn[i].ToString());
                sum += digitValue * (i + 1);
            }

            // Example "01234562": 0*1 + 1*2 + 2*3 + 3*4 + 4*5 + 5*6 + 6*7 = 112, and 112 % 11 = 2,
            // which matches the last digit 2, so the PZN is valid.
            var rest = sum % 11;
            // PZN ist ungültig, wenn der Rest 10 ist.
            if (rest == 10) return false;

            // The eighth character must be a digit from 0 to 9 as well; otherwise the PZN is
            // invalid.
            if (pzn[7] < '0' || pzn[7] > '9')
                return false;
            var check = int.Parse(pzn[7].ToString());
            return rest == check;
        }
    }

    public class BeendigungsgrundValidationRule : ValidationRule
    {
        public string ErrorMessage { get; set; }

        public BeendigungsgrundValidationRule()
        {
            ValidatesOnTargetUpdated = true;
            ValidationStep = ValidationStep.UpdatedValue;
        }

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo, BindingExpressionBase owner)
        {
            // Only int values bound to an ErgebnisViewModelBase are checked. Any other value or
            // binding passes.
            if (value != null && value is int && owner is BindingExpression && ((BindingExpression)owner).DataItem is ErgebnisViewModelBase)
            {
                ErgebnisViewModelBase viewmodel = ((BindingExpression)owner).DataItem as ErgebnisViewModelBase;
                int GrundID = (int)value;
                bool Valid = true;
                // The reason ID is only restricted while EMAW is active. It must then exist in the
                // EMAW list with a non-blank TypEmaw, and that type must match, ignoring case, the
                // Item1 text of one of the wizard's end types.
                if (viewmodel.IsEmawAktiv == true)
                {
                    Beendigungsgruende Beendigungsgrund = Priletra.life.Enumerations.Listings.EmawBeendigungsgründe.FirstOrDefault(x => x.ID == GrundID && !String.IsNullOrWhiteSpace(x.TypEmaw));
                    Valid = Beendigungsgrund != null && Priletra.life.emawUi.EmawWizardWindow.Beendigungstypen.Any(x => x.Item1.ToString().ToLower() == Beendigungsgrund.TypEmaw.ToLower());
                }
                return new ValidationResult(Valid, ErrorMessage);
            }
            return new ValidationResult(true, ErrorMessage);

        }

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            // Only the overload with the binding owner does the check. Calling this one directly
            // throws.
            throw new NotSupportedException("Diese Regel benötigt den Kontext der Bindung.");
        }
    }
    public class VerbleibsgrundValidationRule : ValidationRule
    {
        public string ErrorMessage { get; set; }

        public VerbleibsgrundValidationRule()
        {
            ValidatesOnTargetUpdated = true;
            ValidationStep = ValidationStep.UpdatedValue;
        }

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo, BindingExpressionBase owner)
        {
            // Works like the end-reason rule, but against the EMAW stay reasons and the wizard's
            // stay types.
            if (value != null && value is int && owner is BindingExpression && ((BindingExpression)owner).DataItem is ErgebnisViewModelBase)
            {
                ErgebnisViewModelBase viewmodel = ((BindingExpression)owner).DataItem as ErgebnisViewModelBase;
                int GrundID = (int)value;
                bool Valid = true;
                if (viewmodel.IsEmawAktiv == true)
                {
                    Verbleibsgruende Verbleibsgrundgrund = Priletra.life.Enumerations.Listings.EmawVerbleibsgründe.FirstOrDefault(x => x.ID == GrundID && !String.IsNullOrWhiteSpace(x.TypEmaw));
                    Valid = Verbleibsgrundgrund != null && Priletra.life.emawUi.EmawWizardWindow.Verbleibstypen.Any(x => x.Item1.ToString().ToLower() == Verbleibsgrundgrund.TypEmaw.ToLower());
                }
                return new ValidationResult(Valid, ErrorMessage);
            }
            return new ValidationResult(true, ErrorMessage);

        }

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            throw new NotSupportedException("Diese Regel benötigt den Kontext der Bindung.");
        }
    }
}
