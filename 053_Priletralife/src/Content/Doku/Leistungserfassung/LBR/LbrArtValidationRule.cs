/*
 * Checks, on the bound LbrLeistungPersonEditViewModel rather than on the raw value, that the art
 * "keine Angabe" is only chosen together with one of a fixed set of codes. The constructor makes
 * WPF run the rule after the source has been updated and also when the target is refreshed. The
 * three-argument overload does the check, and the two-argument overload always passes.
 */
using System;
using System.Linq;
using System.Windows.Controls;

using Raldero.Types.Enums;

namespace Priletra.life.Content.Doku.Leistungserfassung.LBR
{
    public class LbrArtValidationRule : ValidationRule
    {
        /// <summary>
        /// These are the only codes for which keine_angabe_destatis_code_g145 is accepted; the
        /// error message lists them in this order.
        /// </summary>
        readonly string[] ArtMAllowedCodes  = ["A260", "A270", "A290", "P061", "P062", "P063"];

        public LbrArtValidationRule()
        {
            this.ValidatesOnTargetUpdated = true;
            // UpdatedValue means the view model already holds the new value when the rule reads
            // it.
            this.ValidationStep = ValidationStep.UpdatedValue;
        }

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo, System.Windows.Data.BindingExpressionBase owner)
        {
            // The check runs only when the binding's data item is an
            // LbrLeistungPersonEditViewModel; any other owner passes.
            if (owner is System.Windows.Data.BindingExpression expression && expression.DataItem is LbrLeistungPersonEditViewModel leistung)
            {
                //Artm (NOCH) verhindern, wenn bei Leistungsklassen keine DF angegeben wird
                if (!string.IsNullOrEmpty(leistung.LbrCode) && leistung.LbrArt == LbrArten.keine_angabe_destatis_code_g145)
                {
                    // For example, A260 with "keine Angabe" passes, any other non-empty code
                    // fails, and an empty code skips the check.
                    if (!ArtMAllowedCodes.Contains(leistung.LbrCode))
                    {
                        return new ValidationResult(false, $"Als Art der Leistungserbringung wurde \"keine Angabe\" angegeben. " +
                                        $"Dies ist jedoch bei Leistungsklasse {leistung.LbrCode} nicht zulässig. " +
                                        $"Erlaubt ist diese Angabe nur bei folgenden Leistungsklassen: {string.Join(", ", ArtMAllowedCodes)}.");
                    }
                }
            }

            return new ValidationResult(true, $"Die Dauer wurde nicht angegeben und deshalb auch nicht validiert.");
        }

        /// <summary>
        /// This overload has no data item to inspect, so it always passes.
        /// </summary>
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            return ValidationResult.ValidResult;
        }
    }
}
