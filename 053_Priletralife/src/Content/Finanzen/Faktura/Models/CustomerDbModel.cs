/*
 * Pairs a customer database record with its contract condition and derives a shortened database
 * name. The mandator list starts empty, for callers to fill.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Priletra.life.Content.Faktura;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Finanzen.Faktura.Models;

public class CustomerDbModel
{
    /// <summary>
    /// Matches, case-insensitively, the first of: digits ending in -LIFE, DB- plus digits, DEMO,
    /// SEMINAR or TEST.
    /// </summary>
    private readonly Regex Regex = new Regex(@"([0-9]*-LIFE|DB-[0-9]*|DEMO|SEMINAR|TEST)", RegexOptions.IgnoreCase);
    public CustomerDbModel(PriletraVerträgeDatenbanken db, PriletraVerträgeBedingungen bedingung)
    {
        Db = db;
        Bedingung = bedingung;
        NormalizedDbName = GetNormalizedDbName();
        Mandanten = new List<CustomerDbMandantModel>();
    }
    
    public PriletraVerträgeDatenbanken Db { get; }
    public PriletraVerträgeBedingungen Bedingung { get; }
    public string NormalizedDbName { get; }
    public List<CustomerDbMandantModel> Mandanten { get; set; }
    /// <summary>
    /// 123-life gives 123, Kunde DB-42 gives 42, and Test-System gives Test. A name with no match
    /// is returned whole. Db.DbName must not be null.
    /// </summary>
    private string GetNormalizedDbName()
    {
        var match = Regex.Match(Db.DbName);
        return string.IsNullOrWhiteSpace(match.Value) 
            ? Db.DbName 
            : match.Value.ToUpper().EndsWith("-LIFE") 
                ? match.Value.Substring(0, match.Value.Length-5) 
                : match.Value.ToUpper().StartsWith("DB-") 
                    ? match.Value.Substring(3)
                    : match.Value;
    }
}
