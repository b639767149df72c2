/*
 * Exposes one strengths/weaknesses analysis entity to templates: its name, its forms, the scored
 * indicators of its profile template, its non-empty results and the names of its first ten forms.
 * Most properties build a fresh token from Entry on every read. Formulare is the exception: it
 * keeps a cached list, which is rebuilt when the primary key changes. Printing the token itself is
 * refused, so templates must name a sub-property.
 */
#nullable enable

using System;
using System.Linq;
using System.Threading.Tasks;
using Priletra.life.data.EntityClasses;
using Raldero.Types.Attributes;

namespace Raldero.Tokens.TokenModel;

[DataType("St./Schw.-Analyse", "St./Schw.-Analysen")]
[Description("Hiermit können Daten zu Stärken-Schwächen-Analysen abgerufen werden.")]
public class ProfilingTnToken : EntryTokenBase<ProfilingTn>
{
    /// <summary>
    /// Cache behind Formulare, valid only for the primary key it was built for.
    /// </summary>
    private ListToken<AdvProfilingTnFormToken>? formulare;
    /// <summary>
    /// Text shown by form1 to form10 when no form exists at that position.
    /// </summary>
    private string naFormName = "n/a";

    public ProfilingTnToken() { }

    public ProfilingTnToken(Tokenizer tokenizer)
        : base(tokenizer, (ProfilingTn?)null)
    {
    }

    public ProfilingTnToken(Tokenizer tokenizer, ProfilingTn Data)
        : base(tokenizer, Data)
    {
    }

    [DontShowInReport]
    public override string PrimaryTokenname => "ProfilingTn";

    /// <summary>
    /// Entries are keyed by their TeilnahmeverlaufID.
    /// </summary>
    public override long RequestPrimaryKey(ProfilingTn Entry) { return Entry.TeilnahmeverlaufID; }

    [DontShowInReport]
    public override ReferenceType PrimaryKeyType { get; set; }

    [DontShowInReport]
    public override bool SupportsLoadData => false;

    [DontShowInReport]
    public override bool IsRootToken => false;

    [Description("Beinhaltet den Namen der Stärken-/Schwächeanalyse.")]
    public TextToken Bezeichnung => new TextToken(Entry?.Bezeichnung);

    /// <summary>
    /// Takes the entry's first form. With no entry or no forms it returns an empty form token
    /// instead of null.
    /// </summary>
    [Description("Beinhaltet das im Kontext aktuelle Formular.")]
    [LazyLoading]
    public ProfilingTnFormToken Formular => Entry?.FormulareTn.FirstOrDefault() is { } form ? CreateAdvForm(form) : new AdvProfilingTnFormToken();

    /// <summary>
    /// Returns null without a primary key. Otherwise the cached list is reused while its
    /// PrimaryKeyInt matches this token's, and it is rebuilt and stored once they differ.
    /// </summary>
    [Description("Beinhaltet die Formulare.")]
    [LazyLoading]
    public ListToken<AdvProfilingTnFormToken>? Formulare =>
        PrimaryKey == null ? null
        : formulare != null && formulare.PrimaryKeyInt == PrimaryKeyInt ? formulare
        : (formulare = new ListToken<AdvProfilingTnFormToken>(Tokenizer, Entry?.FormulareTn.Select(CreateAdvForm).ToArray()));

    /// <summary>
    /// Runs the asynchronous LoadData, keyed by the form's ID, on a thread-pool task and blocks
    /// until it finishes. This way a synchronous property getter hands back an already filled
    /// token.
    /// </summary>
    AdvProfilingTnFormToken CreateAdvForm(ProfilingTnFormulare? form)
    {
        var token = new AdvProfilingTnFormToken();
        Task.Run(async () => { await token.LoadData(form!.ID); }).Wait();
        return token;
    }

    [Description("Beinhaltet die Einstellungen des Stärken-/Schwächenanalyse-Profils.")]
    public ProfilingProfilToken Profil => new(Tokenizer, Entry?.Profilvorlage);

    /// <summary>
    /// Competences that are not deleted are ordered by their base competence's order, then by their
    /// own order. Each contributes its non-deleted indicators in indicator order. For competences
    /// with (base 1, own 2), (base 1, own 1) and (base 0, own 5), the indicators appear as third,
    /// then second, then first.
    /// </summary>
    [Description("Beinhaltet die Bewertungseinträge der Analyse.")]
    public ListToken<ProfilingEintragToken> Einträge => new(
        Tokenizer,
        Entry?.Profilvorlage.Kompetenzen
            .Where(KompetenzFilter)
            .OrderBy(x => x.Basiskompetenz.Reihenfolge)
            .ThenBy(b => b.Reihenfolge)
            .SelectMany(k => k.Indikatoren
                .Where(IndikatorFilter)
                .OrderBy(i => i.Reihenfolge)
                .Select(x => new ProfilingEintragToken(Tokenizer, x, k, Entry))).ToArray()
    );

    static bool IndikatorFilter(ProfilingVorlagenIndikatoren entity) => !entity.TechDaten.Geloescht;

    static bool KompetenzFilter(ProfilingVorlagenKompetenzen entity) => !entity.TechDaten.Geloescht;

    [Description("Beinhaltet die Einschätzung und Förderbedarfe, die sich aus der Analyse ergeben.")]
    public ListToken<ProfilingErgebnisToken> Ergebnisse => new(
        Tokenizer,
        Entry?.Ergebnisse
            .Where(ErgebnisFilter)
            .Select(CreateErgebnisToken)
            .ToArray()
    );

    ProfilingErgebnisToken CreateErgebnisToken(ProfilingTnErgebnisse2 entity) => new ProfilingErgebnisToken(Tokenizer, entity);

    /// <summary>
    /// Keeps a result only if its assessment or its support need holds non-whitespace text, so
    /// entries with both blank are left out.
    /// </summary>
    bool ErgebnisFilter(ProfilingTnErgebnisse2 entity) => !string.IsNullOrWhiteSpace(entity.Bewertung) || !string.IsNullOrWhiteSpace(entity.Foerderbedarf);

    [Description("Beinhaltet den Namen des Formulars mit der angegebenen Nummer.")]
    [DirectoryVisibility(false, false)]
    public TextToken form1 => new TextToken(GetForm(1)?.Bezeichnung ?? naFormName);

    [Description("Beinhaltet den Namen des Formulars mit der angegebenen Nummer.")]
    [DirectoryVisibility(false, false)]
    public TextToken form2 => new TextToken(GetForm(2)?.Bezeichnung ?? naFormName);
    [Description("Beinhaltet den Namen des Formulars mit der angegebenen Nummer.")]
    [DirectoryVisibility(false, false)]
    public TextToken form3 => new TextToken(GetForm(3)?.Bezeichnung ?? naFormName);

    [Description("Beinhaltet den Namen des Formulars mit der angegebenen Nummer.")]
    [DirectoryVisibility(false, false)]
    public TextToken form4 => new TextToken(GetForm(4)?.Bezeichnung ?? naFormName);

    [Description("Beinhaltet den Namen des Formulars mit der angegebenen Nummer.")]
    [DirectoryVisibility(false, false)]
    public TextToken form5 => new TextToken(GetForm(5)?.Bezeichnung ?? naFormName);

    [Description("Beinhaltet den Namen des Formulars mit der angegebenen Nummer.")]
    [DirectoryVisibility(false, false)]
    public TextToken form6 => new TextToken(GetForm(6)?.Bezeichnung ?? naFormName);

    [Description("Beinhaltet den Namen des Formulars mit der angegebenen Nummer.")]
    [DirectoryVisibility(false, false)]
    public TextToken form7 => new TextToken(GetForm(7)?.Bezeichnung ?? naFormName);

    [Description("Beinhaltet den Namen des Formulars mit der angegebenen Nummer.")]
    [DirectoryVisibility(false, false)]
    public TextToken form8 => new TextToken(GetForm(8)?.Bezeichnung ?? naFormName);

    [Description("Beinhaltet den Namen des Formulars mit der angegebenen Nummer.")]
    [DirectoryVisibility(false, false)]
    public TextToken form9 => new TextToken(GetForm(9)?.Bezeichnung ?? naFormName);

    [Description("Beinhaltet den Namen des Formulars mit der angegebenen Nummer.")]
    [DirectoryVisibility(false, false)]
    public TextToken form10 => new TextToken(GetForm(10)?.Bezeichnung ?? naFormName);

    /// <summary>
    /// Maps the 1-based form number to a list index. With three forms, form3 reads index 2, while
    /// form4 sees Count 3 below 4 and gets null, which the form properties turn into n/a.
    /// </summary>
    private ProfilingTnFormulare? GetForm(int i)
    {
        if (Entry.FormulareTn.Count < i)
            return null;

        return Entry.FormulareTn[i - 1];
    }

    /// <summary>
    /// Throws unless the tokenizer suppresses exceptions, in which case the token prints nothing.
    /// </summary>
    public override string? ToString()
    {
        if (Tokenizer?.SuppressExceptions ?? false)
            return null;

        throw new ArgumentException($"Der ProfilingTn-Platzhalter muss erweitert werden, z.B. mit .Bezeichnung.");
    }
}
