namespace Raldero.Infrastructure.PhoneNumbers;

/// <summary>
/// Formats of phone numbers.
/// </summary>
public enum PhoneNumberFormat
{
    // All phone numbers are in the format [+][country code][subscriber number including area code]
    E164, // All phone numbers are in the format [+][country code][subscriber number including area code]

    // International format: the number starts with + and the country code, followed by the groupings of the
    // national number separated by spaces.
    INTERNATIONAL,

    // National format: the number as it is dialled within the country, including the national prefix if it exists.
    NATIONAL,

    // All numbers are in the format tel:[+][country code]-[subscriber number including area code][;ext=extension]
    RFC3966
}

/// <summary>
/// Type of phone numbers.
/// </summary>
public enum PhoneNumberType
{
    // A number of a landline telephone connection.
    FIXED_LINE,

    // A number of a mobile phone.
    MOBILE,

    // In some regions (e.g. the USA), it is impossible to distinguish between fixed-line and mobile numbers by
    // looking at the phone number itself. In such cases this type is used.
    FIXED_LINE_OR_MOBILE,

    // A toll free number is one that can be dialled from any phone within the country for free.
    TOLL_FREE,

    // Premium rate numbers are charged at a higher rate than standard telephone calls.
    PREMIUM_RATE,

    // A shared-cost number is one where the cost of the call is shared between the caller and the recipient.
    SHARED_COST,

    // Voice over IP numbers.
    VOIP,

    // A personal number is associated with a particular person and may be routed to different devices.
    PERSONAL_NUMBER,

    // A number of a pager device.
    PAGER,

    // Universal access numbers, used by companies to route calls to different offices.
    UAN,

    // A number used to reach a voice mailbox directly.
    VOICEMAIL,

    // The number does not match any of the known types.
    UNKNOWN
}
