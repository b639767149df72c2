/*
 * Holds the outcome of a password check: whether it passed, and the text the server sent back as
 * its description.
 */
namespace Priletra.life.Components.Passwordview;

public class PasswordCheckResult(bool IsValid, string Description)
{
    /// <summary>
    ///     Valid Password
    /// </summary>
    public bool IsValid { get; set; } = IsValid;

    /// <summary>
    ///     Description for failed Check
    /// </summary>
    public string Description { get; set; } = Description;
}
