/*
 * Abstract base token for one participant's analysis form. Its Entry either comes from the
 * constructor, optionally together with the parent participant record, or stays null when only a
 * form id is given as the primary key. Einträge walks from the form to the participant profile's
 * template, keeps competences that are not deleted, and expands each one into the indicators of
 * this form, each paired with its competence and the participant profile. Ergebnisse lists only
 * the results that carry a rating or a support need. Used bare, ToString returns null or throws,
 * depending on the tokenizer.
 */
using System;
using System.Linq;
using Priletra.life.data.EntityClasses;
using Raldero.Tokens;
using Raldero.Types.Attributes;

namespace Raldero.Tokens.TokenModel;


/// <summary>
/// Auflistung von Platzhaltern, die Angaben zu einem Formular einer Stärken-Schwächen-Analyse liefern.
/// </summary>
[DataType("St./Schw.-Analyse", "St./Schw.-Analysen")]
[Description("Hiermit können Daten zu Stärken-Schwächen-Analysen abgerufen werden.")]
public abstract class ProfilingTnFormToken : EntryTokenBase<ProfilingTnFormulare>
{
  /// <summary>
  /// Only the constructor taking parentData sets this field; the other constructors leave it null.
  /// </summary>
  private readonly ProfilingTn ParentEntry;

  /// <summary>
  /// Statischer und verkürzter Konstruktor
  /// </summary>
  public ProfilingTnFormToken()
  { }

  /// <summary>
  /// Statischer und verkürzter Konstruktor
  /// </summary>
  /// <param name="tokenizer"></param>
  public ProfilingTnFormToken(Tokenizer tokenizer)
    : base(tokenizer, null)
  { }


  /// <summary>
  /// Generierender Instanzkonstruktor
  /// </summary>
  /// <param name="tokenizer"></param>
  public ProfilingTnFormToken(Tokenizer tokenizer, ProfilingTnFormulare Data, ProfilingTn parentData)
    : base(tokenizer, Data)
  {
    ParentEntry = parentData;
  }


  /// <summary>
  /// Generierender Instanzkonstruktor
  /// </summary>
  /// <remarks>Ohne objektbasierte Daten</remarks>
  /// <param name="tokenizer"></param>
  /// <param name="TnFormId"></param>
  public ProfilingTnFormToken(Tokenizer tokenizer, long TnFormId)
    : base(tokenizer, null)
  {
    // Only the key is kept and Entry stays null, so properties that read Entry with ?. yield
    // tokens wrapping null.
    PrimaryKey = TnFormId;
  }


  /// <inheritdoc/>
  [DontShowInReport]
  public override string PrimaryTokenname
  {
    get { return "ProfilingTnForm"; }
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
  /// Formular-Bezeichnung
  /// </summary>
  [Description("Beinhaltet den Namen des Formulars im Profil.")]
  public TextToken FormularBezeichnung
  {
    get
    {
      // The ?. only guards Entry; when an entry exists, its ProfilvorlageFormular must be loaded.
      return new TextToken(Entry?.ProfilvorlageFormular.Bezeichnung);
    }
  }

  /// <summary>
  /// Bewertungseinträge
  /// </summary>
  [Description("Beinhaltet die Bewertungseinträge zum Formular.")]
  public ListToken<ProfilingEintragToken> Einträge
  {
    get
    {
      // Competences are sorted by their base competence's Reihenfolge, and ties are broken by
      // their own Reihenfolge. For example, base orders 2, 1, 1 with own orders 1, 2, 1 give the
      // sequence (1,1), (1,2), (2,1). Indicators stay grouped under their competence, sorted by
      // their own Reihenfolge.
      return new ListToken<ProfilingEintragToken>(
        Tokenizer,
        Entry?.ProfilTn.Profilvorlage.Kompetenzen
          .Where(KompetenzFilter)
          .OrderBy(x => x.Basiskompetenz.Reihenfolge)
          .ThenBy(b=> b.Reihenfolge)
          .SelectMany(k => k.Indikatoren.Where(IndikatorFilter).OrderBy(i=>i.Reihenfolge).Select(x => new ProfilingEintragToken(Tokenizer, x, k, Entry.ProfilTn)))
          .ToArray());
    }
  }

  /// <summary>
  /// Filter auf nicht gelöschte Indikatoren, die diesem Formular zugeordnet sind
  /// </summary>
  private bool IndikatorFilter(ProfilingVorlagenIndikatoren entity)
  {
    // An indicator is kept if any of its form links points to this entry's template form, and only
    // if it is not deleted. An indicator linked to several forms therefore appears in each of
    // those forms.
    return entity.ProfilingVorlagenFormulareIndikatoren.Any(f => f.FormularID == Entry.ProfilvorlageFormularID) && !entity.TechDaten.Geloescht;
  }

  /// <summary>
  /// Keeps competences whose technical data is not marked deleted.
  /// </summary>
  private bool KompetenzFilter(ProfilingVorlagenKompetenzen entity)
  {
    return !entity.TechDaten.Geloescht;
  }


  /// <summary>
  /// Ergebnisse
  /// </summary>
  [Description("Beinhaltet die Einschätzung und Förderbedarfe, die sich aus der Analyse ergeben.")]
  public ListToken<ProfilingFormErgebnisToken> Ergebnisse
  {
    get
    {
      // Results keep their stored order; nothing is sorted here.
      return new ListToken<ProfilingFormErgebnisToken>(
        Tokenizer,
        Entry?.Ergebnisse
          .Where(ErgebnisFilter)
          .Select(CreateErgebnisToken)
          .ToArray());
    }
  }


  private ProfilingFormErgebnisToken CreateErgebnisToken(ProfilingTnErgebnisse1  entity)
  {
    return new ProfilingFormErgebnisToken(Tokenizer, entity);
  }

  /// <summary>
  /// Filter auf Ergebnisse mit Bewertung oder Förderbedarf
  /// </summary>
  private bool ErgebnisFilter(ProfilingTnErgebnisse1 entity)
  {
    // A result with Bewertung "" and Foerderbedarf "  " is dropped, and a non-blank value in
    // either field keeps it.
    return !String.IsNullOrWhiteSpace(entity.Bewertung) || !String.IsNullOrWhiteSpace(entity.Foerderbedarf);
  }


  /// <inheritdoc/>
  public override string ToString()
  {
    // A null Tokenizer falls through to the exception.
    if (Tokenizer?.SuppressExceptions ?? false)
      return null;
    throw new ArgumentException("Der ProfilingTnForm-Platzhalter muss erweitert werden, z.B. mit .Bezeichnung.");
  }
}
