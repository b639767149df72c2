/*
 * Resolves a placeholder match against a tree of token objects, one dot-separated level per
 * recursive call of EvaluateValue. Each level is found by reflection as a case-insensitive public
 * property, as a dynamic token property, or as a property of a list's first element. A token that
 * supports loading first loads its data by primary key. Parameter groups in parentheses are
 * parsed, padded or cut to the arity of the string-parameter interfaces the token type declares,
 * and passed to a GetValue overload through dynamic dispatch. The end result is returned as text;
 * three lazily built static regexes, with patterns taken from Tokenizer, are shared by all
 * instances.
 */
using NLog;

using Raldero.Tokens.Interfaces;

using Priletra.life.data.Model.Main;
using Priletra.life.data.Model.Main.Contract;
using Priletra.life.data.Persistence.Repositories.Contract;
using Priletra.life.Infrastructure;
using Priletra.life.Types;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

using Raldero.Tokens.Attributes;

using Raldero.Types.Attributes;

namespace Raldero.Tokens.TokenModel;

/// <summary>
/// Abstraktime Basisklasse für die Token des Textbausteinsystems
/// </summary>
[DataType("Entität", "Entitäten")]
[Description("Hiermit können Daten zu verschiedenen Objekten abgerufen werden. Diese Eigenschaft ist kontextabhängig.")]
public abstract class TokenBase
{
    #region Defines

    /// <summary>
    /// Bracket characters mark a segment's parameter list, as in Name(a;b);
    /// GetUnparametrizedTokenPart and GetParameterTokenPart cut segments at these brackets.
    /// </summary>
    private const char ParameterDelimiter = ';';
    private const char ParameterOpenBracket = '(';
    private const char ParameterCloseBracket = ')';

    /// <summary>
    /// Generic interface definitions grouped by arity, each with a required and an optional
    /// variant; GetParameterTypes compares a type's own generic interfaces against these to decide
    /// how many string arguments GetValue takes.
    /// </summary>
    private static readonly Type[] p1Types = [typeof(IStringParameter1<>), typeof(IOptionalStringParameter1<>)];
    private static readonly Type[] p2Types = [typeof(IStringParameter2<>), typeof(IOptionalStringParameter2<>)];
    private static readonly Type[] p3Types = [typeof(IStringParameter3<>), typeof(IOptionalStringParameter3<>)];

    #endregion

    #region Public abstracts

    /// <summary>
    /// Token-Bezeichnung der Root-ebene
    /// </summary>
    [DontShowInReport]
    public abstract string PrimaryTokenname { get; }

    /// <summary>
    /// Typ des Root-Primary-Keys
    /// </summary>
    [DontShowInReport]
    public abstract ReferenceType PrimaryKeyType { get; set; }

    /// <summary>
    /// Aktiviert die LoadData
    /// </summary>
    [DontShowInReport]
    public abstract bool SupportsLoadData { get; }

    /// <summary>
    /// Ist true, wenn der aktuelle Token Startpunkt ist.
    /// </summary>
    [DontShowInReport]
    public abstract bool IsRootToken { get; }

    /// <summary>
    /// Lädt ggf. optional Daten anhand eines bekannten Primaryyeys.
    /// Wird Aufgerufen, wenn bei der bearbeitung der Tokenkette etwas benötigt wird, aber noch keine Daten geladen wurden.
    /// Überschreib diese Methode um benötigte Objekte zu laden.
    /// </summary>
    /// <param name="PrimaryKey"></param>
    public abstract Task LoadData(object PrimaryKey);

    /// <summary>
    /// Gibt eine Aufschlüsselung des Tokens zurück.
    /// Überschreib diese Methode um eine sinvolle Ausgabe zu erhalten.
    /// </summary>
    /// <returns></returns>
    public abstract override string ToString();

    [DontShowInReport]
    public LinkedList<TokenMatch> TokenMatches = [];

    #endregion

    #region Ctor's

    protected TokenBase()
    {

    }

    protected TokenBase(Tokenizer Tokenizer)
    {
        this.Tokenizer = Tokenizer;
    }

    #endregion

    #region Properties

    /// <summary>
    /// May be null; every read of SuppressExceptions goes through a null check, so a missing
    /// tokenizer means errors are thrown rather than suppressed.
    /// </summary>
    [DontShowInReport]
    public Tokenizer Tokenizer { get; internal set; }

    [DontShowInReport]
    public object PrimaryKey { get; set; }

    /// <summary>
    /// Yields 0 unless PrimaryKey holds a boxed int; a long key also gives 0 here.
    /// </summary>
    [DontShowInReport]
    public int PrimaryKeyInt => PrimaryKey is int key ? key : 0;

    /// <summary>
    /// Yields 0L unless PrimaryKey holds a boxed long, so an int key gives 0L.
    /// </summary>
    [DontShowInReport]
    public long PrimaryKeyLong => PrimaryKey is long key ? key : 0L;

    /// <summary>
    /// When set, EvaluateValue splits the placeholder with SplitAdditionalToken and passes this
    /// flag and AdditionalTokenName on to every child token it descends into.
    /// </summary>
    [DontShowInReport]
    public bool IsAdditionalToken { get; internal set; }

    [DontShowInReport]
    public string AdditionalTokenName { get; internal set; }

    [DontShowInReport]
    public virtual string[] AliasTokennames { get; }

    [DontShowInReport]
    public string[] Parameter { get; set; } = null;

    #endregion

    #region Public Methods

    /// <summary>
    /// Lädt das Datenobjekt/Item. Vorher wird ggf das Item anhand des PrimaryKeys geprüft und ggf nachgeladen.
    /// </summary>
    /// <param name="PrimaryKey"></param>
    public async Task StartLoadData(object PrimaryKey)
    {
        // A null key never triggers loading, and a key equal to the one loaded last is skipped, so
        // repeated evaluation of the same token loads its data only once per key.
        if (PrimaryKey is not null && !Equals(PrimaryKey, lastLoadedPrimaryKey))
        {
            // The key is stored before LoadData runs, so a LoadData that fails is not retried for
            // the same key.
            lastLoadedPrimaryKey = PrimaryKey;
            await LoadData(PrimaryKey);
        }

        await Task.CompletedTask;
    }

    /// <summary>
    /// Inside this static member, Tokenizer names the type rather than the instance property, so
    /// all tokens share the static logger of Tokenizer.
    /// </summary>
    protected static ILogger Log => Tokenizer.Log;

    #region Value Evaluation

    /// <summary>
    /// Strings and null are excluded; any other object counts as a list when its type implements
    /// IList&lt;T&gt; for some T.
    /// </summary>
    private bool IsGenericList(object obj) => obj is not string and not null && obj.GetType().GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>));

    protected internal async Task<object> EvaluateValue(Match match, int Level = 1)
    {
        // Level is 1-based and indexes the dot-separated segments of the placeholder; it must not
        // exceed the segment count, or First() below throws.
        string TokenName = match.Value.TrimStart('#');
        string[] SplittedToken = IsAdditionalToken ? SplitAdditionalToken(AdditionalTokenName, TokenName) : SplitToken(TokenName);
        bool IsLastLevel = Level == SplittedToken.Length;
        bool IsFirstLevel = Level == 1;
        string CurrentToken = SplittedToken.Skip(Level - 1).First();
        // CurrentTokenName drops the parameter part, e.g. "Datum(a;b)" becomes "Datum", so
        // property lookup uses the bare name.
        string CurrentTokenName = GetUnparametrizedTokenPart(CurrentToken);

        // Entrypoint m.Value == this.GetType().Name 
        object? Result = this;
        bool IsList = IsGenericList(Result);

        // On the first level the token itself is the entry point and nothing is looked up; deeper
        // levels look the segment up as a property of this instance.
        var obj = IsFirstLevel
            ? (null, () => null)
            : GetPropertyByName(GetType(), CurrentTokenName, this);
        string[] CurrentTokenParams = Array.Empty<string>();

        if (obj.Item1 is not null)
        {
            try
            {
                // The getter runs only now, after the property was found.
                var prop = obj.Item2.Invoke();

                Result = prop;

                if (prop is TokenBase token)
                {
                    // Data is loaded before any parameters are applied or deeper levels are read,
                    // keyed by the child token's own PrimaryKey.
                    if (token.SupportsLoadData)
                        await token.StartLoadData(token.PrimaryKey);

                    IsList = IsGenericList(Result);
                }

                // At the last level a plain value that is neither a list, a primitive token nor a
                // parameterless string token is wrapped into a TextToken built from its ToString
                // text.
                if (IsLastLevel && !IsList && Result is not PrimitiveTokenBase &&
                    Result is not IStringParameter0)
                    Result = new TextToken(Result?.ToString());
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        else if (!IsFirstLevel && !string.IsNullOrEmpty(CurrentTokenName))
        {
            // With SuppressExceptions an unknown segment makes the whole evaluation return null
            // instead of throwing.
            if (Tokenizer?.SuppressExceptions ?? false) return null;

            Log.Warn($"Token not exists: {match}; CurrentTokenName: {CurrentTokenName}");
            throw new ArgumentException($"Der Teil \"{CurrentTokenName}\" im Platzhalter \"{TokenName}\" existiert nicht");
        }

        // Defaultwerte setzen und ggf Eingabeparameter incl. Typen beachten
        var hasParam = CurrentToken.Contains("(") && CurrentToken.EndsWith(")");
        // Parameters count only when the segment contains "(" and ends with ")"; each group, such
        // as "(a)" in "X(a)(b;c)", becomes one entry.
        CurrentTokenParams = hasParam ? SplitParamGroups(CurrentToken) : Array.Empty<string>();

        // A list value without parameters on an inner level skips this block and passes through
        // unchanged, so the next level can look up a property on it.
        if (!IsList || hasParam || IsLastLevel)
        {
            if (Result is TokenBase tokenBase)
            {
                if (tokenBase is ReferenceDateToken referenceDateToken)
                {
                    // For a reference date, a first group with at most one parameter is used to
                    // pick the date value and is then removed from the groups; otherwise the
                    // token's default value is taken.
                    if (CurrentTokenParams.Length > 0 &&
                        GetParameterTokenPart(CurrentTokenParams[0]).Length <= 1)
                    {
                        tokenBase = (TokenBase)GetSpecificTokenValue(referenceDateToken.GetType(),
                            CurrentTokenParams[0],
                            false,
                            referenceDateToken);

                        // Drops the group just consumed so the loop below does not apply it a
                        // second time.
                        CurrentTokenParams = CurrentTokenParams[1..];
                    }
                    else
                    {
                        tokenBase = (TokenBase)((IReferenceDateToken)Result).GetValue();
                    }
                }
                else if (tokenBase is DynamicPropertyToken prop)
                {
                    // A dynamic property token is replaced by the token its GetValue returns
                    // before any groups are applied.
                    tokenBase = (TokenBase)prop.GetValue();
                }

                // Groups are applied in order, each to the result of the one before: "X(a)(b;c)"
                // calls GetValue("a") and then GetValue("b", "c") on the token that call returned.
                // A result that is not a token leaves tokenBase on the previous token.
                Queue<string> restParams = new(CurrentTokenParams);

                while (restParams.Count > 0)
                {
                    Result = GetSpecificTokenValue(tokenBase.GetType(),
                        restParams.Count == 0 ? null : restParams.Dequeue(),
                        IsList,
                        tokenBase);
                    IsList = IsGenericList(Result);

                    if (Result is TokenBase token)
                        tokenBase = token;
                }

            }
        }

        if (Result is TokenBase t)
        {
            try
            {
                // The additional-token settings are copied so the child splits the same
                // placeholder the same way when it evaluates the next level.
                t.IsAdditionalToken = IsAdditionalToken;
                t.AdditionalTokenName = AdditionalTokenName;

                // At the last level the current name is checked; otherwise the next segment's bare
                // name, so it can be decided how to descend.
                var Token = IsLastLevel ? CurrentTokenName : GetUnparametrizedTokenPart(SplittedToken[Level]);

                var prop = GetPropertyByNameCore(t.GetType(), Token, t);

                var genProp = GetPropertyFromGenericType(t.GetType(), Token, t);

                // A list that itself declares the next property is passed down whole, without
                // picking an element.
                if (IsList && prop.Item1 is not null && !IsLastLevel)
                {
                    var dyntoken = await t.EvaluateValue(match, Level + 1);

                    return dyntoken;
                }

                // If the next property is found only on the list's element type, evaluation
                // continues on the first element; an empty list makes t null, so evaluation stops
                // here and returns null.
                if (genProp.Item1 is not null && t is IEnumerable enumerable)
                {
                    var enumerator = enumerable?.GetEnumerator();

                    t = enumerator is not null && enumerator.MoveNext() ? enumerator.Current as TokenBase : null;
                }

                if (!IsLastLevel && t is not null)
                {
                    var dyntoken = await t.EvaluateValue(match, Level + 1);

                    return dyntoken;
                }

                Result = t;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        // Every path ends in text: the ToString of the final value, or null when there is none.
        var r = Result?.ToString();

        return r;
    }

    /// <summary>
    /// A property declared on the type or its bases is preferred; only when none exists is the
    /// element type of a list searched.
    /// </summary>
    private (object, Func<object>) GetPropertyByName(Type type, string name, TokenBase typeInstance)
    {
        (object, Func<object>) prop = GetPropertyByNameCore(type, name, typeInstance);

        return prop.Item1 != null ? prop : GetPropertyFromGenericType(type, name, typeInstance);
    }

    private (object, Func<object>) GetPropertyFromGenericType(Type type, string name, TokenBase typeInstance)
    {
        // Matches the first generic interface whose name starts with "IList" and uses its type
        // argument. When the instance has a TokenBase first element, that element's runtime type
        // and the element itself are used, so getters run on the element.
        Type genericInterface = type.GetInterfaces().FirstOrDefault(x => x.Name.StartsWith("IList") && x.IsGenericType);

        if (genericInterface != null)
        {
            type = genericInterface.GenericTypeArguments[0];

            if (typeInstance is IEnumerable listObj)
            {
                var listEnumerator = listObj.GetEnumerator();

                if (listEnumerator != null && listEnumerator.MoveNext() &&
                    (typeInstance = listEnumerator.Current as TokenBase) is not null)
                {
                    type = typeInstance.GetType();
                }
            }
        }

        return GetPropertyByNameCore(type, name, typeInstance);
    }

    private (object, Func<object>) GetPropertyByNameCore(Type type, string name, TokenBase typeInstance)
    {
        // The walk stops before object, so members of object are never matched. DeclaredOnly means
        // each level of the type chain is searched separately and the most derived declaration is
        // found first.
        while (type != null && type != typeof(object))
        {
            PropertyInfo prop = type.GetProperty(name, BindingFlags.IgnoreCase |
                                                       BindingFlags.DeclaredOnly |
                                                       BindingFlags.Instance |
                                                       BindingFlags.Public);
            if (prop is not null)
                return (prop, () => prop.GetValue(typeInstance));

            // Dynamic properties are checked on the instance when a type level has no declared
            // property of that name, so declared properties win over dynamic ones.
            if (typeInstance is IDynamicTokenProperties dynamicTokenProperies && dynamicTokenProperies.HasTokenProperty(name))
            {
                var dynamicTokenProp = dynamicTokenProperies.GetTokenProperty(name);

                return (dynamicTokenProp, dynamicTokenProp.GetValue);
            }

            type = type.BaseType;
        }

        // Not found is signalled by a null first item; the getter then returns null, and callers
        // test Item1.
        return (null, () => null);
    }

    private object GetSpecificTokenValue(Type TokenType, string tokenParam, bool IsList, TokenBase? token)
    {
        // tokenParam is one group such as "(a;b)"; null or empty means no parameters were given.
        string[]? GivenParams = string.IsNullOrEmpty(tokenParam) ? null : GetParameterTokenPart(tokenParam);
        var ParamTypes = GetParameterTypes(TokenType, GivenParams);
        int ParamCount = ParamTypes?.Length ?? 0;

        // The given values are fitted to the arity the type declares: "(a)" on a two-parameter
        // token becomes ["a", null], and extra values are cut off.
        if (GivenParams?.Length != ParamCount)
        {
            Array.Resize(ref GivenParams, ParamCount);
        }

        object value = token;

        // Lists always go through GetParametrizedValue, even with no parameters.
        if (IsList)
        {
            value = GetParametrizedValue(token, GivenParams);
        }
        else if (GivenParams?.Any() == true && token is not null)
        {
            value = GetParametrizedValue(token, GivenParams);
        }
        else if (token is IStringParameter0 obj && IsFirstParamListToken(obj))
        {
            value = obj.GetValue();
        }
        else if (token is ReferenceDateToken dateToken)
        {
            value = ((IReferenceDateToken)dateToken).GetValue();
        }

        return value;
    }

    private object GetParametrizedValue(object tokenObject, string[] GivenParams)
    {
        // Dispatch is dynamic, so the GetValue overload with the same number of string arguments
        // is chosen at runtime; more than three values either yield null or throw.
        return (GivenParams?.Length ?? 0) switch
        {
            0 => (tokenObject as IStringParameter0)?.GetValue() ?? tokenObject,
            1 => ((dynamic)tokenObject).GetValue(GivenParams[0]),
            2 => ((dynamic)tokenObject).GetValue(GivenParams[0], GivenParams[1]),
            3 => ((dynamic)tokenObject).GetValue(GivenParams[0], GivenParams[1], GivenParams[2]),
            _ => Tokenizer?.SuppressExceptions ?? false
                      ? null
                      : throw new ArgumentException("Das ListToken ist nicht implementiert.")
        };
    }

    private bool IsFirstParamListToken(IStringParameter0 tokenObject)
    {
        // Only the first generic interface of the runtime type is checked, and only its first type
        // argument.
        var interfaceType = tokenObject.GetType().GetInterfaces().FirstOrDefault(i => i.IsGenericType);
        var type = interfaceType?.GenericTypeArguments.FirstOrDefault();

        return IsTypeOrSubclassOf<ITokenList>(type);
    }

    private bool IsTypeOrSubclassOf<T>(Type type) => type is not null && (type == typeof(T) || type.IsSubclassOf(typeof(T)));

    /// <summary>
    /// Null unless a derived token overrides it.
    /// </summary>
    public virtual object GetPreviewValue()
    {
        return null;
    }

    private Type[] GetParameterTypes(Type tokenType, string[]? givenParams)
    {
        // Reaching the end of the base chain means no parameter interface was found, so the token
        // takes no parameters.
        if (tokenType == null)
            return Array.Empty<Type>();

        IEnumerable<Type> interfaces = GetDirectInterfaces(tokenType);

        var givenCount = givenParams?.Length ?? 0;

        // Counts are tried from one upward: one given value prefers a one-parameter interface, but
        // falls through to two or three when only those are declared. With no values, two- and
        // three-parameter interfaces still match and get null arguments.
        if (givenCount == 1)
        {
            // Ein Parameter
            if (interfaces.Any(x => p1Types.Contains(x.GetGenericTypeDefinition())))
                return new[] { typeof(string) };
        }

        if (givenCount <= 2)
        {
            // Zwei Parameter
            if (interfaces.Any(x => p2Types.Contains(x.GetGenericTypeDefinition())))
                return new[] { typeof(string), typeof(string) };
        }

        if (givenCount <= 3)
        {
            // Drei Parameter
            if (interfaces.Any(x => p3Types.Contains(x.GetGenericTypeDefinition())))
                return new[] { typeof(string), typeof(string), typeof(string) };
        }

        // Base types are searched only when the type itself introduces none of the matching
        // interfaces; more than three values always end in an empty result.
        return GetParameterTypes(tokenType.BaseType, givenParams);
    }

    private IEnumerable<Type> GetDirectInterfaces(Type type)
    {
        // Only generic interfaces are kept, which also guarantees that GetGenericTypeDefinition in
        // GetParameterTypes does not throw.
        var interfaces = type.GetInterfaces().Where(x => x.IsGenericType).ToHashSet();
        var baseInterfaces = new HashSet<Type>();

        foreach (Type i in interfaces)
        {
            foreach (var x in i.GetInterfaces().Where(x => x.IsGenericType))
                baseInterfaces.Add(x);
        }

        for (var bt = type.BaseType; bt != null && bt != typeof(object); bt = bt.BaseType)
        {
            foreach (var x in bt.GetInterfaces().Where(x => x.IsGenericType))
                baseInterfaces.Add(x);
        }

        // What remains is the set of generic interfaces this type adds itself, not those it gets
        // through another interface or from a base class.
        return interfaces.Except(baseInterfaces);
    }

    /// <summary>
    /// Gibt den Standardwert eines Typs zurück
    /// </summary>
    private static object GetDefaultValue(Type type) => null;

    #endregion

    #region Token Splitting

    /// <summary>
    /// Liefert die Ebenen eines Tokens inkl Parameter
    /// </summary>
    private string[] SplitAdditionalToken(string tokenName, string originalTokenName)
    {
        // tokenName is the additional-token name and originalTokenName is the full placeholder;
        // e.g. "A.B" with "A.B.C" gives ["A.B", "C"], so the additional name counts as one level.
        string[] split = SplitToken(tokenName);
        string[] fullToken = SplitToken(originalTokenName);
        var len = split.Length;

        // When both have the same number of levels, the whole placeholder is a single level.
        if (len == fullToken.Length)
            return new[] { string.Join('.', fullToken[..len]) };

        return new[] { string.Join('.', split[..len]) }.Concat(fullToken[len..]).ToArray();
    }

    private static Regex SplitRegex;

    internal static string[] SplitToken(string Token)
    {
        // The regex is built once per process with a three-second match timeout and then shared by
        // all tokens.
        SplitRegex ??= new Regex(Tokenizer.SplitExpression, RegexOptions.IgnoreCase, TimeSpan.FromSeconds(3));

        try
        {
            var matches = SplitRegex.Matches(Token).ToArray();
            // Groups.Keys.Contains checks only that the pattern defines a "Level" group, not that
            // the group matched.
            var res = matches.Where(m => m.Groups.Keys.Contains("Level")).ToArray();
            var split = res.Select(m => m.Groups["Level"].Value).ToArray();

            return split;
        }
        catch (RegexMatchTimeoutException)
        {
            // A timeout is reported as a general exception with a user-facing message, not as a
            // RegexMatchTimeoutException.
            throw new Exception("Platzhalter fehlerhaft (Timeout)");
        }
        catch (Exception)
        {
            throw;
        }
    }

    private static Regex SplitGroupRegex;

    private string[] SplitParamGroups(string paramString)
    {
        // Compiled once and shared; unlike SplitRegex it has no match timeout.
        SplitGroupRegex ??= new Regex(Tokenizer.SplitParamGroupExpression,
            RegexOptions.IgnoreCase | RegexOptions.Compiled);

        var matches = SplitGroupRegex.Matches(paramString).Where(m => m.Groups.Keys.Contains("Param"));
        var res = matches.Select(m => m.Groups["Param"].Value).ToArray();

        return res;
    }

    /// <summary>
    /// Prüft, ob der Token mit Parameter ist und entfernt diese wenn vorhanden.
    /// </summary>
    internal static string GetUnparametrizedTokenPart(string Token)
    {
        if (Token?.Contains(ParameterOpenBracket) == true)
        {
            // Everything from the first "(" on is cut, e.g. "Datum(a;b)" gives "Datum"; null stays
            // null.
            return Token[..Token.IndexOf(ParameterOpenBracket)];
        }

        return Token;
    }

    /// <summary>
    /// Gibt die TokenParameter zurück
    /// </summary>
    internal static string[] GetParameterTokenPart(string Token)
    {
        if (Token is null) return null;

        var open = Token.IndexOf(ParameterOpenBracket);

        if (open < 0) return null;

        // closing is relative to open, so for "X(a;b)" open is 1, closing is 4, and Substring(2,
        // 3) gives "a;b".
        var closing = Token[open..].LastIndexOf(ParameterCloseBracket);

        if (closing < 0) return null;

        var param = Token.Substring(open + 1, closing - 1);

        // Empty or blank brackets give one empty string, which still counts as one given value.
        if (string.IsNullOrWhiteSpace(param))
            return new[] { string.Empty };

        ParamRegEx ??= new Regex(Tokenizer.ParamRegExPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        var checkParam = ParamRegEx.Match(param);

        List<string> group = new();

        // At most three values, named P0 to P2 by the pattern, are read; a group that did not
        // match is skipped.
        for (int i = 0; i < 3; i++)
        {
            if (checkParam.Groups[$"P{i}"]?.Success == true)
            {
                string val = checkParam.Groups[$"P{i}"].Value;

                // Whitespace and straight or typographic quotes are trimmed. A value that ends up
                // empty becomes null unless it was written in quotes, so "" keeps an empty string
                // while a blank value means not given.
                group.Add(val.Trim().Trim("\"„“".ToArray()));

                if (group[i] == string.Empty && !val.Contains('"') && !val.Contains('„') && !val.Contains('“'))
                    group[i] = null;
            }
        }

        return group.ToArray();
    }

    private static Regex ParamRegEx;

    /// <summary>
    /// Empty in the base class; derived tokens may override it.
    /// </summary>
    internal virtual void InitializeParameter()
    {

    }

    /// <summary>
    /// Set by StartLoadData to the key of the last LoadData call, so the same key is not loaded
    /// twice.
    /// </summary>
    private object lastLoadedPrimaryKey;
    internal object LastLoadDataExecuteKey;

    #endregion

    #endregion
}
