/*
 * Compares the chosen duration of an LbrLeistungPersonEditViewModel with its catalog entry in
 * OriginLbrLeistung. The rule rejects "kontinuierlich" (k) unless the entry allows code Z, and it
 * rejects any other set duration that is shorter than MinDauer, quoting both display names in the
 * message. It passes when the data item is of another type or when there is no origin entry or no
 * duration. The two-argument overload always passes.
 */
using System.Windows.Controls;

using Raldero.Infrastructure;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Doku.Leistungserfassung.LBR
{
    public class LbrDauerValidationRule : ValidationRule
    {
        public LbrDauerValidationRule()
        {
            this.ValidatesOnTargetUpdated = true;
            this.ValidationStep = ValidationStep.UpdatedValue;
        }

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo, System.Windows.Data.BindingExpressionBase owner)
        {
            if (owner is System.Windows.Data.BindingExpression expression && expression.DataItem is LbrLeistungPersonEditViewModel leistung)
            {
                // Without a catalog entry there is nothing to compare against, so the value
                // passes.
                if (leistung.OriginLbrLeistung != null)
                {
                    if (leistung.LbrDauer == LbrDauerEnum.k && !leistung.OriginLbrLeistung.AllowCodeZ)
                    {
                        return new ValidationResult(false, $"Als Dauer wurde hier \"kontinuierlich\" angegeben. " +
                                        $"Dies ist jedoch bei Leistungsklasse {leistung.LbrCode} nicht zulässig.{'\n'}" +
                                        $"Eine Änderung dieses Wertes wird hier dringend empfohlen.");
                    }

                    // At this point k has either already failed or is allowed, so k is left out of
                    // the minimum check.
                    if (leistung.LbrDauer != null && leistung.LbrDauer != LbrDauerEnum.k)
                    {
                        // This compares enum values, so the order of the LbrDauerEnum members
                        // decides what counts as shorter.
                        if (leistung.OriginLbrLeistung.MinDauer > leistung.LbrDauer)
                        {
                            return new ValidationResult(false, $"Die angegebene Dauer ({EnumHelper<LbrDauerEnum>.GetDisplayName(leistung.LbrDauer.Value)}) ist kürzer als die im Leistungskatalog angegebene minimale Dauer ({EnumHelper<LbrDauerEnum>.GetDisplayName(leistung.OriginLbrLeistung.MinDauer)}) für die Leistungsklasse {leistung.LbrCode}.{'\n'}" +
                                        $"Dies muss nachvollziehbar begründet werden. Die können dafür das Bemerkungen-Feld verwenden.");
                        }
                    }
                }
            }

            return new ValidationResult(true, $"Die Dauer wurde nicht angegeben und deshalb auch nicht validiert.");
        }

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            return ValidationResult.ValidResult;
        }
    }
}
