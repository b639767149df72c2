namespace Raldero.Infrastructure.PhoneNumbers;

/// <summary>
/// Represents the type of error that occurred if a phone number string could not be parsed as required.
/// </summary>
public enum ErrorType
{
    // Phone number does not start with a valid country calling code.
    INVALID_COUNTRY_CODE,

    // String supplied does not seem to be a phone number.
    NOT_A_NUMBER,

    // Phone number after the international dialing prefix was too short to be a valid phone number.
    TOO_SHORT_AFTER_IDD,

    // National significant number was too short (i.e. did not contain an area code) to be a valid phone number.
    TOO_SHORT_NSN,

    // String supplied is too long to be a valid phone number.
    TOO_LONG
}
