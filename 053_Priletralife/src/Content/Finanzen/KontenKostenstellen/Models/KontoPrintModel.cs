/*
 * Immutable row for printing an account list. The constructor copies number, label, tax key,
 * account kind and purpose into get-only properties without validating them.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Finanzen.KontenKostenstellen.Models;

public class KontoPrintModel
{
    public KontoPrintModel(int konto, string beschriftung, string buSchluessel, int kontoart, string kontozweck)
    {
        Konto = konto;
        Beschriftung = beschriftung;
        Kontoart = kontoart;
        BUSchluessel = buSchluessel;
        Kontenzweck = kontozweck;
    }
    
    public int Konto { get; }
    public string Beschriftung { get; }
    public int Kontoart { get; }
    public string BUSchluessel { get; }
    public string Kontenzweck { get; }
}
