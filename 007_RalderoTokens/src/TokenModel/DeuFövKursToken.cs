/*
 * Exposes extra course data for an order as report tokens, read from an AuftraegeInGeDaten record.
 * The record comes either through the constructor or from LoadData using the primary key. Each
 * public property wraps one value of that record in a token, and missing data yields tokens built
 * from null. The schedule-based properties all read through uZeiten, so incomplete teaching-time
 * rows are ignored the same way everywhere.
 */
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Raldero.bamf.inge;
using Raldero.Types.Attributes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using System.Runtime.Versioning;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel
{
  [SupportedOSPlatform("windows")]
  [DataType("DeuFöV-Zusatzangaben")]
  [Description("Hiermit können Sie Zusatzdaten für Kurse nach der Deutschförderverordnung (DeuFöV) abrufen.")]
  public class DeuFövKursToken: TokenBase
  {
    /// <summary>
    /// Stays null until the second constructor or LoadData sets it, so the properties read it with
    /// ?. and tolerate null.
    /// </summary>
    internal AuftraegeInGeDaten IngeDaten;

    [DontShowInReport]
    public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Auftrag;

    public DeuFövKursToken(Tokenizer Tokenizer)
      : base(Tokenizer)
    {
    }


    public DeuFövKursToken(Tokenizer Tokenizer, AuftraegeInGeDaten IngeDaten)
      : this(Tokenizer)
    {
      this.IngeDaten = IngeDaten;
    }


    [DontShowInReport]
    public override string PrimaryTokenname => "DeuFövDaten";

    [DontShowInReport]
    public override bool SupportsLoadData => false;

    [DontShowInReport]
    public override bool IsRootToken => false;

    [Description("Ermittelt die Kursart, z.B. Berufssprachkurs Ziel A2.")]
    public EnumToken<DeuFövKursarten> Kursart => new (IngeDaten?.Kursart);

    [Description("Ermittelt die Kursausprägung, z.B. Eltern Kind Kurs.")]
    public EnumToken<DeuFövKursausprägungen> Kursausprägung => new (IngeDaten?.Kursausprägung);

    [Description("Gibt an, in welcher Form der Unterricht durchgeführt wird (präsenz/virtuell).")]
    public EnumToken<DeuFövKursformen> Unterrichtsform
    {
      get 
      {
        // An empty or null schedule defaults to Präsenzunterricht. Rows with both Form 0 and Form
        // 2 give the mixed form; otherwise any Form 0 gives Präsenz, else virtual. Examples: {0,2}
        // gives mixed, {2,2} gives virtual, {0,0} gives Präsenz.
        var Startpunkt = uZeiten;

        DeuFövKursformen eForm;

        if (Startpunkt != null && Startpunkt.Any())
          if (!(Startpunkt.Any(x => x.Form == 0) && Startpunkt.Any(x => x.Form == 2)))
            if (Startpunkt.Any(x => x.Form == 0))
              eForm = DeuFövKursformen.Präsenzunterricht;
            else
              eForm = DeuFövKursformen.VirtuellesKlassenzimmer;
          else
            eForm = DeuFövKursformen.PräsenzunterrichtUndVirtuellesKlassenzimmer;
        else
          eForm = DeuFövKursformen.Präsenzunterricht;

        return new EnumToken<DeuFövKursformen>(Tokenizer, eForm);
      }
    }

    [Description("Gibt an, wie viele Unterrichtseinheiten pro Woche stattfinden.")]
    public ZahlToken<double> Einheiten => new (uZeiten?.Where(x => x.Stundenzahl != null).Sum(x => x.Stundenzahl!.Value));

    [Description("Listet die Unterrichtszeiten auf.")]
    public WochentagListToken<UnterrichtszeitToken> UZeiten => new(Tokenizer, uZeiten?.Select(x => new UnterrichtszeitToken(x)).ToArray());

    [Description("Gibt an, wann die letzte Kursmeldung erstellt wurde.")]
    [DirectoryVisibility(false, false)]
    public DatumToken Meldedatum => new(Tokenizer, IngeDaten?.Meldedatum);

    [Description("Gibt an, wann die Zertifikatsprüfung geplant ist oder durchgeführt wurde.")]
    public DatumToken Prüfungstag => new(Tokenizer, IngeDaten?.Prüfungstag);

    [Description("Gibt an, wie viele Unterrichtseinheiten (UE) insgesamt durchgeführt werden.")]
    public ZahlToken<double> UeGesamt => new(IngeDaten?.UeGesamt);


    /// <summary>
    /// Keeps only rows that have both Von and Bis and a Stundenzahl above zero, copied into an
    /// array; the result is null when IngeDaten is null.
    /// </summary>
    private IEnumerable<AuftraegeInGeDatenUnterrichtszeiten> uZeiten => IngeDaten?.Unterrichtszeiten
                                                                  .Where(x => x.Unterrichtszeit.Von != null && x.Unterrichtszeit.Bis != null && (x.Stundenzahl ?? 0) > 0)
                                                                  .ToArray();



    /// <summary>
    /// Loads the record with its teaching times by AuftragID, without change tracking. IngeDaten
    /// becomes null when no row matches, and more than one match throws.
    /// </summary>
    public override async Task LoadData(Object PrimaryKey)
    {
      this.PrimaryKey = PrimaryKey;

      await using (var db = Tokenizer.NewDataContext())
      {
        var ret = await db.AuftraegeInGeDaten
                            .Include(nameof(AuftraegeInGeDaten.Unterrichtszeiten))
                            .AsNoTracking()
                            .SingleOrDefaultAsync(a => a.AuftragID == PrimaryKeyInt);

        IngeDaten = ret;
      }
    }

    
    /// <summary>
    /// Returns null when SuppressExceptions is set, so a bare token renders as empty instead of
    /// failing.
    /// </summary>
    public override string? ToString()
    {
      if (Tokenizer?.SuppressExceptions ?? false)
        return null;

      throw new ArgumentException($"Der {"Platzhalter"} {PrimaryTokenname} muss erweitert werden, z.B. mit .Kursausprägung.");
    }
  }
}
