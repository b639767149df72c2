/*
 * Validates a pension insurance number entered through a WPF binding against the
 * RentenVersicherungsViewModel behind that binding. Each rule instance tests one aspect, chosen by
 * Check. It matches the text with LbrSendViewModel.RVNummerRegEx. It then either compares named
 * groups with the person's data or recomputes the check digit through CalcPrüfziffer. The
 * constructor makes the rule run after the source update, so the three-argument overload receives
 * the BindingExpression that supplies the data item.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using Ql;
using Raldero.Enums;
using Raldero.Types.Enums;
using Priletra.life.Statistics;
using System.Text.RegularExpressions;

namespace Priletra.life.ValidationRules
{
    public class RentenversicherungValidationRule : ValidationRule
    {
        public enum Checks
        {
            Gültigkeit,
            Träger,
            Geburtsdatum,
            Geburtsname,
            Geschlecht
        }

        public Checks Check { get; set; }
        public string ErrorMessage { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo, BindingExpressionBase owner)
        {
            // Without a BindingExpression whose DataItem is a RentenVersicherungsViewModel there
            // is nothing to compare against, so the else branch reports valid.
            if (owner is BindingExpression bindingExpression && bindingExpression.DataItem is RentenVersicherungsViewModel dataItem)
            {
                string v = value?.ToString();
                bool res = true;

                try
                {
                    // Blank or null text passes every check.
                    if (!string.IsNullOrWhiteSpace(v))
                    {
                        var match = Priletra.life.Content.Doku.Leistungserfassung.LbrSendViewModel.RVNummerRegEx.Match(v);

                        // Text that does not match the pattern fails only the Gültigkeit check;
                        // every other check leaves res true.
                        if (match.Success)
                        {
                            switch (Check)
                            {
                                case Checks.Träger:
                                    // Passes when no RVBereichsnummer is set; otherwise BRNRAD
                                    // must parse as an int that is one of the values of the
                                    // RV_Träger enum.
                                    res = dataItem.RVBereichsnummer == null || (match.Groups["BRNRAD"].Success && int.TryParse(match.Groups["BRNRAD"].Value, out int trgnr) && typeof(Priletra.life.Content.Doku.Leistungserfassung.LbrSendViewModel.RV_Träger).GetEnumValues().Cast<int>().Contains(trgnr));
                                    break;
                                case Checks.Geburtsdatum:
                                    // Passes without a birth date; otherwise, for example, 3 March
                                    // 1985 formats as 030385, which the Geburtsdatum group must
                                    // equal exactly.
                                    res = !dataItem.PersonGeburtsdatum.HasValue || (match.Groups["Geburtsdatum"].Success && match.Groups["Geburtsdatum"].Value == dataItem.PersonGeburtsdatum.Value.ToString("ddMMyy"));
                                    break;
                                case Checks.Geburtsname:
                                    res = string.IsNullOrWhiteSpace(dataItem.PersonAnfangGeburtsname) || (match.Groups["AnfangGeburtsname"].Success && match.Groups["AnfangGeburtsname"].Value.ToUpper() == dataItem.PersonAnfangGeburtsname);
                                    break;
                                case Checks.Geschlecht:
                                    // Passes when the sex is unknown; otherwise a non-blank
                                    // SeriennummerMaennlich group must coincide with the person
                                    // being Geschlecht.m, and a blank one with any other value.
                                    res = dataItem.PersonGeschlecht is null || (match.Groups["Seriennummer"].Success && (dataItem.PersonGeschlecht == Geschlecht.m) == !string.IsNullOrWhiteSpace(match.Groups["SeriennummerMaennlich"].Value));
                                    break;
                                case Checks.Gültigkeit:
                                    // Every group must be present and the numeric ones must parse;
                                    // the check digit is then recomputed from BRNRAD,
                                    // Geburtsdatum, AnfangGeburtsname and Seriennummer
                                    // concatenated in that order and must equal Pruefziffer.
                                    res = match.Groups["Pruefziffer"].Success && int.TryParse(match.Groups["Pruefziffer"].Value, out int pr)
                                        && match.Groups["BRNRAD"].Success && int.TryParse(match.Groups["BRNRAD"].Value, out int brnrad)
                                        && match.Groups["Geburtsdatum"].Success && int.TryParse(match.Groups["Geburtsdatum"].Value, out int bd)
                                        && match.Groups["AnfangGeburtsname"].Success && !string.IsNullOrWhiteSpace(match.Groups["AnfangGeburtsname"].Value)
                                        && match.Groups["Seriennummer"].Success && int.TryParse(match.Groups["Seriennummer"].Value, out int sr)
                                        && pr == RentenVersicherungsViewModel.CalcPrüfziffer($"{match.Groups["BRNRAD"].Value}{match.Groups["Geburtsdatum"].Value}{match.Groups["AnfangGeburtsname"].Value}{match.Groups["Seriennummer"].Value}");
                                    break;
                            }
                        }
                        else if (Check == Checks.Gültigkeit)
                            res = false;
                    }
                }
                catch (Exception)
                {
                    // Any exception thrown while checking counts as invalid, not as an error
                    // reported to the binding.
                    res = false;
                }

                return new ValidationResult(res, ErrorMessage);
            }
            else
            {
                return new ValidationResult(true, ErrorMessage);
            }
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // A null owner fails the type test in the three-argument overload, so this path always
            // returns valid.
            return Validate(value, cultureInfo, (BindingExpressionBase)null);
        }

        public RentenversicherungValidationRule()
        {
            ValidatesOnTargetUpdated = true;
            // UpdatedValue makes WPF run the rule after the source has been written, and
            // ValidatesOnTargetUpdated also runs it when the source pushes a new value to the
            // target.
            ValidationStep = ValidationStep.UpdatedValue;
        }

    }

}
