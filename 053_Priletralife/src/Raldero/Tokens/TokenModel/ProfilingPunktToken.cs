using System;
using System.Threading.Tasks;
using Priletra.life.data.EntityClasses;
using Raldero.Tokens;
using Raldero.Types.Attributes;

namespace Raldero.Tokens.TokenModel;


/// <summary>
/// Auflistung von Platzhaltern, die Angaben zu einem Bewertungspunkt einer Stärken-Schwächen-Analyse liefern.
/// </summary>
[DataType("SSA-Profil-Punkt", "SSA-Profil-Punkte")]
[Description("Hiermit können Angaben zu einem Bewertungspunkt innerhalb der SSA abgerufen werden.")]
public class ProfilingPunktToken : EntityTokenBase<ProfilingVorlagenPunkte>
{
  /// <summary>
  /// Statischer und verkürzter Konstruktor
  /// </summary>
  public ProfilingPunktToken()
  { }

  /// <summary>
  /// Statischer Konstruktor
  /// </summary>
  /// <param name="Tokenizer"></param>
  public ProfilingPunktToken(Tokenizer Tokenizer)
    : base(Tokenizer, null)
  { }

  /// <summary>
  /// Generierender Instanzkonstruktor
  /// </summary>
  /// <param name="tokenizer"></param>
  public ProfilingPunktToken(Tokenizer tokenizer, ProfilingVorlagenPunkte Data)
    : base(tokenizer, Data)
  { }

  /// <inheritdoc/>
  [DontShowInReport]
  public override string PrimaryTokenname
  {
    get { return "ProfilingProfilPunkt"; }
  }

  /// <inheritdoc/>
  [DontShowInReport]
  public override ReferenceType PrimaryKeyType
  {
    get;
    set;
  }

  /// <inheritdoc/>
  [DontShowInReport]
  public override bool SupportsLoadData
  {
    get { return false; }
  }

  /// <inheritdoc/>
  [DontShowInReport]
  public override bool IsRootToken
  {
    get { return false; }
  }

  /// <summary>
  /// ID
  /// </summary>
  public override ZahlToken<int> Id
  {
    get
    {
      // Entry is dereferenced here without a null check, unlike Bezeichnung, Kürzel and
      // Reihenfolge.
      return new ZahlToken<int>(Entry.ID);
    }
  }

  /// <summary>
  /// DS-Info
  /// </summary>
  public override TechDatenToken DsInfo
  {
    get
    {
      return new TechDatenToken(Entry.TechDaten);
    }
  }


  /// <summary>
  /// Bezeichnung
  /// </summary>
  [Description("Beinhaltet den Namen des Bewertungseintrags.")]
  public TextToken Bezeichnung
  {
    get
    {
      return new TextToken(Entry?.Bezeichnung);
    }
  }

  /// <summary>
  /// Kürzel
  /// </summary>
  [Description("Beinhaltet das Akronym zum Bewertungseintrag.")]
  public TextToken Kürzel
  {
    get
    {
      return new TextToken(Entry?.Kuerzel);
    }
  }

  /// <summary>
  /// Reihenfolge
  /// </summary>
  [Description("Beinhaltet einen Wert für die Sortierreihenfolge der Bewertungspunkte.")]
  public ZahlToken<int> Reihenfolge
  {
    get
    {
      return new ZahlToken<int>(Entry?.Reihenfolge);
    }
  }



  /// <summary>
  /// Lädt die Profilpunkt-Daten
  /// </summary>
  /// <param name="PrimaryKey"></param>
  /// <returns></returns>
  public override Task LoadData(object PrimaryKey)
  {
    return Task.CompletedTask;
  }

  /// <inheritdoc/>
  public override string ToString()
  {
    // Spaces become no-break spaces and hyphens become non-breaking hyphens, so "Kürzel →
    // Bezeichnung" stays on one line in the document. For example, "A-1 → Sehr gut" keeps both of
    // its parts together.
    if (Entry!=null)
      return $"{Entry.Kuerzel} → {Entry.Bezeichnung}".Replace(' ','\u00a0').Replace('-' ,'‑');

    // Unlike the sibling tokens, this check reads Tokenizer without a null check, so a token with
    // no entry and no tokenizer throws a NullReferenceException here.
    if (!Tokenizer.SuppressExceptions)
      throw new ArgumentException("Der Punkt-Platzhalter muss erweitert werden, z.B. mit .Bezeichnung.");

    return null;
  }
}
