namespace Priletra.life.data.ValueTypeClasses
{
    /// <summary>
    /// Account class values of BankkontoType.Kontoklasse beyond the FinTS account classes (0 to 9):
    /// IBAN marks an account known only by its IBAN.
    /// </summary>
    public enum Bankkonto_Klasse
    {
        IBAN = 10
    }
}
