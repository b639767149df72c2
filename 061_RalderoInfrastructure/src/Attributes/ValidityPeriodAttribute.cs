/*
 * Validation attribute holding an optional inclusive date range; a missing bound leaves that side
 * open. The static helpers read the attribute from an enum member through EnumHelper, so enum
 * values can be checked against a given date. The DataAnnotations overrides ignore the validated
 * value and test today's date instead.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using Raldero.Infrastructure.Logging;
using Raldero.Types;

namespace Raldero.Infrastructure.Attributes;

public class ValidityPeriodAttribute : ValidationAttribute
{
    /// <summary>
    /// Dates are parsed with the de-DE culture, so day comes before month. Blank or unparsable text
    /// leaves that bound null, which means open-ended.
    /// </summary>
    public ValidityPeriodAttribute(string DateFrom, string DateTo)
    {
        var Culture = CultureInfo.CreateSpecificCulture("de-DE");
        var DateTimeStyle = DateTimeStyles.None;

        if (!string.IsNullOrWhiteSpace(DateFrom))
            if (DateTime.TryParse(DateFrom, Culture, DateTimeStyle, out var ret))
                FromDate = ret;

        if (!string.IsNullOrWhiteSpace(DateTo))
            if (DateTime.TryParse(DateTo, Culture, DateTimeStyle, out var ret))
                ToDate = ret;
    }

    public DateTime? FromDate { get; }

    public DateTime? ToDate { get; }

    public static bool IsValid(DateTime? ValidationDate, Enum EnumValue, bool IsTest)
    {
        // Returns true when there is no date to check, or when the enum member has no such
        // attribute.
        if (ValidationDate == null)
            return true;

        var Attr = EnumHelper.GetAttribute<ValidityPeriodAttribute>(EnumValue);

        if (Attr == null)
            return true;

        return Attr.IsValid(ValidationDate.Value);
    }

    public static string GetErrorText(Enum EnumValue)
    {
        var Attr = EnumHelper.GetAttribute<ValidityPeriodAttribute>(EnumValue);

        return Attr.ErrorMessage;
    }

    /// <summary>
    /// Ignores value and checks today's date against the range.
    /// </summary>
    public override bool IsValid(object value)
    {
        return IsValid(DateTime.Now.Date);
    }

    /// <summary>
    /// Both bounds are inclusive. With only one bound set, only that side is tested, and with
    /// neither set every date passes.
    /// </summary>
    public bool IsValid(DateTime ValidationDate)
    {
        var startDate = FromDate;
        var endDate = ToDate;
        if (startDate != null && endDate != null)
            return DateTime.Compare(ValidationDate, startDate.Value) >= 0 &&
                   DateTime.Compare(ValidationDate, endDate.Value) <= 0;
        if (startDate != null)
            return DateTime.Compare(ValidationDate, startDate.Value) >= 0;
        return endDate == null || DateTime.Compare(ValidationDate, endDate.Value) <= 0;
    }

    /// <summary>
    /// On failure, the base implementation builds the result with the formatted ErrorMessage.
    /// </summary>
    protected override ValidationResult IsValid(object value, ValidationContext validationContext)
    {
        if (!IsValid(value))
            return base.IsValid(value, validationContext);

        return ValidationResult.Success;
    }
}
