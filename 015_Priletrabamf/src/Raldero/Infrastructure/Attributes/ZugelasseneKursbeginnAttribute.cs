/*
 * Validation attribute that limits a date to a window, with a separate window for test use. The
 * bounds are parsed from German-format strings, and a blank or unparseable string leaves that
 * bound open instead of failing. The static helpers read the attribute from an enum member, and
 * the instance checks compare inclusively against the chosen bounds.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Raldero.Infrastructure;

namespace Raldero.Infrastructure.Attributes;

/// <summary>
/// Attribut für die Prüfung des Startdatums
/// </summary>
public class ZugelasseneKursbeginnAttribute : ValidationAttribute
{
    public ZugelasseneKursbeginnAttribute(string DateFrom, string DateTo, string DateFromTest = null, string DateToTest = null)
    {
        // Fixing de-DE makes day.month.year strings parse the same under any current culture.
        var culture = System.Globalization.CultureInfo.CreateSpecificCulture("de-DE");
        var style = System.Globalization.DateTimeStyles.None;
        DateTime validFrom;
        if(!string.IsNullOrWhiteSpace(DateFrom) &&  DateTime.TryParse(DateFrom, culture, style, out validFrom))
            FromDate = validFrom;
        DateTime validTo;
        if(!string.IsNullOrWhiteSpace(DateTo) &&  DateTime.TryParse(DateTo, culture, style, out validTo))
            ToDate = validTo;

        if(!string.IsNullOrWhiteSpace(DateFromTest) &&  DateTime.TryParse(DateFromTest, culture, style, out validFrom))
            FromDateTest = validFrom;
        if(!string.IsNullOrWhiteSpace(DateToTest) &&  DateTime.TryParse(DateToTest, culture, style, out validTo))
            ToDateTest = validTo;
    }

    public DateTime? FromDate { get; }
    public DateTime? ToDate { get; }
    public DateTime? FromDateTest  { get; }
    public DateTime? ToDateTest  { get; }

	/// <summary>
	/// Passes when no date is given or when the enum member carries no such attribute.
	/// </summary>
	public static bool IsValid(DateTime? ValidationDate, Enum EnumValue, bool IsTest)
	{
        if(!ValidationDate.HasValue)
            return true;
		var attribute = EnumHelper.GetAttribute<ZugelasseneKursbeginnAttribute>(EnumValue);
		if (attribute == null)
            return true;
        return attribute.IsValid(ValidationDate.Value, IsTest);
    }

	public static string GetErrorText(Enum EnumValue)
	{
		var attribute = EnumHelper.GetAttribute<ZugelasseneKursbeginnAttribute>(EnumValue);
		return attribute.ErrorMessage;
    }

    /// <summary>
    /// Ignores value and checks today's date against the non-test window.
    /// </summary>
    public override bool IsValid(object value)
    {
        return IsValid(DateTime.Now.Date, false);
    }

    /// <summary>
    /// Example: with only ToDate set, a ValidationDate later than it gives false, and with neither
    /// bound set the result is true.
    /// </summary>
    public bool IsValid(DateTime ValidationDate, bool IsTest)
    {
        var fromDate = IsTest ? FromDateTest : FromDate;
        var toDate = IsTest ? ToDateTest : ToDate;
        if (fromDate.HasValue && toDate.HasValue)
        {
            return DateTime.Compare(ValidationDate, fromDate.Value) >= 0 && DateTime.Compare(ValidationDate, toDate.Value) <= 0;
        }
        if (fromDate.HasValue)
        {
            return DateTime.Compare(ValidationDate, fromDate.Value) >= 0;
        }
        return !toDate.HasValue || DateTime.Compare(ValidationDate, toDate.Value) <= 0;
    }

    /// <summary>
    /// On failure the base implementation builds the failure result.
    /// </summary>
    protected override ValidationResult IsValid(object value, ValidationContext validationContext)
    {
        if (!IsValid(value))
        {
            return base.IsValid(value, validationContext);
        }
        return ValidationResult.Success;
    }

}
