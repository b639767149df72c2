using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Runtime.Versioning;

using Raldero.Infrastructure.Attributes;

namespace Raldero.Infrastructure.Attributes;

/// <summary>
/// Attribut, das den Beginn des Erlaubniszeitraums für Kursarten regelt.
/// </summary>
[SupportedOSPlatform("windows")]
public class ZugelasseneKursbeginnAttribute : ValidationAttribute
{
    /// <summary>
    /// Erstellt das Attribut und liest die Datumsangaben im deutschen Format ein.
    /// </summary>
    public ZugelasseneKursbeginnAttribute(string DateFrom, string DateTo, string? DateFromTest = null, string? DateToTest = null)
    {
        // Dates are parsed with the German culture, so "31.12.2024" reads as day, month, year
        // regardless of the machine's culture.
        var culture = CultureInfo.CreateSpecificCulture("de-DE");
        var styles = DateTimeStyles.None;

        // A blank or unparsable string leaves the bound null, which means that side of the range
        // is open.
        if (!string.IsNullOrWhiteSpace(DateFrom) && DateTime.TryParse(DateFrom, culture, styles, out var dateFrom))
        {
            FromDate = dateFrom;
        }

        if (!string.IsNullOrWhiteSpace(DateTo) && DateTime.TryParse(DateTo, culture, styles, out var dateTo))
        {
            ToDate = dateTo;
        }

        if (!string.IsNullOrWhiteSpace(DateFromTest) && DateTime.TryParse(DateFromTest, culture, styles, out var dateFromTest))
        {
            FromDateTest = dateFromTest;
        }

        if (!string.IsNullOrWhiteSpace(DateToTest) && DateTime.TryParse(DateToTest, culture, styles, out var dateToTest))
        {
            ToDateTest = dateToTest;
        }
    }

    /// <summary>
    /// Gültigkeit ab.
    /// </summary>
    public DateTime? FromDate { get; }

    /// <summary>
    /// Gültigkeit bis.
    /// </summary>
    public DateTime? ToDate { get; }

    /// <summary>
    /// Gültigkeit ab.
    /// </summary>
    public DateTime? FromDateTest { get; }

    /// <summary>
    /// Gültigkeit bis.
    /// </summary>
    public DateTime? ToDateTest { get; }

    /// <summary>
    /// Prüft, ob die Kursart für einen gewissen ValidationDate erlaubt ist.
    /// </summary>
    public static bool IsValid(DateTime? ValidationDate, Enum EnumValue, bool IsTest)
    {
        // Without a date there is nothing to compare, so every value passes.
        if (ValidationDate.HasValue is false)
        {
            return true;
        }

        var da = EnumHelper.GetAttribute<ZugelasseneKursbeginnAttribute>(EnumValue);

        // Wenn kein passendes Attribut vorhanden ist, gilt der Wert als gültig
        return da is null || da.IsValid(ValidationDate.Value, IsTest);
    }

    /// <summary>
    /// Liefert die Fehlermeldung für ein angegebenes EnumValue.
    /// </summary>
    public static string GetErrorText(Enum EnumValue)
    {
        var attr = EnumHelper.GetAttribute<ZugelasseneKursbeginnAttribute>(EnumValue);
        // Throws a NullReferenceException when the enum value carries no such attribute, unlike
        // the static IsValid, which accepts that case.
        return attr.ErrorMessage;
    }

    /// <inheritdoc/>
    /// <remarks>value is n/a, the validation always takes place for today's date</remarks>
    public override bool IsValid(object value)
    {
        // The validated value is ignored, so this only tells whether today falls inside the
        // non-test range.
        return this.IsValid(DateTime.Now.Date, false);
    }

    /// <summary>
    /// Prüft, ob das Datum im Gültigkeitszeitraum liegt.
    /// </summary>
    public bool IsValid(DateTime ValidationDate, bool IsTest)
    {
        // Test mode uses only the test bounds; production bounds are never used as a fallback when
        // test bounds are missing.
        var from = IsTest ? FromDateTest : FromDate;
        var to = IsTest ? ToDateTest : ToDate;
        // Both bounds are inclusive: with 01.01.2024 to 31.12.2024, both 01.01.2024 and 31.12.2024
        // are valid.
        if (from is not null && to is not null)
        {
            // okay, if it's between dates
            return DateTime.Compare(ValidationDate, (DateTime)from) >= 0 && DateTime.Compare(ValidationDate, (DateTime)to) <= 0;
        }
        else if (from is not null)
        {
            // is a valid from date
            return DateTime.Compare(ValidationDate, (DateTime)from) >= 0;
        }
        else
        {
            // is not locked by a date limit
            return to is null || DateTime.Compare(ValidationDate, (DateTime)to) <= 0;
        }
    }

    /// <inheritdoc/>
    protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
    {
        // Returning default (null) counts as success; on failure the base class builds the result
        // from ErrorMessage.
        if (IsValid(value) is false)
        {
            return base.IsValid(value, validationContext);
        }

        return default;
    }
}
