/*
 * Wraps one Bankverbindungen entity and exposes its account fields with spaces and hyphens
 * removed.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life;

public class SepaWizardBankverbindung
{
    public readonly Bankverbindungen DbEntry;

    public SepaWizardBankverbindung(Bankverbindungen Bankverbindung)
    {
        DbEntry = Bankverbindung;
    }

    public int ID => DbEntry.ID;

    public BankkontoType? Konto => DbEntry?.Konto;

    /// <summary>
    /// The cleaned number is parsed as Int64 and padded to ten digits, e.g. "123 456" gives
    /// "0000123456 (Bezeichnung)"; a non-numeric number makes Convert.ToInt64 throw.
    /// </summary>
    public string? Kontoname => DbEntry is null
        ? null
        : $"{(Convert.ToInt64(DbEntry.Konto.Nummer.Replace(" ", "").Replace("-", ""))).ToString("0000000000")} ({DbEntry.Bezeichnung})";

    public string? Kontonummer => DbEntry is null ? null : DbEntry.Konto.Nummer.Replace(" ", "").Replace("-", "");
    public string? Bankleitzahl => DbEntry is null ? null : DbEntry.Konto.Bankleitzahl.Replace(" ", "").Replace("-", "");
    public string? IBAN => DbEntry is null ? null : DbEntry.Konto.IBAN.Replace(" ", "").Replace("-", "");
    public string? BIC => DbEntry is null ? null : DbEntry.Konto.SWIFT.Replace(" ", "").Replace("-", "");
}
