/*
 * Pairs one tenant with its contract condition, participant counts and database entry, and derives
 * a short stock label from the database name.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Faktura;

public class CustomerDbMandantModel
{
    /// <summary>
    /// Case-insensitive; it finds the first run of digits followed by -LIFE, DB- followed by
    /// digits, or one of the fixed words.
    /// </summary>
    private readonly Regex Regex = new Regex("([0-9]*-LIFE|DB-[0-9]*|DEMO|SEMINAR|TEST)", RegexOptions.IgnoreCase);

    public CustomerDbMandantModel(Mandanten mandant, PriletraVerträgeBedingungen bedingung)
    {
        Mandant = mandant;
        Bedingung = bedingung;
    }

    public CustomerDbMandantModel()
    {
    }

    public Mandanten Mandant { get; }

    public PriletraVerträgeBedingungen Bedingung { get; }

    public List<TeilnehmerZahlenPage.TnCount> TnList { get; set; }

    public int MandantID { get; set; }

    public string MandantName { get; set; }

    public PriletraVerträgeDatenbanken Db { get; set; }

    public string Bestand
    {
        get
        {
            // Examples: "x123-LIFE" gives "123", "db-42" gives "42" and "Demo" stays "Demo". A
            // bare "-LIFE" matches as an empty prefix, which yields an empty string, so the whole
            // name is returned, as for a name with no match.
            string match = Regex.Match(Db.DbName).Value;

            if (string.IsNullOrWhiteSpace(match))
                return Db.DbName;

            if (match.ToUpper().EndsWith("-LIFE"))
                return match.Substring(0, match.Length - 5);

            if (match.ToUpper().StartsWith("DB-"))
                return match.Substring(3);

            return match;
        }
    }

    public bool IstMandantenBedingung { get; set; }

    public bool IstQl5 { get; set; }
}
