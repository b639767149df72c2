/*
 * Exposes one participant's strengths/weaknesses analysis record as nested tokens: its name, its
 * profile template, its completed forms and the rating entries built from the template's
 * competences and indicators. Every property constructs new child tokens from Entry on each read,
 * and nothing is cached. Forms can be reached as a list or by the fixed 1-based positions form1 to
 * form20 through GetForm. Used on its own in text, the token throws unless the tokenizer
 * suppresses exceptions, so a template must go through a member such as Bezeichnung.
 */
using Priletra.life.data.EntityClasses;
using Raldero.Types.Attributes;
using System.Linq;

namespace Raldero.Tokens.TokenModel;

/// <summary>
/// Repräsentiert die Ausfüllung einer 360-Grad-Formulars oder auch SSA.
/// </summary>
[TokenDatatype("St./Schw.-Analyse", "St./Schw.-Analysen")]
[TokenDescription("Hiermit können Daten zu Stärken-Schwächen-Analysen abgerufen werden.")]
public class ProfilingTnToken : EntryTokenBase<ProfilingTn>
{
    public ProfilingTnToken() { }

    public ProfilingTnToken(Tokenizer tokenizer) : base(tokenizer)
    {
    }

    public ProfilingTnToken(Tokenizer tokenizer, ProfilingTn Data) : base(tokenizer, Data)
    { }

	#region Tokendefinitionen
	[DontShowInReport]
    public override string PrimaryTokenname => "ProfilingTn";

    [DontShowInReport]
    public override ReferenceType PrimaryKeyType => ReferenceType.None;

    [DontShowInReport]
    public override bool SupportsLoadData => false;

    [DontShowInReport]
    public override bool IsRootToken => false;

    [TokenDescription("Beinhaltet den Namen der Stärken-/Schwächeanalyse.")]
    public TextToken Bezeichnung => new TextToken(Entry?.Bezeichnung);

    /// <summary>
    /// Erweiterung um einen Bezug zum aktuellen Formular aus Kontextgründen.
    /// </summary>
    [TokenDescription("Beinhaltet das im Kontext aktuelle Formular.")]
    public ProfilingTnFormToken Formular => new ProfilingTnFormToken(Tokenizer, Entry?.FormulareTn.FirstOrDefault(), Entry);

    /// <summary>
    /// Unlike Formular, which takes only the first form, this wraps every form and passes the
    /// owning analysis along to each. With no Entry the list gets a null array.
    /// </summary>
    [TokenDescription("Beinhaltet die Formulare.")]
    public ListToken<ProfilingTnFormToken> Formulare => new ListToken<ProfilingTnFormToken>(Tokenizer, Entry?.FormulareTn.Select(x => new ProfilingTnFormToken(Tokenizer, x, Entry)).ToArray());

    [TokenDescription("Beinhaltet die Einstellungen des Stärken-/Schwächenanalyse-Profils.")]
    public ProfilingProfilToken Profil => new ProfilingProfilToken(Tokenizer, Entry?.Profilvorlage);

	/// <summary>
	/// Erweiterung um die Einträge zwecks bequemerer Auswertung.
	/// </summary>
    [TokenDescription("Beinhaltet die Bewertungseinträge der Analyse.")]
	public ListToken<ProfilingEintragToken> Einträge => new ListToken<ProfilingEintragToken>(Entry?.Profilvorlage.Kompetenzen
		.Where(x => !x.TechDaten.Geloescht)
		.OrderBy(x => x.Basiskompetenz.Reihenfolge)
		.ThenBy(b => b.Reihenfolge)
		.SelectMany(k => k.Indikatoren.Where(x => !x.TechDaten.Geloescht).OrderBy(i => i.Reihenfolge)
		.Where(x => !x.TechDaten.Geloescht).Select(x => new ProfilingEintragToken(Tokenizer, x, k, Entry)))
		.ToArray());

	/// <summary>
	/// Fallback text for form1 to form20 when the requested position has no form, which includes
	/// the case where there is no record at all.
	/// </summary>
	string naFormName = "n/a";
	/// <summary>
	/// Erweiterung um die angegebenen Bögen.
	/// </summary>
    [TokenDescription("Beinhaltet den Namen des Formulars mit der angegebenen Nummer.")]
    public TextToken form1 => new TextToken(GetForm(1)?.Bezeichnung ?? naFormName);
    /// <summary>
    /// Each formN reads the form at 1-based position N. For example, with three forms, form3 gives
    /// the third form's name and form4 gives n/a.
    /// </summary>
    public TextToken form2 => new TextToken(GetForm(2)?.Bezeichnung ?? naFormName);
    public TextToken form3 => new TextToken(GetForm(3)?.Bezeichnung ?? naFormName);
    public TextToken form4 => new TextToken(GetForm(4)?.Bezeichnung ?? naFormName);
    public TextToken form5 => new TextToken(GetForm(5)?.Bezeichnung ?? naFormName);
    public TextToken form6 => new TextToken(GetForm(6)?.Bezeichnung ?? naFormName);
    public TextToken form7 => new TextToken(GetForm(7)?.Bezeichnung ?? naFormName);
    public TextToken form8 => new TextToken(GetForm(8)?.Bezeichnung ?? naFormName);
    public TextToken form9 => new TextToken(GetForm(9)?.Bezeichnung ?? naFormName);
    public TextToken form10 => new TextToken(GetForm(10)?.Bezeichnung ?? naFormName);
    public TextToken form11 => new TextToken(GetForm(11)?.Bezeichnung ?? naFormName);
    public TextToken form12 => new TextToken(GetForm(12)?.Bezeichnung ?? naFormName);
    public TextToken form13 => new TextToken(GetForm(13)?.Bezeichnung ?? naFormName);
    public TextToken form14 => new TextToken(GetForm(14)?.Bezeichnung ?? naFormName);
    public TextToken form15 => new TextToken(GetForm(15)?.Bezeichnung ?? naFormName);
    public TextToken form16 => new TextToken(GetForm(16)?.Bezeichnung ?? naFormName);
    public TextToken form17 => new TextToken(GetForm(17)?.Bezeichnung ?? naFormName);
    public TextToken form18 => new TextToken(GetForm(18)?.Bezeichnung ?? naFormName);
    public TextToken form19 => new TextToken(GetForm(19)?.Bezeichnung ?? naFormName);
    public TextToken form20 => new TextToken(GetForm(20)?.Bezeichnung ?? naFormName);

    /// <summary>
    /// Maps a 1-based position to list index i - 1. Returns null when there is no record, no form
    /// list, or fewer than i forms. For example, with Count 2 and i 3 the check 2 &lt; 3 holds and
    /// the result is null. The callers pass only 1 to 20.
    /// </summary>
    private ProfilingTnFormulare GetForm(int i)
    {
        if (Entry?.FormulareTn == null || Entry.FormulareTn.Count < i) return null;
        return Entry.FormulareTn[i - 1];
    }
    #endregion
    /// <summary>
    /// Returns null when the tokenizer suppresses exceptions. Otherwise it throws, and it also
    /// throws when there is no tokenizer, so a member such as .Bezeichnung must be given.
    /// </summary>
    public override string ToString()
        => Tokenizer?.SuppressExceptions ?? false ? null : throw new System.ArgumentException("Der ProfilingTn-Platzhalter muss erweitert werden, z.B. mit .Bezeichnung.");
}
