/*
 * Finds tokens written as #Name.Part(param) in text, turns them into token objects, loads their
 * data and writes their values back into the text; it also builds a browsable directory of
 * available tokens. Text first passes through UpgradeTokens, which rewrites names with regex
 * pairs. DetermineTokens then maps each DetermineTokensRegEx match to an additional token or to a
 * root token type from TokenTypeDictionary, which is built once by reflection over TokenBase
 * subtypes. ReplaceTokens loads data per token from ContextIds, evaluates each occurrence, and the
 * synchronous overload splices the results back by match index. BeginCollection, Collect and
 * ExecuteCollection batch many texts into one pass by joining them with U+001F. Type caches, the
 * upgrade table and host callbacks such as NewDataContext are static and shared, while root token
 * instances and context ids belong to one Tokenizer.
 */
using Microsoft.EntityFrameworkCore;
using NLog;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Raldero.Tokens.Calc;
using Raldero.Tokens.Interfaces;
using Raldero.Tokens.TokenModel;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Raldero.Tokens;

public partial class Tokenizer
{
    /// <summary>
    /// Initial capacities for the directory dictionaries; ShowAllTokens chooses between the two.
    /// </summary>
    private const int EstimatedCountAllTokens = 200_000;
    private const int EstimatedCountBaseTokens = 25_000;

    /// <summary>
    /// Version handed to the built-in upgrade table when no upgrade callback supplies one.
    /// </summary>
    public static Version AppVersion;

    public static readonly Regex DetermineTokensRegEx;

    /// <summary>
    /// Looks up the named NLog logger on each access instead of storing it.
    /// </summary>
    internal static ILogger Log => LogManager.GetLogger("Tokenizer");

    /// <summary>
    /// Factory for database contexts used by EnsurePersonId and EnsureKontaktId. It must be
    /// assigned before a person or contact id has to be looked up, and each lookup disposes the
    /// context it gets.
    /// </summary>
    public static Func<QlDataContext> NewDataContext;

    /// <summary>
    /// Host callback that supplies token data by type; RequestExternTokenData passes this Tokenizer
    /// and the source token to it.
    /// </summary>
    public static Func<Tokenizer, Type, TokenBase, TokenBase> RequestTokenDataByType;

    public static Func<Tokenizer, string, object> RequestTokenData;

    /// <summary>
    /// Host callback returning the upgrade table. EnsureTokenUpgradeDictionary calls it once with 8
    /// and falls back to the built-in table when it is unset or returns null.
    /// </summary>
    public static Func<Tokenizer, int, Dictionary<string, string>> RequestTokenUpgradeDictionary;

    public bool SuppressExceptions;

    /// <summary>
    /// Forwards to the static callback, which must be assigned before any token asks for external
    /// data.
    /// </summary>
    internal TokenBase RequestExternTokenData(Type type, TokenBase SourceToken)
        => RequestTokenDataByType.Invoke(this, type, SourceToken);

    internal object RequestExternTokenData(string DataType)
        => RequestTokenData.Invoke(this, DataType);
    public bool IsInLlContext;

    public int[] CategoryIds { get; set; } = [];

    /// <summary>
    /// Total budget in milliseconds for one UpgradeTokens run; it is checked after each
    /// replacement.
    /// </summary>
    public static int TokenReplaceTimeOut = 10000; // ms

    /// <summary>
    /// Load keys for Mandant and Benutzer tokens, shared by all instances.
    /// </summary>
    public static int ClientId { get; set; } = 1;

    public static int UserId { get; set; } = 1;

    /// <summary>
    /// Set when metadata is built; DetermineTokens checks it before each run.
    /// </summary>
    private static bool IsInitialized;

    /// <summary>
    /// Maps a token name or alias to its type settings, compared by current culture ignoring case;
    /// filled by InitializeMetaData.
    /// </summary>
    internal static Dictionary<string, TokenSettings> TokenTypeDictionary;

    public static Filterfelder[] MerkmaleCache;

    public Dictionary<string, object> CustomPageCache { get; } = new Dictionary<string, object>();

    /// <summary>
    /// When set, an evaluation error shows up in the output as a warning text, instead of only
    /// being stored on the match.
    /// </summary>
    public bool ReportErrorInTokenValue = false;

    /// <summary>
    /// Root tokens created by this Tokenizer. They are kept across DetermineTokens calls, so a
    /// later occurrence with the same type and parameters reuses the instance along with its loaded
    /// data.
    /// </summary>
    private readonly List<KeyValuePair<Type, TokenBase>> RootTokenInstances = [];

    /// <summary>
    /// Per-match time limit for DetermineTokensRegEx. The static constructor reads it once, so
    /// later changes do not affect the compiled regex.
    /// </summary>
    public static TimeSpan TokenMatchTimeout = TimeSpan.FromSeconds(5);

    /// <summary>
    /// A match is '#', a name of word characters or hyphens, then any run of ".name" parts or
    /// parenthesised lists. A list holds plain text without parentheses, quotes or semicolons,
    /// quoted text in straight or typographic quotes, and semicolons. The atomic group stops
    /// backtracking inside the list. Nested parentheses end the match, so "#Person.Adresse(1).Ort"
    /// matches whole.
    /// </summary>
    public static string DetermineExpression =
 //#Token(parameter1; parameter2)
 @"#[\w-]+(?:\.[\w-]+|\((?>[^()""„“;]+|[""„“][^""„“]+[""„“]|;)*\))*";

    /// <summary>
    /// Captures each dotted level as a Level group; a level is a name followed by up to three
    /// parenthesised groups, where the conditional checks for '(' before it tries the group.
    /// </summary>
    public static string SplitExpression =
         @"(?<Level>[\w-]+(?:(?(?=\()\((\s*(?(?=[""„“])[""„“][^""„“]*[""„“]|[^()""„“]*)\s*[;]?\s*)+\)|)){0,3})[\.]?";

    /// <summary>
    /// Captures the parenthesised parameter group after an optional name as Param, with quoted
    /// sections kept intact.
    /// </summary>
    public static string SplitParamGroupExpression =
         @"[\w-]*(?<Param>\((?:\s*(?(?=[""„“])[""„“][^""„“]*[""„“]|[^()""„“]*)\s*[;]?\s*)+\))";

    /// <summary>
    /// Anchored split of up to three semicolon-separated parameters into P0, P1 and P2. A quoted
    /// parameter may contain semicolons: a;"b;c" gives P0 a and P1 "b;c" with its quotes.
    /// </summary>
    public static readonly string ParamRegExPattern = @"^\s*((?<P0>[""„“][^""„“]*[""„“]|[^;]*))(\s*[;]{1}\s*((?<P1>[""„“][^""„“]*[""„“]|[^;]*)))?(\s*[;]{1}\s*((?<P2>[""„“][^""„“]*[""„“]|[^;]*)))?\s*$";

    static Tokenizer()
    {
        // Built before the regex. Its instance constructor only logs and creates ContextIds, so it
        // does not need DetermineTokensRegEx, and static initializers such as DetermineExpression
        // have already run.
        TempTokenizer = new Tokenizer();
#pragma warning disable RS1035 // Die Symbol-APIs, die keine Analysefunktion unterstützen, nicht verwenden
        DetermineTokensRegEx = new(DetermineExpression, RegexOptions.IgnoreCase | RegexOptions.Compiled, TokenMatchTimeout);
#pragma warning restore RS1035 // Die Symbol-APIs, die keine Analysefunktion unterstützen, nicht verwenden
    }

    /// <summary>
    /// Every other constructor chains here, so ContextIds always starts empty. Since ContextIds has
    /// no setter, only constructors can replace the dictionary.
    /// </summary>
    public Tokenizer()
    {
        Log.Debug("Tokenizer constructed");
        ContextIds = new ContextIdDictionary();
    }

    /// <summary>
    /// Seeds the context with one id of any type, e.g. (42, ReferenceType.Person) gives {Person:
    /// 42}. Unlike the multi-id constructor, this keeps a zero Id.
    /// </summary>
    public Tokenizer(object Id, ReferenceType Type, Dictionary<string, TokenBase> AdditionalTokens = null)
        : this(AdditionalTokens)
    {
        ContextIds = new ContextIdDictionary { { Type, Id } };
    }

    /// <summary>
    /// Chains to the parameterless constructor first, so logging and an empty ContextIds happen
    /// before the tokens are stored.
    /// </summary>
    public Tokenizer(Dictionary<string, TokenBase> AdditionalTokens) : this()
    {
        this.AdditionalTokens = AdditionalTokens;
    }

    public Tokenizer(Dictionary<string, TokenBase> AdditionalTokens = null, int? PersonId = default, int? TeilnahmeId = default,
        int? MitgliedschaftId = default, int? KontaktId = default, int? AuftragId = default, int? AdresseId = default, int? BenutzerId = default,
        int? PraktikumId = default, int? VorgangId = default, int? VertragId = default, int? DokumentId = default) : this(AdditionalTokens)
    {
        // Each null argument becomes 0, and the loop below drops every entry holding the int 0, so
        // only supplied non-zero ids remain. Example: PersonId 5 with all others null leaves
        // {Person: 5}.
        ContextIds = new ContextIdDictionary {
            { ReferenceType.Person, PersonId ?? 0 },
            { ReferenceType.Teilnahme, TeilnahmeId ?? 0 },
            { ReferenceType.Mitgliedschaft, MitgliedschaftId ?? 0 },
            { ReferenceType.Kontakt, KontaktId ?? 0 },
            { ReferenceType.Auftrag, AuftragId ?? 0 },
            { ReferenceType.Adresse, AdresseId ?? 0 },
            { ReferenceType.Benutzer, BenutzerId ?? 0 },
            { ReferenceType.Praktikum, PraktikumId ?? 0 },
            { ReferenceType.Vorgang, VorgangId ?? 0 },
            { ReferenceType.Vertrag, VertragId ?? 0 },
            { ReferenceType.Dokument, DokumentId ?? 0 },
        };

        // remove null values
        foreach (var contextId in ContextIds.Where(x => x.Value is int == true && (int)x.Value == 0).ToArray())
        {
            // Entries are removed from a ToArray snapshot, so ContextIds can change while the loop
            // runs.
            ContextIds.Remove(contextId);
        }

    }

    /// <summary>
    /// Wraps a plain value in the matching token class; a TokenBase is passed through unchanged.
    /// The resulting type is logged on each call.
    /// </summary>
    public static TokenBase CreateToken(object Value, Type TypeIfNull = null)
    {
        var token = CreateTokenCore(Value, TypeIfNull);

        Log.Debug($"Token created: {token.GetType()}");

        return token;
    }

    /// <summary>
    /// For a null Value, TypeIfNull picks a sample value whose type chooses the token class, while
    /// the token still receives the null. Example: null with typeof(int) gives a
    /// ZahlToken&lt;int&gt; built from a null int?. A string or an unlisted type leaves the sample
    /// null and yields an empty TextToken.
    /// </summary>
    private static TokenBase CreateTokenCore(object? Value, Type TypeIfNull = null)
    {
        if (Value is TokenBase token)
        {
            return token;
        }

        object valueGetType = null;

        if (Value is null)
        {
            if (TypeIfNull == null)
            {
                valueGetType = Value;
            }
            else
            {
                if (TypeIfNull == typeof(bool))
                {
                    valueGetType = false;
                }
                else if (TypeIfNull == typeof(int))
                {
                    valueGetType = 0;
                }
                else if (TypeIfNull == typeof(float))
                {
                    valueGetType = 0F;
                }
                else if (TypeIfNull == typeof(double))
                {
                    valueGetType = 0D;
                }
                else if (TypeIfNull == typeof(decimal))
                {
                    valueGetType = 0M;
                }
                else if (TypeIfNull == typeof(long))
                {
                    valueGetType = 0L;
                }
                else if (TypeIfNull == typeof(string))
                {
                    valueGetType = null;
                }
                else if (TypeIfNull == typeof(DateTime))
                {
                    valueGetType = default(DateTime);
                }
                else if (TypeIfNull == typeof(ZeitraumType))
                {
                    valueGetType = new ZeitraumType();
                }
                else if (TypeIfNull == typeof(RelativerZeitraumType))
                {
                    valueGetType = new RelativerZeitraumType();
                }
            }
        }

        // Switches on the sample when one was picked, otherwise on the real value.
        switch (valueGetType ?? Value)
        {
            case bool:
                return new BoolToken(Value as bool?);
            case int:
                return new ZahlToken<int>(Value as int?);
            case float:
                return new ZahlToken<float>(Value as float?);
            case double:
                return new ZahlToken<double>(Value as double?);
            case decimal:
                return new ZahlToken<decimal>(Value as decimal?);
            case long:
                return new ZahlToken<long>(Value as long?);
            case string value:
                return new TextToken(value);
            case DateTime value:
                DateTime? date = Value as DateTime?;
                // Format choice: a real date with a non-midnight time gives "g", a real date at
                // midnight gives "d", and anything on DateTime.MinValue gives "t". A null DateTime
                // with TypeIfNull DateTime switches on default(DateTime), so it gets "t" and a
                // null date.
                return new DatumToken(date, date.GetValueOrDefault().Date != DateTime.MinValue && value.TimeOfDay != TimeSpan.Zero ? "g" : value.Date != DateTime.MinValue ? "d" : "t");
            case ZeitraumType value:
                return new ZeitraumToken(value);
            case RelativerZeitraumType value:
                return new RelativerZeitraumToken(value);
            // Reached only when both Value and the sample are null.
            case null:
                return new TextToken(string.Empty);
            default:
                // Any other type is rendered through its ToString.
                return new TextToken(Value?.ToString());
        }
    }

    /// <summary>
    /// The Conditional attribute removes calls to this method outside DEBUG builds. Each ??= fills
    /// a static callback only when none is assigned, so host callbacks are kept; the data callback
    /// knows two fixed names and throws for any other.
    /// </summary>
    [Conditional("DEBUG")]
    private void CreateTestDataContext()
    {
        Log.Debug("Create Test data");
        NewDataContext ??= new Func<QlDataContext>(() =>
        {
            var context = new QlDataContext();

            return context;
        });
        RequestTokenDataByType ??= new Func<Tokenizer, Type, TokenBase, TokenBase>((_, _, param1) =>
        {
            return new TextToken($"TEST-Daten von '{param1}'");
        });
        RequestTokenData ??= new Func<Tokenizer, string, object>((_, type) => type switch
        {
            "SD.Gruppen" => new[]{ "Gruppe 1", "Gruppe 2" },
            "Tn.Gruppen" => new[]{ "TnGruppe 1", "TnGruppe 2" },
            _ => throw new NotImplementedException($"Der Datentyp '{type}' wurde nicht implementiert."),
        });
    }

    /// <summary>
    /// Id per ReferenceType used as the key for loading token data; LoadTokenDataAsync reads it and
    /// may add derived Person and Kontakt ids.
    /// </summary>
    public ContextIdDictionary ContextIds { get; }

    /// <summary>
    /// Caller-supplied named tokens, which DetermineTokens checks by prefix before root types. The
    /// three-argument ReplaceTokens replaces this when it gets a non-null dictionary, and that
    /// value stays for later calls.
    /// </summary>
    public Dictionary<string, TokenBase> AdditionalTokens { get; set; }

    /// <summary>
    /// Fills the static table once per process: from the host callback first, then from the
    /// built-in table for AppVersion with a warning. Later calls return at once, so the first
    /// Tokenizer that upgrades text fixes the table for every instance.
    /// </summary>
    private void EnsureTokenUpgradeDictionary()
    {
        if (TokenUpgradeDictionary != null)
        {
            return;
        }

        if (RequestTokenUpgradeDictionary != null)
        {
            TokenUpgradeDictionary = RequestTokenUpgradeDictionary.Invoke(this, 8);
        }

        if (TokenUpgradeDictionary == null)
        {
            Log.Warn("Upgrade of dictionary not successfull. Use fallback.");

            TokenUpgradeDictionary = new Dictionary<string, string>(Raldero.Types.StaticData.TokenDictionary.ToDictionary(AppVersion));
        }
    }

    /// <summary>
    /// Keys are regular-expression patterns and values their replacement strings; UpgradeTokens
    /// applies them ignoring case.
    /// </summary>
    private static Dictionary<string, string> TokenUpgradeDictionary;

    /// <summary>
    /// Rewrites token names until no key matches any token. Each pass finds the first token that
    /// some key matches, runs that key's replacement over the whole text and starts scanning again.
    /// Replacements that recreate a matching token would never finish, so after TokenReplaceTimeOut
    /// ms (10000 by default) a TimeoutException ends the loop.
    /// </summary>
    private string UpgradeTokens(string source)
    {
        EnsureTokenUpgradeDictionary();

        string result = source;
        var stopwatch = new Stopwatch();
        stopwatch.Start();

        try
        {
            bool repeat;
            do
            {
                repeat = false;
                // Matches are recomputed on each pass because the last rewrite changed names and
                // positions.
                var matches = DetermineTokensRegEx.Matches(result);
                foreach (Match match in matches)
                {
                    foreach (var entry in TokenUpgradeDictionary)
                    {
                        // The key is tested on the single token first, so a key that matches only
                        // plain text never starts a pass. The replace then runs over the whole
                        // text.
                        var rnew = new Regex(entry.Key, RegexOptions.IgnoreCase);
                        if (rnew.IsMatch(match.Value))
                        {
                            var r = new Regex(entry.Key, RegexOptions.IgnoreCase);
                            result = r.Replace(result, entry.Value);

                            if (stopwatch.ElapsedMilliseconds > TokenReplaceTimeOut)
                            {
                                throw new TimeoutException("Timeout while upgrading tokens. Is there a infinity loop? Check the TokenUpgradeDictionary!");
                            }

                            // Requests another full scan; the two breaks leave both loops so the
                            // scan restarts on the rewritten text.
                            repeat = true;
                            break;
                        }
                    }

                    if (repeat)
                    {
                        break;
                    }
                }
            }
            while (repeat);
        }
        catch (RegexMatchTimeoutException ex)
        {
            // A timeout from DetermineTokensRegEx is logged and rethrown with a user-facing
            // message that includes the pattern and the analysed text; the original exception
            // stays as inner exception.
            Log.Error(ex);
            throw new Exception("Die Analyse des Textes dauert länger als erwartet. Überprüfen Sie insbesondere auf fehlerhaft verwendete Klammern.\n\nRegulärer Ausdruck:\n" + ex.Pattern + "\n\nAnalysierter Text:\n" + ex.Input, ex);
        }
        catch (Exception)
        {
            throw;
        }
        finally
        {
            stopwatch.Stop();
        }

        return result;
    }

    /// <summary>
    /// Maps each token occurrence to a token object and records the Match on it, so one object can
    /// own many occurrences; each object appears once in the result, in first-seen order.
    /// Occurrences whose root name is unknown or not a root token get no object and stay as text
    /// after replacement.
    /// </summary>
    public TokenBase[] DetermineTokens(string source)
    {
        Log.Debug("DetermineTokens");

        List<TokenBase> tokens = [];

        if (!IsInitialized)
        {
            InitializeMetaData();
        }

        var matches = DetermineTokensRegEx.Matches(source);
        foreach (Match match in matches)
        {
            string value = match.Value;
            string TokenName = value.TrimStart('#');

            string[] tokenHierarchy = TokenBase.SplitToken(TokenName);

            string rootTokenPart = TokenBase.GetUnparametrizedTokenPart(tokenHierarchy.First());

            // The parameters of the first part, together with the type, decide whether an existing
            // root instance can be reused.
            string[] RootTokenParameter = TokenBase.GetParameterTokenPart(tokenHierarchy.First());

            bool isAdditionalToken = false;

            // When an additional-token key equals a leading part of the token hierarchy, the match is
            // handled only as an additional token. A root token with the same name is then not
            // resolved for this match.
            if (AdditionalTokens != null
              && AdditionalTokens.Keys.Any(x => TokenName.StartsWith(x))
                )
            {
                // Tries longer and longer prefixes of the hierarchy; the first hit wins. lastPart
                // keeps parameters on every part, while preTokenName strips them from the final
                // part only. Example with key "Foo.Bar" and token "#Foo.Bar(x)": i=0 misses "Foo";
                // i=1 misses "Foo.Bar(x)", then hits "Foo.Bar".
                for (int i = 0; i < tokenHierarchy.Length; i++)
                {
                    string lastPart = string.Join(".", tokenHierarchy[..(i + 1)]);

                    var preTokenName = string.Join(".", tokenHierarchy[..i]);
                    if (!string.IsNullOrEmpty(preTokenName))
                    {
                        preTokenName += ".";
                    }
                    if (i == tokenHierarchy.Length - 1)
                    {
                        preTokenName += TokenBase.GetUnparametrizedTokenPart(tokenHierarchy[^1]);
                    }
                    else
                    {
                        preTokenName += tokenHierarchy[i];
                    }

                    if (AdditionalTokens.TryGetValue(lastPart, out var addToken) || AdditionalTokens.TryGetValue(preTokenName, out addToken))
                    {
                        isAdditionalToken = true;
                        addToken.IsAdditionalToken = true;
                        // Records the key that matched, preferring the parametrised form when both
                        // keys exist.
                        addToken.AdditionalTokenName = AdditionalTokens.ContainsKey(lastPart) ? lastPart : preTokenName;
                        // Additional tokens live across calls, so the first time one is added in
                        // this call, matches left from earlier calls are cleared.
                        if (!tokens.Any(x => x == addToken))
                        {
                            addToken.TokenMatches.Clear();
                            tokens.Add(addToken);
                        }
                        addToken.TokenMatches.AddLast(new TokenMatch(match));

                        break;
                    }
                }
            }
            if (!isAdditionalToken)
            {
                // The lookup ignores case, so #person finds Person; a name that resolves to a
                // non-root token is skipped.
                if (TokenTypeDictionary.TryGetValue(rootTokenPart, out var tokenSettings) && tokenSettings.IsRoot)
                {
                    TokenBase target;
                    // Input tokens are never shared: each occurrence gets a new instance, even
                    // when the parameters are the same.
                    bool isInputToken = tokenSettings.Type == typeof(EingabeToken);

                    // Reuse within this call: an occurrence with the same type and parameter
                    // sequence joins the existing object.
                    if (!isInputToken && tokens.Any(x => x.GetType() == tokenSettings.Type && x.Parameter.SequenceEqual(RootTokenParameter)))
                    {
                        target = tokens.Single(x => x.GetType() == tokenSettings.Type && x.Parameter.SequenceEqual(RootTokenParameter));
                    }
                    else if (!isInputToken && RootTokenInstances.Any(x => x.Key == tokenSettings.Type && x.Value.Parameter.SequenceEqual(RootTokenParameter)))
                    {
                        // Reuse across calls: the stored instance keeps its loaded data, but its
                        // old matches are cleared before it joins the result.
                        var instance = RootTokenInstances.Single(x => x.Key == tokenSettings.Type && x.Value.Parameter.SequenceEqual(RootTokenParameter));

                        instance.Value.TokenMatches.Clear();
                        target = instance.Value;
                        tokens.Add(target);
                    }
                    else
                    {
                        // A new root token gets this Tokenizer through its constructor and is
                        // stored for later calls. Its parameters are set before
                        // InitializeParameter runs, so that method can read them.
                        target = (TokenBase)Activator.CreateInstance(tokenSettings.Type, this);
                        if (target is not null)
                        {
                            RootTokenInstances.Add(new KeyValuePair<Type, TokenBase>(tokenSettings.Type, target));
                            target.Parameter = RootTokenParameter;
                            target.InitializeParameter();
                            tokens.Add(target);
                        }
                        else
                        {
                            throw new NullReferenceException($"Could not create an instance from token type '{tokenSettings.Type}'");
                        }
                    }

                    // The stored Match keeps its Index in source; the synchronous ReplaceTokens
                    // finds the occurrence again by that index.
                    target.TokenMatches.AddLast(new TokenMatch(match));
                }
            }
        }
        return tokens.ToArray();
    }

    /// <summary>
    /// Uses the current AdditionalTokens and no extra context ids.
    /// </summary>
    public async Task<string> ReplaceTokens(string Source)
    {
        return await ReplaceTokens(Source, null, null);
    }

    public async Task<string> ReplaceTokens(string Source, Dictionary<string, TokenBase> additionalTokens)
    {
        return await ReplaceTokens(Source, null, additionalTokens);
    }

    /// <summary>
    /// Full pipeline: upgrade names, find tokens, load each token's data once, evaluate each
    /// occurrence, then splice the values in. Evaluation errors do not escape: each is stored on
    /// its TokenMatch and, if ReportErrorInTokenValue is set, written as "WRN: " plus the innermost
    /// message.
    /// </summary>
    public async Task<string> ReplaceTokens(string Source, ContextIdDictionary AdditionalContextIds = null, Dictionary<string, TokenBase> AdditionalTokens = null)
    {
        if (AdditionalTokens != null)
        {
            this.AdditionalTokens = AdditionalTokens;
        }

        // The upgraded text is used from here on, so the match indexes found below line up with
        // the text given to the final replace.
        Source = this.UpgradeTokens(Source);

        var tokens = this.DetermineTokens(Source);
        foreach (TokenBase token in tokens)
        {
            Log.Debug($"TOKEN: {token.GetType()}");

            // Data is loaded before any occurrence is evaluated; LoadTokenDataAsync skips the load
            // when the key equals the last one loaded.
            if (token.SupportsLoadData)
            {
                await LoadTokenDataAsync(token, AdditionalContextIds);
            }

            foreach (var match in token.TokenMatches)
            {
                Log.Debug($"TOKEN-MATCH: {match.Match}");

                try
                {
                    // Tokens from AdditionalTokens may have no Tokenizer; one is assigned only
                    // when it is missing.
                    token.Tokenizer ??= this;

                    object value = await token.EvaluateValue(match.Match);
                    if (value is string result)
                    {
                        // Match.Result expands substitution patterns such as $0 in the returned
                        // string against this occurrence. Results that are not strings leave Value
                        // unset.
                        match.Value = match.Match.Result(result);
                        Log.Debug($"TOKENRESULT: {match.Match} => {match.Value}");
                    }
                }
                catch (Exception ex)
                {
                    match.Exception = ex;
                    if (ReportErrorInTokenValue)
                    {
                        match.Value = "WRN: " + ex.GetLastInnerException().Message;
                    }
                }
            }
        }

        // Kept so callers can inspect matches and stored exceptions after the call.
        this.ReplacedTokens = tokens;

        return this.ReplaceTokens(Source, tokens);
    }

    public IEnumerable<TokenBase> ReplacedTokens;

    /// <summary>
    /// Pending texts and callbacks of the current collection. It is null outside a collection,
    /// which is how Collect detects a missing BeginCollection.
    /// </summary>
    private List<(string Text, Action<string, string> ReturnValueAction)> CacheCollection;

    /// <summary>
    /// Starts a new batch; calling it again discards any texts collected so far.
    /// </summary>
    public void BeginCollection()
    {
        CacheCollection = new List<(string Text, Action<string, string> ReturnValueAction)>();
    }

    public void Collect(string Text, Action<string> ReturnValueAction)
    {
        // Adapter for callers that need only the replaced text, not the source.
        Collect(Text, (result, _) => ReturnValueAction.Invoke(result));
    }

    public void Collect(string Text, Action<string, string> ReturnValueAction)
    {
        if (CacheCollection == null)
        {
            throw new InvalidOperationException($"Call {nameof(BeginCollection)}() first.");
        }

        // Texts are upgraded when collected, so the source later passed to the callback is already
        // in upgraded form. null is stored as empty, so each entry keeps its own slot in the
        // joined text.
        var text = Text is null ? string.Empty : UpgradeTokens(Text);

        CacheCollection.Add((text, ReturnValueAction));
    }

    /// <summary>
    /// Collects text without a callback. It still takes part in replacement, and
    /// ExecuteCollection's ?.Invoke skips it.
    /// </summary>
    public void Collect(string Text)
    {
        if (CacheCollection == null)
        {
            throw new InvalidOperationException($"Call {nameof(BeginCollection)}() first.");
        }

        var text = Text is null ? string.Empty : UpgradeTokens(Text);

        CacheCollection.Add((text, null));
    }

    /// <summary>
    /// Shared instance passed to token constructors in InitializeMetaData, so metadata instances do
    /// not bind to any caller's context.
    /// </summary>
    private static readonly Tokenizer TempTokenizer;

    /// <summary>
    /// Ends the collection without evaluating anything: the texts are joined with U+001F and only
    /// DetermineTokens runs. The returned tokens carry matches that point into the joined text, and
    /// the callbacks are dropped.
    /// </summary>
    public IEnumerable<TokenBase> GetTokenCollection()
    {
        char Delimiter = (char)0x1F;
        var collectedText = string.Join(Delimiter.ToString(), CacheCollection.Select(x => x.Text ?? string.Empty));
        CacheCollection.Clear();
        CacheCollection = null;

        var collectedTokens = DetermineTokens(collectedText);

        return collectedTokens;
    }

    /// <summary>
    /// Lists the ReferenceType of each nested token reached from the matched paths, duplicates
    /// included. Example: the occurrence "#Person.Adresse.Ort" drops its root part and walks
    /// "Adresse.Ort" starting at the root token's type.
    /// </summary>
    public IEnumerable<ReferenceType> GetCollectedTokenKeyTypes(IEnumerable<TokenBase> MatchedRootTokens)
    {
        var result = new List<ReferenceType>();

        foreach (var token in MatchedRootTokens)
        {
            // Distinct texts keep the same path from being walked twice for one token.
            var uniqMatches = token.TokenMatches
                .Select(x => x.Match.Value)
                .Distinct();

            foreach (var match in uniqMatches)
            {
                this.DetermineSpecificTokenType(result, token,
                    string.Join(".", TokenBase.SplitToken(match.TrimStart('#')).Skip(1)));
            }
        }

        return result;
    }

    /// <summary>
    /// Resolves the first path part, without parameters, as a public property declared directly on
    /// Token's type, ignoring case. It adds the PrimaryKeyType of a new instance of that property's
    /// type, then recurses on the rest of the path. Inherited properties, abstract types and
    /// non-token types end the walk without error.
    /// </summary>
    private void DetermineSpecificTokenType(List<ReferenceType> TokenTypes, TokenBase Token, string TokenPart)
    {
        var parts = TokenPart.Split('.');

        var tokenName = TokenBase.GetUnparametrizedTokenPart(parts.FirstOrDefault());

        if (!string.IsNullOrEmpty(tokenName))
        {
            var prop = Token.GetType().GetProperty(tokenName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);

            if (prop != null)
            {
                var propType = prop.PropertyType;

                if (!propType.IsAbstract)
                {
                    TokenBase instance = null;

                    // Types with a Tokenizer constructor receive the owning token's Tokenizer;
                    // other types need a parameterless constructor.
                    var constructor = propType.GetConstructor(new Type[] { typeof(Tokenizer) });
                    if (constructor != null)
                    {
                        instance = Activator.CreateInstance(propType, Token.Tokenizer) as TokenBase;
                    }
                    else
                    {
                        instance = Activator.CreateInstance(propType) as TokenBase;
                    }

                    if (instance != null)
                    {
                        TokenTypes.Add(instance.PrimaryKeyType);

                        if (parts.Length > 1)
                        {
                            var prefix = tokenName + ".";
                            // Replace removes each occurrence of "name." from the path, e.g.
                            // "Adresse.Ort" with prefix "Adresse." becomes "Ort".
                            this.DetermineSpecificTokenType(TokenTypes, instance, TokenPart.Replace(prefix, string.Empty));
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Replaces all collected texts in one ReplaceTokens call, gives each callback its result and
    /// source, then ends the collection; BeginCollection must come first. Entries are sorted by dot
    /// count, then by length, both descending, so callbacks run in that order: "#A.B.C" comes
    /// before "#A.B", which comes before "plain".
    /// </summary>
    public async Task ExecuteCollection(Dictionary<string, TokenBase> AdditionalTokens = null)
    {
        var SortedCollection = CacheCollection
            .OrderByDescending(x => x.Text.Count(s => s == '.'))
            .ThenByDescending(y => y.Text.Length)
            .ToArray();

        // Trennzeichen: Informationstrennzeichen 1 (Unit separator) (U+001F)

        char Delimiter = (char)0x1F;
        var sourceTexts = SortedCollection.Select(x => x.Text ?? string.Empty).ToArray();
        // Splitting relies on no token value containing U+001F; one extra separator would shift
        // each later result to the wrong callback.
        string Text = string.Join(Delimiter.ToString(), sourceTexts);

        // A dictionary given here also becomes this instance's AdditionalTokens through the called
        // overload.
        var replaced = await ReplaceTokens(Text, AdditionalTokens ?? this.AdditionalTokens);

        Text = replaced;

        var mergedresult = Text.Split(Delimiter);

        for (int k = 0; k < SortedCollection.Length; k++)
        {
            SortedCollection[k].ReturnValueAction?.Invoke(mergedresult[k], sourceTexts[k]);
        }

        CacheCollection.Clear();
        CacheCollection = null;
    }

    /// <summary>
    /// Joins with U+001E, a different separator from the U+001F used by collections, so a
    /// summarized text can pass through ExecuteCollection and be split later. null becomes empty
    /// and keeps its slot: Summarize("a", null, "b") separates into three parts.
    /// </summary>
    public static string Summarize(params string[] Texts)
    {
        char delimiter = (char)0x1E;
        return string.Join(delimiter.ToString(), Texts.Select(x => x ?? string.Empty));
    }

    /// <summary>
    /// Inverse of Summarize; text without U+001E comes back as a one-element array.
    /// </summary>
    public static string[] Separate(string SummarizedTexts)
    {
        char delimiter = (char)0x1E;
        return SummarizedTexts.Split(delimiter);
    }

    /// <summary>
    /// Derives missing Person and Kontakt ids, chooses the load key for the token, and calls
    /// LoadData when that key differs from the last one used. A derived id is added to ContextIds
    /// only when the type is absent, so existing ids are never replaced.
    /// </summary>
    public async Task<TokenBase> LoadTokenDataAsync(TokenBase token, ContextIdDictionary AdditionalContextIds = null)
    {
        if (token.PrimaryKeyType == ReferenceType.Person || token.PrimaryKeyType == ReferenceType.Teilnahme || token.PrimaryKeyType == ReferenceType.Mitgliedschaft)
        {
            // Person, Teilnahme and Mitgliedschaft tokens all need a person id, which can be
            // looked up from a Teilnahme or Mitgliedschaft id.
            var personId = await EnsurePersonId(AdditionalContextIds?.GetIntValue(ReferenceType.Person), AdditionalContextIds?.GetIntValue(ReferenceType.Teilnahme), AdditionalContextIds?.GetIntValue(ReferenceType.Mitgliedschaft));

            if (personId.HasValue && !ContextIds.ContainsKey(ReferenceType.Person))
            {
                ContextIds.Add(ReferenceType.Person, personId.Value);
            }
        }

        // A Mitgliedschaft token passes through both branches, so it gets a person id and a
        // company contact id.
        if (token.PrimaryKeyType == ReferenceType.Kontakt || token.PrimaryKeyType == ReferenceType.Mitgliedschaft)
        {
            var kontaktId = await EnsureKontaktId(AdditionalContextIds?.GetIntValue(ReferenceType.Kontakt), AdditionalContextIds?.GetIntValue(ReferenceType.Mitgliedschaft));

            if (kontaktId.HasValue && !ContextIds.ContainsKey(ReferenceType.Kontakt))
            {
                ContextIds.Add(ReferenceType.Kontakt, kontaktId.Value);
            }
        }

        if (token.SupportsLoadData)
        {
            // Mandant and Benutzer tokens always load with the static ClientId and UserId. Other
            // tokens use the id for their PrimaryKeyType and prefer AdditionalContextIds whenever
            // it yields a non-null value.
            object Key = token switch
            {
                MandantToken => Tokenizer.ClientId,
                BenutzerToken => Tokenizer.UserId,
                _ => AdditionalContextIds?[token.PrimaryKeyType] ?? ContextIds[token.PrimaryKeyType],
            };
            // A Ressource token with no Ressource id falls back to the person id; a RessourceToken
            // is then switched to ReferenceType.Person.
            if (token is not MandantToken and not BenutzerToken && token.PrimaryKeyType == ReferenceType.Ressource)
            {
                if (!ContextIds.ContainsKey(ReferenceType.Ressource))
                {
                    Key = AdditionalContextIds?[ReferenceType.Person] ?? ContextIds[ReferenceType.Person];
                    if (token is RessourceToken rt)
                    {
                        rt.PrimaryKeyType = ReferenceType.Person;
                    }
                }
                else
                {
                    Key = ContextIds[ReferenceType.Ressource];
                }
            }

            // When no context gives a key, the token's own PrimaryKey is used; with no key at all,
            // loading is skipped.
            Key ??= token.PrimaryKey;

            // LastLoadDataExecuteKey is set only after LoadData completes, so a load that throws
            // runs again on the next call.
            if (Key is not null && token.LastLoadDataExecuteKey != Key)
            {
                await token.LoadData(Key);
                token.LastLoadDataExecuteKey = Key;
            }
        }

        return token;
    }

    /// <summary>
    /// The result comes from, in order: the argument, ContextIds, the participant of the Teilnahme
    /// id, then the member person of the Mitgliedschaft id. Each lookup opens its own context from
    /// NewDataContext. If no row matches, SingleOrDefaultAsync returns the column's default.
    /// </summary>
    private async Task<int?> EnsurePersonId(int? PersonId, int? TeilnahmeId, int? MitgliedschaftId)
    {
        // Context values must be ints here; the cast fails for any other stored type.
        PersonId ??= ContextIds.ContainsKey(ReferenceType.Person) ? (int?)ContextIds[ReferenceType.Person] : null;
        TeilnahmeId ??= ContextIds.ContainsKey(ReferenceType.Teilnahme) ? (int?)ContextIds[ReferenceType.Teilnahme] : null;
        MitgliedschaftId ??= ContextIds.ContainsKey(ReferenceType.Mitgliedschaft) ? (int?)ContextIds[ReferenceType.Mitgliedschaft] : null;

        if (!PersonId.HasValue && TeilnahmeId.HasValue)
        {
            await using var db = NewDataContext();
            PersonId = await db.Teilnahmeverlauf
                .OfType<Teilnahmeverlauf>()
                .Where(x => x.ID == TeilnahmeId.Value)
                .Select(x => x.TeilnehmerID)
                .SingleOrDefaultAsync();
        }

        if (!PersonId.HasValue && MitgliedschaftId.HasValue)
        {
            await using var db = NewDataContext();
            PersonId = await db.Mitgliedschaften
                .OfType<Mitgliedschaften>()
                .Where(x => x.ID == MitgliedschaftId.Value)
                .Select(x => x.MitgliedPersonID)
                .SingleOrDefaultAsync();
        }

        return PersonId;
    }

    /// <summary>
    /// Same order for the company contact, but SingleAsync throws when the Mitgliedschaft id has no
    /// row.
    /// </summary>
    private async Task<int?> EnsureKontaktId(int? KontaktId, int? MitgliedschaftId)
    {
        KontaktId ??= ContextIds.ContainsKey(ReferenceType.Kontakt) ? (int?)ContextIds[ReferenceType.Kontakt] : null;

        MitgliedschaftId ??= ContextIds.ContainsKey(ReferenceType.Mitgliedschaft) ? (int?)ContextIds[ReferenceType.Mitgliedschaft] : null;

        if (!KontaktId.HasValue && MitgliedschaftId.HasValue)
        {
            await using var db = NewDataContext();
            KontaktId = await db.Mitgliedschaften
                .OfType<Mitgliedschaften>()
                .Where(x => x.ID == MitgliedschaftId.Value)
                .Select(x => x.MitgliedFirmaID)
                .SingleAsync();
        }

        return KontaktId;
    }

    /// <summary>
    /// Splices values into Source by pairing each regex occurrence with the TokenMatch that has the
    /// same Index. Source must be the exact text the tokens were determined from, or the indexes do
    /// not line up. Occurrences without a TokenMatch keep their text.
    /// </summary>
    public string ReplaceTokens(string Source, IEnumerable<TokenBase> Tokens)
    {
        var MatchList = Tokens.SelectMany(x => x.TokenMatches);

        return DetermineTokensRegEx.Replace(Source, delegate (Match CurrentMatch)
        {
            var count = MatchList
                .Where(t => t.Match.Index == CurrentMatch.Index)
                .ToArray();

            // Two entries at one index mean one Match was recorded by more than one token; the
            // evaluator then returns null instead of picking one.
            if (count.Length > 1)
            {
                return null;
            }

            // Die SingleOrDefault ist notwendig, da es Fälle gibt, wo mehrere Token mit identischem Match verwendet werden sollen.
            // Beispiel: #Person.Telefon.Adresse.Ort UND #Person.Email.Adresse.Ort
            var token = count.SingleOrDefault(t => t.Match.Index == CurrentMatch.Index);
            if (token != null)
            {
                return token.Value;
            }
            else
            {
                return CurrentMatch.Value;
            }
        });
    }

    /// <summary>
    /// Builds TokenTypeDictionary once. Each concrete TokenBase type except open generics and the
    /// two data-table types is instantiated, and its primary name and each alias map to its
    /// settings. Dictionary.Add throws on a duplicate name or alias, compared ignoring case.
    /// </summary>
    private static void InitializeMetaData()
    {
        Log.Debug("InitializeMetaData");

        IsInitialized = true;
        var type = typeof(TokenBase);
        var derivedTypes = GetNonAbstractDerivedTypes(type, false);
        Log.Debug($"Derived types: {derivedTypes.Length}");
        TokenTypeDictionary = new Dictionary<string, TokenSettings>(derivedTypes.Length, StringComparer.CurrentCultureIgnoreCase);
        foreach (var derivedType in derivedTypes)
        {
            if (!derivedType.ContainsGenericParameters && derivedType != typeof(DataTableToken) && derivedType != typeof(DataTableRowToken))
            {
                Log.Debug($"Activating type {derivedType}");
                TokenBase instance;
                // Primitive tokens are built without arguments; all others get TempTokenizer.
                if (derivedType.IsSubclassOf(typeof(PrimitiveTokenBase)))
                {
                    instance = (PrimitiveTokenBase)Activator.CreateInstance(derivedType);
                }
                else
                {
                    instance = (TokenBase)Activator.CreateInstance(derivedType, TempTokenizer);
                }
                AddToDictionary(instance, instance.PrimaryTokenname, derivedType, false);

                if (instance.AliasTokennames != null)
                {
                    foreach (var alias in instance.AliasTokennames)
                    {
                        AddToDictionary(instance, alias, derivedType, true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds one entry for a name. A type that implements IStringParameter1&lt;&gt;, 2&lt;&gt; or
    /// 3&lt;&gt; is marked as a token function, with the type arguments of the first such interface
    /// as its parameter types.
    /// </summary>
    private static void AddToDictionary(TokenBase Instance, string key, Type type, bool IsAlias)
    {
        var interfaces = type.GetInterfaces();
        var tokenFunctionParamTypes = interfaces.FirstOrDefault(x => x.IsGenericType &&
            (x.GetGenericTypeDefinition() == typeof(IStringParameter1<>) || x.GetGenericTypeDefinition() == typeof(IStringParameter2<>) || x.GetGenericTypeDefinition() == typeof(IStringParameter3<>)))?
            .GenericTypeArguments;

        TokenTypeDictionary.Add(key, new TokenSettings
        {
            Tokenname = key,
            PrimaryTokenname = Instance.PrimaryTokenname,
            PrimaryKeyType = Instance.PrimaryKeyType,
            SupportsLoadData = Instance.SupportsLoadData,
            Type = type,
            IsAlias = IsAlias,
            IsRoot = Instance.IsRootToken,
            IsTokenFunction = tokenFunctionParamTypes is not null,
            TokenFunctionParamTypes = tokenFunctionParamTypes,
            IsTokenProperty = type.IsSubclassOf(typeof(PrimitiveTokenBase)),
        });
    }

    /// <summary>
    /// Runs the synchronous listing on a thread-pool thread.
    /// </summary>
    public Task<Dictionary<string, TokenDisplayModel>> DetermineAvailableDisplayTokensAsync(bool ShowObsoleteTokens, bool ShowAllTokens, bool ShowDefaultTokens)
    {
        return Task.Run(() =>
        {
            return DetermineAvailableDisplayTokens(ShowObsoleteTokens, ShowAllTokens, ShowDefaultTokens);
        });
    }

    /// <summary>
    /// Builds the token directory: each concrete non-primitive root token starts as "#Name", and
    /// CreateDisplayToken walks its properties recursively, keyed by full path. The instance and
    /// model caches exist only during this call and are cleared at its end.
    /// </summary>
    public Dictionary<string, TokenDisplayModel> DetermineAvailableDisplayTokens(bool ShowObsoleteTokens, bool ShowAllTokens, bool ShowDefaultTokens)
    {
        TypeInstanceMapping = new Dictionary<Type, TokenBase>(ShowAllTokens ? EstimatedCountAllTokens : EstimatedCountBaseTokens);
        TypeModelMapping = new Dictionary<Type, TokenDisplayModel[]>(ShowAllTokens ? EstimatedCountAllTokens : EstimatedCountBaseTokens);

        var results = new Dictionary<string, TokenDisplayModel>(ShowAllTokens ? EstimatedCountAllTokens : EstimatedCountBaseTokens);
        var baseType = typeof(TokenBase);
        var derivedTypes = GetNonAbstractDerivedTypes(baseType, true);

        foreach (var derivedType in derivedTypes)
        {
            if (!derivedType.IsSubclassOf(typeof(PrimitiveTokenBase)) && derivedType != typeof(DataTableToken) && derivedType != typeof(DataTableRowToken))
            {
                var instance = GetTokenBaseInstance(derivedType);

                if (instance.IsRootToken)
                {
                    CreateDisplayToken(instance, [], $"#{instance.PrimaryTokenname}", $"#{instance.PrimaryTokenname}", true, results, ShowObsoleteTokens, ShowAllTokens, ShowDefaultTokens, false);
                }
            }
        }
        TypeInstanceMapping.Clear();
        TypeInstanceMapping = null;
        TypeModelMapping.Clear();
        TypeModelMapping = null;

        return results;
    }

    /// <summary>
    /// Adds Instance and its described properties to ResultList, then recurses into properties
    /// whose types are tokens. ParentTokenTypes is the chain of types above Instance; a type
    /// already in the chain is not expanded again, which ends cycles. TokenName is the last path
    /// part and CombinedTokenName the full path.
    /// </summary>
    private void CreateDisplayToken(TokenBase Instance, Type[] ParentTokenTypes, string TokenName, string CombinedTokenName, bool AddWithoutProperties, Dictionary<string, TokenDisplayModel> ResultList, bool ShowObsoleteTokens,
        bool ShowAllTokens, bool ShowDefaultTokens, bool isListItem)
    {
        ArgumentNullException.ThrowIfNull(Instance, nameof(Instance));
        ArgumentNullException.ThrowIfNull(ParentTokenTypes, nameof(ParentTokenTypes));

        var objecttype = Instance.GetType();
        var flags = BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public;

        PropertyInfo[] allProperties = objecttype.GetProperties(flags);
        PropertyInfo[] baseProperties = objecttype.GetProperties(flags | BindingFlags.DeclaredOnly);
        // Inherited public properties (all minus declared) come before the declared ones in
        // allDisplayProperties.
        var properties = allProperties.Except(baseProperties);

        // Runtime properties from IDynamicTokenProperties are handled after the reflected ones.
        var tokenProperties = (Instance as IDynamicTokenProperties)?.GetTokenProperties() ?? [];

        var description = objecttype.GetCustomAttribute<DescriptionAttribute>()?.Description;

        var parentVisibleAttribute = objecttype.GetCustomAttribute<DirectoryVisibilityAttribute>();

        // The type's own visibility attribute can hide its whole subtree under this parent chain.
        var isParentVisible = GetIsPropertyVisible(parentVisibleAttribute, ParentTokenTypes, ShowAllTokens);

        if (!isParentVisible)
        {
            return;
        }

        if (AddWithoutProperties)
        {
            // The parent name is the path without its last part; a root entry, whose two names are
            // equal, has no parent.
            AddDisplayToken(CombinedTokenName == TokenName ? null : GetParentTokenName(TokenName, CombinedTokenName), objecttype.DeclaringType, TokenName, CombinedTokenName, description, description, objecttype, Instance, false, true, ResultList);
        }

        var allDisplayProperties = properties.Concat(baseProperties);

        // List tokens are detected by the interface-name prefix "IList". For non-list tokens with
        // a parameter interface, the properties of the parameter's element or token type are added
        // to the list.
        var implementsList = objecttype.GetInterfaces().Any(x => x.Name.StartsWith("IList"));
        var genericInterfaces = objecttype.GetInterfaces().Where(x => x.IsGenericType).ToArray();

        if (!implementsList && (genericInterfaces.Select(x => x.GetGenericTypeDefinition()).Any(x => ParamTypes.Contains(x))))
        {
            var baseGenericType = genericInterfaces.First(x => ParamTypes.Contains(x.GetGenericTypeDefinition()));

            if (objecttype.IsGenericType)
            {
                if (objecttype.GetGenericTypeDefinition() == typeof(ListToken<>) || objecttype.GetGenericTypeDefinition() == typeof(KeyListToken<>))
                {
                    var genericProps = DetermineGenericTypeInterfaceProperties(objecttype);
                    if (genericProps != null)
                    {
                        allDisplayProperties = allDisplayProperties.Concat(genericProps);
                    }
                }
            }

            var props = DetermineGenericTypeInterfaceProperties(baseGenericType.GenericTypeArguments?.FirstOrDefault());
            if (props != null)
            {
                allDisplayProperties = allDisplayProperties.Concat(props);
            }
        }

        var interfaceGenericPropsResult = DetermineGenericTypeProperties(objecttype);
        if (interfaceGenericPropsResult != null)
        {
            allDisplayProperties = allDisplayProperties.Concat(interfaceGenericPropsResult);
        }

        // Only the indexer "Item" and properties with a Description attribute appear in the
        // directory.
        allDisplayProperties = allDisplayProperties.Where(x => x.Name == "Item" || x.GetCustomAttribute<DescriptionAttribute>() != null).ToArray();

        foreach (var prop in allDisplayProperties)
        {
            var propType = prop.PropertyType;
            var containsOverriddenDescription = propType.GetProperties(flags).Any(x => x.GetCustomAttribute<DescriptionAttribute>() is not null);
            var genericTypeArgument = propType
                .GetInterfaces()
                .Where(x => x.IsGenericType)
                .Select(x => x.GetGenericTypeDefinition())
                .Where(x => ParamTypes.Contains(x))
                .ToArray();

            string parameterNames = string.Empty;

            // A required parameter interface adds a placeholder to the shown name. Optional
            // parameters, primitive tokens and property types with their own Descriptions get
            // none.
            if (genericTypeArgument != null && !containsOverriddenDescription && propType.BaseType != typeof(PrimitiveTokenBase))
            {
                if (genericTypeArgument.Contains(typeof(IStringParameter1<>)) && !genericTypeArgument.Contains(typeof(IOptionalStringParameter1<>)))
                {
                    parameterNames = "(Param)";
                }
                else if (genericTypeArgument.Contains(typeof(IStringParameter2<>)) && !genericTypeArgument.Contains(typeof(IOptionalStringParameter2<>)))
                {
                    parameterNames = "(Param1; Param2)";
                }
                else if (genericTypeArgument.Contains(typeof(IStringParameter3<>)) && !genericTypeArgument.Contains(typeof(IOptionalStringParameter3<>)))
                {
                    parameterNames = "(Param1; Param2; Param3)";
                }
            }

            // Example: "#Person" with a property "Adresse" that takes one required parameter gives
            // "#Person.Adresse(Param)". Item adds no name part, only "(1)" when this level is a
            // list item.
            var TokenNameCombined = ((prop.Name == "Item" ? (CombinedTokenName + (isListItem ? "(1)" : "")) : CombinedTokenName + "." + prop.Name) + parameterNames);

            var propertyDescription = prop.GetCustomAttribute<DescriptionAttribute>()?.Description;
            var typeDescription = propType.GetCustomAttribute<DescriptionAttribute>()?.Description;

            // With ShowObsoleteTokens set, obsolete properties are treated as current and listed.
            var isObsolete = ShowObsoleteTokens ? false : prop.GetCustomAttribute<ObsoleteAttribute>() != null;

            // Visibility is checked for both the property and its type, against the chain extended
            // by this level's type.
            var isPropertyVisible = GetIsPropertyVisible(
                 prop.GetCustomAttribute<DirectoryVisibilityAttribute>(),
                [.. ParentTokenTypes, GetBaseType(objecttype)],
                    ShowAllTokens);
            var propertyTypeVisibleAttribute = propType.GetCustomAttribute<DirectoryVisibilityAttribute>();
            var isPropertyTypeVisible = propertyTypeVisibleAttribute == null || GetIsPropertyVisible(propertyTypeVisibleAttribute,
                [.. ParentTokenTypes, GetBaseType(objecttype)],
                    ShowAllTokens);
            bool isPropertyAppliedVisible = isPropertyVisible && isPropertyTypeVisible;

            var ignorePropertiesAttribute = prop.GetCustomAttribute<IgnorePropertiesAttribute>();
            // IgnoreProperties stops descent below a property but still lists it; with
            // ShowAllTokens, attributes that allow override are bypassed.
            var ignoreProperties = ShowAllTokens
                ? ignorePropertiesAttribute != null && !ignorePropertiesAttribute.AllowOverride
                : ignorePropertiesAttribute != null;

            if (isObsolete || !isPropertyAppliedVisible)
            {
                continue;
            }

            var isInterfaceList = propType.GetInterfaces().FirstOrDefault(x => x.Name.StartsWith("IList"));
            string typeName = GetTokenTypeName(propType);

            // In the default-token view, list properties are left out entirely; otherwise the
            // element type is appended, as in "X (Y)".
            if (isInterfaceList != null)
            {
                if (ShowDefaultTokens)
                {
                    continue;
                }
                if (isInterfaceList.GenericTypeArguments?.Any() == true)
                {
                    typeName += $" ({GetTokenTypeName(isInterfaceList.GenericTypeArguments[0])})";
                }
            }

            // Enum tokens list each value and its number in the description, as "Name (number)".
            if (propType.BaseType == typeof(EnumToken))
            {
                var enumType = propType.GenericTypeArguments[0];
                var enumValues = EnumHelper.GetValues(enumType);

                propertyDescription += "\nAusprägungen: " + string.Join(", ", enumValues.Select(x => $"{x} ({(int)x})"));
            }

            // The parent of an Item entry is the current path itself, because Item adds no name
            // part.
            AddDisplayToken((prop.Name == "Item" ? CombinedTokenName : GetParentTokenName(prop.Name + parameterNames, TokenNameCombined)), prop.DeclaringType, prop.Name, TokenNameCombined, propertyDescription, typeDescription, propType, Instance, isObsolete, isPropertyAppliedVisible, ResultList, typeName);

            //
            // do not iterate own tokens
            //

            if (!ignoreProperties)
            {
                // Recursion guard; GetBaseType folds generic instantiations into their base, so
                // they count as one type.
                if (!ParentTokenTypes.Contains(GetBaseType(objecttype)))
                {
                    // Descends into token and external token types, but not into primitives or the
                    // types in RecursiveFinishTypes.
                    if (propType.IsAssignableTo(typeof(TokenBase)) || (propType.IsAssignableTo(typeof(IExternalToken)) && !propType.IsPrimitive && !RecursiveFinishTypes.Contains(propType)))
                    {
                        if (propType.IsAbstract)
                        {
                            // Abstract person and company bases expand through fixed concrete
                            // types; other abstract types through every concrete subclass found by
                            // reflection. TokenBase and PrimitiveTokenBase themselves are not
                            // expanded.
                            if (propType != typeof(PrimitiveTokenBase) && propType != typeof(TokenBase))
                            {
                                Type[] derivedTypes;
                                if (propType == typeof(PersonenFirmenTokenBase))
                                {
                                    derivedTypes = [typeof(PersonenToken), typeof(FirmaToken)];
                                }
                                else if (propType == typeof(PersonenTokenBase))
                                {
                                    derivedTypes = [typeof(PersonenToken)];
                                }
                                else if (propType == typeof(FirmenTokenBase))
                                {
                                    derivedTypes = [typeof(FirmaToken)];
                                }
                                else
                                {
                                    derivedTypes = GetNonAbstractDerivedTypes(propType, true);
                                }

                                if (derivedTypes.Length != 0)
                                {
                                    foreach (var item in derivedTypes)
                                    {
                                        var derivedInstance = GetTokenBaseInstance(item);
                                        CreateDisplayToken(derivedInstance, [.. ParentTokenTypes, .. new Type[] { GetBaseType(objecttype) }], prop.Name, TokenNameCombined, false, ResultList, ShowObsoleteTokens, ShowAllTokens, ShowDefaultTokens, isInterfaceList != null);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A data table's Item expands into one entry per column container,
                            // named by its ToolFieldName and marked as a list item.
                            if (Instance is DataTableToken iitem && prop.Name == "Item")
                            {
                                foreach (var dynaitem in iitem.PropContainers)
                                {
                                    var item = dynaitem.GetValue() as TokenBase;

                                    CreateDisplayToken(item, [.. ParentTokenTypes, .. new Type[] { GetBaseType(objecttype) }], dynaitem.ToolFieldName, TokenNameCombined + "." + dynaitem.ToolFieldName,
                                        true,
                                        ResultList, ShowObsoleteTokens, ShowAllTokens, ShowDefaultTokens, true);
                                }
                                continue;
                            }

                            var propertyInstance = GetTokenBaseInstance(propType);
                            CreateDisplayToken(propertyInstance, [.. ParentTokenTypes, .. new Type[] { GetBaseType(objecttype) }], prop.Name, TokenNameCombined, false, ResultList, ShowObsoleteTokens, ShowAllTokens, ShowDefaultTokens, isInterfaceList != null);
                        }
                    }
                }
            }
        }

        // Page tokens with a table layout expose a fixed "Daten" entry of the data-table type and
        // expand its value; in that case their runtime properties are not listed.
        if (Instance is IExternalSeiteToken { IsPageLayoutTabelle: true } tb && tb is IDynamicTokenProperties dynToken)
        {
            var PropertyName = "Daten";
            var tokenNameCombined = CombinedTokenName + "." + PropertyName;

            AddDisplayToken(GetParentTokenName(PropertyName, tokenNameCombined), typeof(DataTableToken), PropertyName, tokenNameCombined, "Gibt die Daten der Tabelle aus.", "DataTableToken", typeof(DataTableToken), Instance, false, true, ResultList);

            var PropertyInstance = (TokenBase)dynToken.GetTokenProperty("Daten").GetValue();

            CreateDisplayToken(PropertyInstance, [.. ParentTokenTypes, .. new Type[] { GetBaseType(objecttype) }], PropertyName, tokenNameCombined,
                false,
                ResultList, ShowObsoleteTokens, ShowAllTokens, ShowDefaultTokens, true);
        }
        else
        {
            foreach (var runtimeDescriptor in tokenProperties)
            {
                var propertyType = runtimeDescriptor.value.GetType();

                // Runtime descriptors are generic; the first type argument is the token type they
                // produce.
                var runtimeTokenType = propertyType.GenericTypeArguments[0];

                var RuntimeTokenName = runtimeDescriptor.tokenName;
                // When the path already contains the runtime name, the entry is listed but not
                // expanded, which stops the same runtime property from nesting again and again.
                var containsPropertyType = CombinedTokenName.ContainsString(RuntimeTokenName);
                var RuntimeTokenNameCombined = CombinedTokenName + "." + RuntimeTokenName;

                var TypeDescription = runtimeTokenType.GetCustomAttribute<DataTypeAttribute>()?.DatatypeName;
                bool RuntimeIsObsolete = propertyType.GetCustomAttribute<ObsoleteAttribute>() != null;

                var runtimeVisible = GetIsPropertyVisible(
                   propertyType.GetCustomAttribute<DirectoryVisibilityAttribute>(),
                   [.. ParentTokenTypes, GetBaseType(objecttype)],
                       ShowAllTokens);

                var property = runtimeTokenType.GetInterfaces().FirstOrDefault(x => x.Name.StartsWith("IList"));

                AddDisplayToken(GetParentTokenName(RuntimeTokenName, RuntimeTokenNameCombined), propertyType, RuntimeTokenName, RuntimeTokenNameCombined, runtimeDescriptor.value.TokenDescription, TypeDescription, runtimeTokenType, runtimeDescriptor.value, RuntimeIsObsolete, runtimeVisible, ResultList);

                var PropertyInstance = (TokenBase)runtimeDescriptor.value.GetValue();

                if (!containsPropertyType && PropertyInstance is not PrimitiveTokenBase)
                {
                    CreateDisplayToken(PropertyInstance, [.. ParentTokenTypes, .. new Type[] { GetBaseType(objecttype) }], runtimeDescriptor.tokenName, RuntimeTokenNameCombined, false, ResultList, ShowObsoleteTokens, ShowAllTokens, ShowDefaultTokens, property != null);
                }
            }
        }
    }

    /// <summary>
    /// Cuts the last part and its dot off the path. Example: "Adresse(Param)" (14 chars) in
    /// "#Person.Adresse(Param)" (22 chars) keeps 22 - 14 - 1 = 7 chars, "#Person". TokenName must
    /// be the tail of the path.
    /// </summary>
    private static string GetParentTokenName(string TokenName, string CombinedTokenName)
    {
        return CombinedTokenName[0..(CombinedTokenName.Length - TokenName.Length - 1)];
    }

    /// <summary>
    /// Generic token types stand for their base type in parent chains.
    /// </summary>
    private Type GetBaseType(Type InstanceType)
    {
        if (InstanceType.IsGenericType)
        {
            return InstanceType.BaseType;
        }
        return InstanceType;
    }

    /// <summary>
    /// No attribute means visible. Without TokenTypes, IsVisible applies everywhere. With
    /// TokenTypes, IsVisible applies when the direct parent is listed and is inverted otherwise:
    /// IsVisible false with {X} hides the property under X and shows it elsewhere. An allowed
    /// override always shows it.
    /// </summary>
    private static bool GetIsPropertyVisible(DirectoryVisibilityAttribute attribute, Type[] ParentTokenTypes, bool requestOverride)
    {
        if (attribute == null)
        {
            return true;
        }
        if (!attribute.TokenTypes.Any())
        {
            return attribute.IsVisible || (requestOverride && attribute.AllowOverride);
        }
        else
        {
            return (
                attribute.TokenTypes.Contains(ParentTokenTypes.Last()) == false
                ? !attribute.IsVisible
                : attribute.IsVisible) || (requestOverride && attribute.AllowOverride);
        }
    }

    /// <summary>
    /// Types at which the directory walk stops, even if they pass the external-token test.
    /// </summary>
    private static readonly IEnumerable<Type> RecursiveFinishTypes = [typeof(string), typeof(DateTime), typeof(DateOnly), typeof(TimeOnly)];

    /// <summary>
    /// Parameter interfaces that decide name placeholders and which element properties are added.
    /// </summary>
    private static readonly Type[] ParamTypes = [
        typeof(IStringParameter1<>),
        typeof(IStringParameter2<>),
        typeof(IStringParameter3<>),
        typeof(IOptionalStringParameter1<>),
        typeof(IOptionalStringParameter2<>),
        typeof(IOptionalStringParameter3<>)
        ];

    /// <summary>
    /// For a generic type whose definition derives directly from ListToken&lt;&gt; or
    /// KeyListToken&lt;&gt;, returns the public properties of its first type argument; otherwise
    /// null.
    /// </summary>
    private static IEnumerable<PropertyInfo> DetermineGenericTypeProperties(Type InstanceType)
    {
        if (InstanceType.IsGenericType == false)
        {
            return null;
        }

        var d = InstanceType.GetGenericTypeDefinition();
        var baseType = d.BaseType;
        var baseGenericDefinition = baseType != null && baseType.IsGenericType ? baseType.GetGenericTypeDefinition() : null;

        if (baseGenericDefinition != null)
        {
            if (baseGenericDefinition == typeof(ListToken<>) || baseGenericDefinition == typeof(KeyListToken<>))
            {
                var bundleType = InstanceType.GetGenericArguments().First();
                return bundleType.GetProperties(BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
            }
        }
        return null;
    }

    /// <summary>
    /// Works on the parameter type itself: list tokens give their element's properties, a direct
    /// TokenBase subclass gives its own, null gives null, and anything else gives an empty set.
    /// </summary>
    private static IEnumerable<PropertyInfo> DetermineGenericTypeInterfaceProperties(Type GenericTypeParameter)
    {
        if (GenericTypeParameter == null)
        {
            return null;
        }

        var genericDefinition = GenericTypeParameter.IsGenericType ? GenericTypeParameter.GetGenericTypeDefinition() : null;

        if (genericDefinition != null)
        {
            if (genericDefinition == typeof(ListToken<>) || genericDefinition == typeof(KeyListToken<>))
            {
                var bundleType = GenericTypeParameter.GetGenericArguments().First();
                return bundleType.GetProperties(BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
            }
        }

        if (GenericTypeParameter.BaseType == typeof(TokenBase))
        {
            return GenericTypeParameter.GetProperties(BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
        }

        return Array.Empty<PropertyInfo>();
    }

    /// <summary>
    /// The first entry for a path wins; later duplicates from other branches are ignored.
    /// </summary>
    private void AddDisplayToken(string ParentTokenName, Type ParentTokenType, string PropertyName, string TokenName, string PropertyDescription, string TypeDescription, Type TokenType, TokenBase Token, bool IsObsolet, bool IsVisible, Dictionary<string, TokenDisplayModel> ResultList, string TokenTypeName = null)
    {
        if (!ResultList.ContainsKey(TokenName))
        {
            ResultList.Add(TokenName, new TokenDisplayModel(ParentTokenName, ParentTokenType, PropertyName, TokenName, PropertyDescription, TypeDescription, TokenType, TokenTypeName ?? GetTokenTypeName(TokenType), Token?.SupportsLoadData ?? false, IsObsolet, IsVisible));
        }
    }

    /// <summary>
    /// Process-wide cache of display type names: the DataType attribute's name, or else the type's
    /// ToString.
    /// </summary>
    private static readonly Dictionary<Type, string> TokenTypeNames = new();
    private static string GetTokenTypeName(Type TokenType)
    {
        if (!TokenTypeNames.ContainsKey(TokenType))
        {
            TokenTypeNames.Add(TokenType, TokenType.GetCustomAttribute<DataTypeAttribute>()?.DatatypeName ?? TokenType.ToString());
        }

        return TokenTypeNames[TokenType];
    }
    /// <summary>
    /// Maps a base type or interface to its known implementations; filled by
    /// GetNonAbstractDerivedTypes and read by ResolveExternalToken.
    /// </summary>
    private static Dictionary<Type, Type[]> AssemblyTypeDictionary = new Dictionary<Type, Type[]>();

    /// <summary>
    /// Exported TokenBase and IExternalToken types of the executing and entry assemblies, collected
    /// once.
    /// </summary>
    private static Type[] derivedTypesCache;

    /// <summary>
    /// One instance per token type, kept only during DetermineAvailableDisplayTokens;
    /// GetTokenBaseInstance needs it to be set.
    /// </summary>
    private Dictionary<Type, TokenBase> TypeInstanceMapping;

    private Dictionary<Type, TokenDisplayModel[]> TypeModelMapping;

    /// <summary>
    /// Returns the shared directory instance for a type. Primitive tokens are created without
    /// arguments, all others with this Tokenizer.
    /// </summary>
    private TokenBase GetTokenBaseInstance(Type PropertyType)
    {
        if (!TypeInstanceMapping.ContainsKey(PropertyType))
        {
            TypeInstanceMapping.Add(PropertyType, (TokenBase)(PropertyType.IsSubclassOf(typeof(PrimitiveTokenBase)) ? Activator.CreateInstance(PropertyType) : Activator.CreateInstance(PropertyType, this)));
        }

        return TypeInstanceMapping[PropertyType];
    }

    /// <summary>
    /// With nothing set, the reference date is today and the period spans the whole DateTime range.
    /// </summary>
    public DateTime ReferenceDate => SettledReferenceDate ?? DateTime.Today;
    public DateTime? ReferenceBirthday => SettledReferenceBirthday;
    public DateTime ReferencePeriodBegin => SettledReferencePeriodBegin ?? DateTime.MinValue;
    public DateTime ReferencePeriodEnd => SettledReferencePeriodEnd ?? DateTime.MaxValue;

    /// <summary>
    /// null means not set; the public properties supply the defaults.
    /// </summary>
    private DateTime? SettledReferenceDate;
    private DateTime? SettledReferenceBirthday;
    private DateTime? SettledReferencePeriodBegin;
    private DateTime? SettledReferencePeriodEnd;

    /// <summary>
    /// By default the moment is moved to the end of that day.
    /// </summary>
    public void SetReferenceDate(DateTime NewReferenceDate, bool UseEndOfDay = true)
    {
        Log.Info($"Reference date is: {NewReferenceDate:G}");

        SettledReferenceDate = UseEndOfDay ? NewReferenceDate.EndOfDay() : NewReferenceDate;
    }

    /// <summary>
    /// A null birthday keeps any earlier value; otherwise only the date part is stored.
    /// </summary>
    public void SetReferenceBirthday(DateTime? NewReferenceBirthday)
    {
        if (NewReferenceBirthday is null)
        {
            return;
        }

#pragma warning disable S2259 // Null-Zeiger dereferenziert
        Log.Info($"Reference birthday is: {NewReferenceBirthday:G}");
#pragma warning restore S2259 // Null-Zeiger dereferenziert

        SettledReferenceBirthday = NewReferenceBirthday.Value.Date;
    }

    /// <summary>
    /// With UseWholeDays, the period runs from the start of its first day to the end of its last. A
    /// null bound stays null, so the public property falls back to MinValue or MaxValue.
    /// </summary>
    public void SetReferencePeriod(DateTime? NewReferencePeriodBegin, DateTime? NewReferencePeriodEnd, bool UseWholeDays = true)
    {
        Log.Info($"Reference period is: {NewReferencePeriodBegin:G} to {NewReferencePeriodEnd:G}");
        SettledReferencePeriodBegin = UseWholeDays ? NewReferencePeriodBegin?.Date : NewReferencePeriodBegin;
        SettledReferencePeriodEnd = UseWholeDays ? NewReferencePeriodEnd?.EndOfDay() : NewReferencePeriodEnd;
    }

    public void SetReferencePeriod(Raldero.Types.IDateRangeEditValue Period, bool UseWholeDays = true)
    {
        SetReferencePeriod(Period.Start, Period.End, UseWholeDays);
    }

    /// <summary>
    /// Clears the date, the birthday and both period bounds together.
    /// </summary>
    public void UnsetReferenceDate()
    {
        Log.Info("Reference date and period cleared.");

        SettledReferenceDate = default;
        SettledReferenceBirthday = default;
        SettledReferencePeriodBegin = default;
        SettledReferencePeriodEnd = default;
    }

    /// <summary>
    /// Returns concrete subclasses of BaseType from the cached exported types. With
    /// IgnoreGenericTypes, open generics are kept only if their definition derives from
    /// ListToken&lt;&gt; or KeyListToken&lt;&gt;. Results are cached per base type, and a call for
    /// a new base also fills the cache for each abstract type.
    /// </summary>
    private static Type[] GetNonAbstractDerivedTypes(Type BaseType, bool IgnoreGenericTypes)
    {
        bool filterTypes(Type x) =>
            (!IgnoreGenericTypes || !x.ContainsGenericParameters ||
            x.GetGenericTypeDefinition().IsSubclassOf(typeof(ListToken<>)) ||
            x.GetGenericTypeDefinition().IsSubclassOf(typeof(KeyListToken<>)));

        if (AssemblyTypeDictionary.TryGetValue(BaseType, out var cachedTypes) == true)
        {
            return cachedTypes
                .Where(filterTypes)
                .ToArray();
        }

        // First call only: collects the candidate types and, when there is an entry assembly, maps
        // each interface of this assembly to the entry-assembly types that implement it.
        if (derivedTypesCache == null)
        {
            var localTypes = Assembly
                .GetExecutingAssembly()
                .ExportedTypes
                .Where(x => x.IsAssignableTo(typeof(TokenBase)) || x.IsAssignableTo(typeof(IExternalToken)))
                .ToArray();
            var entryTypes = Assembly
                .GetEntryAssembly()
                ?.ExportedTypes
                .Where(x => x.IsAssignableTo(typeof(TokenBase)) || x.IsAssignableTo(typeof(IExternalToken)))
                .ToArray();

            derivedTypesCache ??= localTypes.Concat(entryTypes ?? []).ToArray();

            AssemblyTypeDictionary.Clear();

            if (entryTypes is not null)
            {
                Queue<Type> typeQueue = new Queue<Type>(localTypes.Where(x => x.IsInterface));

                while (typeQueue.Count > 0)
                {
                    Type item = typeQueue.Dequeue();
                    AssemblyTypeDictionary.Add(item, entryTypes.Where(x => x.IsAssignableTo(item)).ToArray());
                }
            }
        }

        // IsSubclassOf is false for interfaces, so interface keys come from the mapping above and
        // TryAdd leaves them as they are.
        var result = derivedTypesCache.Where(x => !x.IsAbstract && x.IsSubclassOf(BaseType)).ToArray();
        var abstractDerivedTypes = derivedTypesCache.Where(x => x.IsAbstract).ToArray();
        AssemblyTypeDictionary.TryAdd(BaseType, result);

        foreach (var item in abstractDerivedTypes)
        {
            // Each abstract type is cached before its own loop runs, so the recursion ends once
            // every abstract type has an entry.
            GetNonAbstractDerivedTypes(item, IgnoreGenericTypes);
        }

        return result
            .Where(filterTypes)
            .ToArray();
    }

    /// <summary>
    /// Turns escape text into control characters: the two characters \n become a newline, likewise
    /// \r and \t, and {ENTER} becomes Environment.NewLine. null stays null.
    /// </summary>
    internal static void ReconfigureDelimiter(ref string delimiter)
    {
        delimiter = delimiter?.Replace("\\r", "\r").Replace("\\n", "\n").Replace("\\t", "\t").Replace("{ENTER}", Environment.NewLine);
    }

    public T ResolveExternalToken<T>()
        where T : IExternalToken
    {
        return (T)ResolveExternalToken(typeof(T));
    }

    /// <summary>
    /// Creates the single entry-assembly implementation of an external token type, passing this
    /// Tokenizer. The type must already be in AssemblyTypeDictionary, or the lookup throws
    /// KeyNotFoundException; zero or several implementations also throw.
    /// </summary>
    public IExternalToken ResolveExternalToken(Type type)
    {
        return AssemblyTypeDictionary[type].Length switch
        {
            0 => throw new Exception($"Der Type {type} hat keine externen, abgeleiteten Klassen."),
            1 => Activator.CreateInstance(AssemblyTypeDictionary[type].First(), this) as IExternalToken,
            _ => throw new Exception($"Der Type {type} hat mehr als eine externe, abgeleitete Klasse. Dafür muss das System angepasst werden."),
        };
    }
}
