/*
 * Resolves a record's reference number of a named kind and also offers every reference number kind
 * as a dynamic property. GetValue(Typ) trims the kind name and looks it up with ParseRefNrArt,
 * then takes the first loaded reference number that has that kind's ID. The kind list is loaded at
 * most once per instance by GetReferenzNrArten, which filters kinds by the token type in TToken.
 * The dynamic property methods share propsCache, which is built lazily from the same kind list.
 * Every error path returns null or an empty array when the tokenizer suppresses exceptions.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;

using Raldero.Types.Extensions;
using Raldero.Infrastructure;
using Raldero.Tokens.Interfaces;

namespace Raldero.Tokens.TokenModel;
[DataType("Referenznummer", "Referenznummern")]
public class ReferenznummernToken<TToken> : ReferenznummernToken, IDynamicTokenProperties
{
    public ReferenznummernToken(Tokenizer Tokenizer) : base(Tokenizer)
    { }

    /// <summary>
    /// Creates the token with the given reference numbers
    /// </summary>
    public ReferenznummernToken(Tokenizer Tokenizer, IEnumerable<Referenznummern> RefNr) : base(Tokenizer, RefNr)
    { }

    /// <summary>
    /// Gibt die Referenznummer des Kontaktes oder der Person als Zeichenfolge zurück.
    /// </summary>
    /// <returns>Die Kennung.</returns>
    public override object GetValue() => GetValue(null);

    public override TextToken GetValue(string Typ)
    {
        // Typ must not be null: the parameterless GetValue passes null, which is rejected here
        // unless the tokenizer suppresses exceptions.
        if (Typ == null)
        {
            if (Tokenizer?.SuppressExceptions == true)
                return null;
            throw new ArgumentNullException(nameof(Typ), $"Im Platzhalter '{PrimaryTokenname}' ist kein Referenznummerntyp angegeben.");
        }
        // Lookup happens before the loaded-data check, so an unknown kind is reported even when no
        // reference numbers were loaded.
        Referenznummerarten RefNrArt = ParseRefNrArt(Typ.Trim());

        if (RefNrArt == null) 
        {
            if (Tokenizer?.SuppressExceptions == true)
                return null;
            throw new ArgumentException($"Der Referenznummerntyp '{Typ}' ist im Platzhalter '{PrimaryTokenname}' nicht vorhanden.");
        }

        if (Referenznummern == null)
        {
            if(Tokenizer?.SuppressExceptions == true)
                return null;
            throw new ArgumentNullException("Die Referenznummern wurden nicht geladen.");
        }

        // A known kind with no number on the record is not an error; the TextToken then wraps
        // null.
        return new(Referenznummern.FirstOrDefault(x => x.ArtID == RefNrArt.ID)?.Wert);
    }

    /// <summary>
    /// The kind list is fetched only while ReferenzNrArten is null, so later calls reuse it. Both
    /// the input and each kind's Kurzname and Bezeichnung go through ShortTypeName and are compared
    /// ignoring case. The first kind matching either name wins.
    /// </summary>
    private Referenznummerarten ParseRefNrArt(string typ)
    {
        if (ReferenzNrArten == null)
            ReferenzNrArten = GetReferenzNrArten();

        typ = ShortTypeName(typ);
        return ReferenzNrArten?.FirstOrDefault(x => string.Compare(ShortTypeName(x.Kurzname), typ, StringComparison.OrdinalIgnoreCase) == 0 || string.Compare(ShortTypeName(x.Bezeichnung), typ, StringComparison.OrdinalIgnoreCase) == 0);
    }

    /// <summary>
    /// Opens its own data context and reads kinds without tracking, skipping deleted ones and
    /// keeping those of the current client or global ones. Each branch applies when TToken is the
    /// named token type or one of its base types. The checks run in order, so only the first match
    /// filters the query.
    /// </summary>
    private Referenznummerarten[] GetReferenzNrArten()
    {
        using var cdb = Raldero.Tokens.Tokenizer.NewDataContext();

        var refNrArten = cdb.Referenznummerarten.AsNoTracking().WhereNotDeleted().WhereOptionalClientOrGlobal(Raldero.Tokens.Tokenizer.ClientId, true);

        if (typeof(TToken).IsAssignableFrom(typeof(AufträgeToken)))
            refNrArten = refNrArten.Where(x => x.IstAuftrag);
        else if (typeof(TToken).IsAssignableFrom(typeof(FirmenTokenBase)))
            refNrArten = refNrArten.Where(x => x.IstFirma);
        else if (typeof(TToken).IsAssignableFrom(typeof(PersonenTokenBase)))
            refNrArten = refNrArten.Where(x => x.IstPerson);
        else if (typeof(TToken).IsAssignableFrom(typeof(AdresseToken)))
            refNrArten = refNrArten.Where(x => x.IstAdresse);
        else if (typeof(TToken).IsAssignableFrom(typeof(FinanzvorgangToken)))
            refNrArten = refNrArten.Where(x => x.IstRechnung);
        else
        {
            // The empty array is non-null, so it is cached and not fetched again; every kind
            // lookup then fails.
            if (Tokenizer.SuppressExceptions)
                return [];
            
            throw new NotSupportedException();

        }

        return refNrArten.ToArray();
    }

    public bool HasTokenProperty(string name) =>
        // dann suchen wir nach Eigenschaften
        (propsCache ?? (propsCache = GetTokenPropertiesCore())).Any(x => string.Compare(x.Item1, name, StringComparison.OrdinalIgnoreCase) == 0);

    /// <summary>
    /// SingleOrDefault throws if two kinds share a short name ignoring case; with no match the
    /// default tuple yields a null token.
    /// </summary>
    public DynamicPropertyToken GetTokenProperty(string name) =>
        (propsCache ?? (propsCache = GetTokenPropertiesCore())).SingleOrDefault(x => string.Compare(x.Item1, name, StringComparison.OrdinalIgnoreCase) == 0).Item2;


    public (string, DynamicPropertyToken)[] GetTokenProperties() => propsCache ?? (propsCache = GetTokenPropertiesCore());

    /// <summary>
    /// verwaltet den Speicher für die dynamische Erstellung von Eigenschaften
    /// </summary>
    private (string, DynamicPropertyToken)[] propsCache;

    /// <summary>
    /// erstellt alle verfügbaren dynamischen Eigenschaften
    /// </summary>
    private (string, DynamicPropertyToken)[] GetTokenPropertiesCore()
    {
        if (ReferenzNrArten == null)
            ReferenzNrArten = GetReferenzNrArten();

        // nur Token erstellen, wenn die Referenznummern verfügbar sind.
        return ReferenzNrArten?.Select(x =>
        {
            var i = Referenznummern?.FirstOrDefault(w => w.ArtID == x.ID);

            // One property per kind, even when the record has no number of that kind. The name is
            // the shortened Kurzname, and the description reads "Bezeichnung (Beschreibung)".
            return (ShortTypeName(x.Kurzname), (DynamicPropertyToken)new DynamicPropertyToken<TextToken>(new(i?.Wert), x.Bezeichnung + " (" + x.Beschreibung + ")"));
        }).ToArray();
    }
}
