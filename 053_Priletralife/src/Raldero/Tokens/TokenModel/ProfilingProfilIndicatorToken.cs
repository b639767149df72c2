using System;
using System.Threading.Tasks;
using Priletra.life.data.EntityClasses;
using Raldero.Tokens;
using Raldero.Types.Attributes;

namespace Raldero.Tokens.TokenModel;


/// <summary>
/// Auflistung von Platzhaltern, die Angaben zu einem Indikator einer Stärken-Schwächen-Analyse liefern.
/// </summary>
[DataType("SSA-Profil-Indikator", "SSA-Profil-Indikatoren")]
[Description("Hiermit können Angaben zu einem Indikator innerhalb der SSA abgerufen werden.")]
public class ProfilingProfilIndicatorToken : EntityTokenBase<ProfilingVorlagenIndikatoren>
{
  /// <summary>
  /// Statischer und verkürzter Konstruktor
  /// </summary>
  public ProfilingProfilIndicatorToken()
  { }

  /// <summary>
  /// Statischer Konstruktor
  /// </summary>
  /// <param name="Tokenizer"></param>
  public ProfilingProfilIndicatorToken(Tokenizer Tokenizer)
    : base(Tokenizer, null)
  { }

  /// <summary>
  /// Generierender Instanzkonstruktor
  /// </summary>
  /// <param name="tokenizer"></param>
  public ProfilingProfilIndicatorToken(Tokenizer tokenizer, ProfilingVorlagenIndikatoren Data)
    : base(tokenizer, Data)
  { }

  /// <inheritdoc/>
  [DontShowInReport]
  public override string PrimaryTokenname
  {
    // The token name is returned as a fixed value, so it is the same for every instance whether or
    // not an entry is set.
    get { return "ProfilingProfilIndicator"; }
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
    // No data is loaded by key here, which fits LoadData below doing nothing; the entry has to be
    // passed into the constructor.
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
      // Entry is read without a null check here, so a token built without data throws on Id and
      // DsInfo, while the text properties below pass null on.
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
  /// Indikator-Bezeichnung
  /// </summary>
  [Description("Beinhaltet den Namen des Indikators.")]
  public TextToken Bezeichnung
  {
    get
    {
      // With no entry, the null-conditional access hands null to TextToken instead of throwing.
      return new TextToken(Entry?.Bezeichnung);
    }
  }

  /// <summary>
  /// Beschreibung
  /// </summary>
  [Description("Beinhaltet eine Beschreibung zum Indikator.")]
  public TextToken Beschreibung
  {
    get
    {
      return new TextToken(Entry?.Beschreibung);
    }
  }

  /// <summary>
  /// Reihenfolge
  /// </summary>
  [Description("Beinhaltet einen Wert für die Sortierreihenfolge der Indikatoren.")]
  public ZahlToken<int> Reihenfolge
  {
    get
    {
      return new ZahlToken<int>(Entry?.Reihenfolge);
    }
  }



  /// <summary>
  /// Lädt die Profilvorlagen-Indikatoren-Daten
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
    // A bare indicator placeholder has no text of its own; with SuppressExceptions it renders as
    // null, otherwise the template fails with an example of a valid extension.
    if (Tokenizer?.SuppressExceptions ?? false)
      return null;
    throw new ArgumentException("Der Indikator-Platzhalter muss erweitert werden, z.B. mit .Bezeichnung.");
  }
}
