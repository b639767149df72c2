/*
 * Immutable row for printing cost centres. The constructor stores the number as KostNr, along with
 * the long and short names, unchanged.
 */
namespace Priletra.life.Content.Finanzen.KontenKostenstellen.Models;

public class KostenstellePrintModel
{
    public KostenstellePrintModel(string nummer, string bezeichnung, string kurzbezeichnung)
    {
        KostNr = nummer;
        Bezeichnung = bezeichnung;
        Kurzbezeichnung = kurzbezeichnung;
    }
    
    public string KostNr { get; }
    public string Bezeichnung { get; }
    public string Kurzbezeichnung { get; }
}
