namespace Raldero.Types.Enums
{
    /// <summary>
    /// Function of an account in the chart of accounts (Konten.Funktion); 0 means none.
    /// </summary>
    public enum KontoFunktionen
    {
        Debitoren = 1,
        WPVDebitoren = 2,
        Kreditoren = 3
    }
}
