using PhoneNumbers;

namespace Raldero.Infrastructure.PhoneNumbers.Internal;

/// <summary>
/// Matches national numbers against the patterns of a phone number description.
/// </summary>
public interface IMatcherApi
{
    /// <summary>
    /// The allowPrefixMatch flag is passed through to the matcher alongside the number and the
    /// description's patterns.
    /// </summary>
    bool MatchNationalNumber(string number, PhoneNumberDesc numberDesc, bool allowPrefixMatch);
}
