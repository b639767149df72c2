namespace Priletra.cleverReach;

/// <summary>
/// Recipient fields as expected by CleverReach
/// </summary>
public interface ICleverReachReceiver
{
    /// <summary>
    /// Each member must return a string; the interface allows no null values.
    /// </summary>
    string Firstname { get; }
    string Lastname { get; }
    string Salutation { get; }
    string Title { get; }
    string Zip { get; }
    string City { get; }
    string Company { get; }
    string Kundennummer { get; }
    string VNr { get; }
    string EmailAddress { get; }
}
