/*
 * Validation attribute holding an optional date range, parsed from strings with German culture,
 * that accepts dates inside the range with both bounds inclusive. As a ValidationAttribute it
 * checks today's date and ignores the validated value. The static helpers look the attribute up on
 * an enum member through MetadataHelper and use it to check a given date or to fetch its error
 * message.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;

namespace Priletra.common
{
    public class ValidityPeriodAttribute : ValidationAttribute
    {
        public ValidityPeriodAttribute(string DateFrom, string DateTo)
        {
            CultureInfo culture = CultureInfo.CreateSpecificCulture("de-DE");
            DateTimeStyles styles = DateTimeStyles.None;
            DateTime dateTime;

            // A blank or unparsable string leaves that bound null. With de-DE the parser expects
            // day.month.year order.
            if (!string.IsNullOrWhiteSpace(DateFrom) && DateTime.TryParse(DateFrom, culture, styles, out dateTime))
            {
                FromDate = dateTime;
            }
            if (!string.IsNullOrWhiteSpace(DateTo) && DateTime.TryParse(DateTo, culture, styles, out dateTime))
            {
                ToDate = dateTime;
            }
        }

        public DateTime? FromDate { get; private set; }
        public DateTime? ToDate { get; private set; }
        public static bool IsValid(DateTime? ValidationDate, Enum EnumValue)
        {
            // A missing date, or an enum member without this attribute, counts as valid.
            if (!ValidationDate.HasValue) return true;
            ValidityPeriodAttribute attr=MetadataHelper.GetAttribute<ValidityPeriodAttribute>(EnumValue.GetType().GetMember(EnumValue.ToString())[0]) as ValidityPeriodAttribute;
            return attr?.IsValid(ValidationDate.Value) ?? true;
        }
        public static string GetErrorText(Enum EnumValue)
        {
            return (MetadataHelper.GetAttribute<ValidityPeriodAttribute>(EnumValue.GetType().GetMember(EnumValue.ToString())[0]) as ValidityPeriodAttribute).ErrorMessage;
        }

        public override bool IsValid(object value)
        {
            // The validated value is ignored, and only today's date, without its time part, is
            // checked.
            return this.IsValid(DateTime.Now.Date);
        }

        public bool IsValid(DateTime ValidationDate)
        {
            if (FromDate == null)
            {
                // Each comparison includes its bound, so a date equal to FromDate or ToDate is
                // valid.
                return (DateTime.Compare(ValidationDate, ToDate.Value) <= 0);
            }
            else
            {
                if (ToDate == null)
                {
                    return (DateTime.Compare(ValidationDate, FromDate.Value) >= 0);
                }
                else
                {
                    return ((DateTime.Compare(ValidationDate, FromDate.Value) >= 0) && (DateTime.Compare(ValidationDate, ToDate.Value) <= 0));
                }
            }
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (IsValid(value)) return ValidationResult.Success;
            // On failure, the base implementation produces the failing ValidationResult that
            // carries the error message.
            return base.IsValid(value, validationContext);    
        }

    }
}
