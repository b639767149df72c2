/*
 * Exposes one profile template of a strengths-and-weaknesses analysis to placeholder text,
 * wrapping its fields in TextToken, BoolToken and ListToken values. It loads nothing itself:
 * SupportsLoadData is false and LoadData returns a completed task, so the template entity has to
 * be passed to the constructor. Punkte turns the template's scale points into ProfilingPunktToken
 * children that share this token's Tokenizer. Used without a sub-property, the token is either
 * suppressed or rejected by ToString.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Priletra.life.data.EntityClasses;
using Raldero.Tokens;
using Raldero.Types.Attributes;

namespace Raldero.Tokens.TokenModel;


/// <summary>
/// Auflistung von Platzhaltern, die Angaben zu einem Profil einer Stärken-Schwächen-Analyse liefern.
/// </summary>
[DataType("SSA-Profil", "SSA-Profile")]
[Description("Hiermit können Daten zu Stärken-Schwächenanalyse-Profil abgerufen werden.")]
public class ProfilingProfilToken : EntityTokenBase<ProfilingVorlagen>
{
  /// <summary>
  /// Statischer und verkürzter Konstruktor
  /// </summary>
  public ProfilingProfilToken()
  { }

  /// <summary>
  /// Statischer Konstruktor
  /// </summary>
  /// <param name="Tokenizer"></param>
  public ProfilingProfilToken(Tokenizer Tokenizer)
    : base(Tokenizer, null)
  { }

  /// <summary>
  /// Generierender Instanzkonstruktor
  /// </summary>
  /// <param name="tokenizer"></param>
  public ProfilingProfilToken(Tokenizer tokenizer, ProfilingVorlagen  Data)
    : base(tokenizer, Data)
  { }

  /// <inheritdoc/>
  [DontShowInReport]
  public override string PrimaryTokenname
  {
    get { return "ProfilingProfil"; }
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
      // Id and DsInfo dereference Entry without a null check, so they need a token built with
      // data.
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
  /// Formular-Bezeichnung
  /// </summary>
  [Description("Beinhaltet den Namen des Formulars.")]
  public TextToken Bezeichnung
  {
    get
    {
      return new TextToken(Entry?.Bezeichnung);
    }
  }


  /// <summary>
  /// Aufrunden?
  /// </summary>
  [Description("Gibt an, ob bei nicht-eindeutigen Werten aufgerundet werden soll.")]
  public BoolToken Aufrunden
  {
    get
    {
      return new BoolToken(Entry?.Aufrunden);
    }
  }

  /// <summary>
  /// Abrunden?
  /// </summary>
  [Description("Gibt an, ob bei nicht-eindeutigen Werten abgerundet werden soll.")]
  public BoolToken Abrunden
  {
    get
    {
      // Abrunden is the negation of Aufrunden, and a missing value stays null. For example,
      // Aufrunden false gives Abrunden true, and Aufrunden null gives Abrunden null.
      return new BoolToken(Entry?.Aufrunden==null ? null : !Entry.Aufrunden);
    }
  }


  /// <summary>
  /// Bewertungspunkte
  /// </summary>
  [Description("Enthält die Bewertungsskala für dieses Profil.")]
  public ListToken<ProfilingPunktToken> Punkte
  {
    get
    {
      // When Entry is null, the null-conditional short-circuits the whole chain and the ListToken
      // receives null. Otherwise the points are sorted ascending by Reihenfolge, so stored orders
      // 3, 1, 2 come out as 1, 2, 3.
      return new ListToken<ProfilingPunktToken>(
        Tokenizer,
        Entry?.Punkte
          .OrderBy(x=>x.Reihenfolge)
          .Select(x => new ProfilingPunktToken(Tokenizer, x))
          .ToArray());
    }
  }




  /// <summary>
  /// Lädt die Profilvorlagen-Daten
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
    // A missing Tokenizer counts as not suppressing, so the exception is thrown.
    if (Tokenizer?.SuppressExceptions ?? false)
      return null;
    throw new ArgumentException("Der Profiling-Platzhalter muss erweitert werden, z.B. mit .Bezeichnung.");
  }
}
