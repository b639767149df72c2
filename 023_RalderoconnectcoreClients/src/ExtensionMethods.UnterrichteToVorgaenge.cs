/*
 * Turns entity-set queries into single-entity queries addressed by key, and narrows single-entity
 * queries on a base type to a derived type. Each ByKey overload either takes the caller's key
 * dictionary or builds one from typed arguments. It hands that dictionary, with the query's
 * context, to the OData client's Serializer.GetKeyString, passes the resulting key text to
 * GetKeyPath on the set query, and wraps context and path in the matching Single type. The cast
 * helpers call CastTo on a DataServiceQuerySingle and rewrap its path in the same way. These
 * methods only build paths and send no request themselves.
 */
namespace Raldero.connect.core.Clients
{
    using System;
    using System.Collections.Generic;
    using Microsoft.OData.Client;
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// General overload: the caller's dictionary goes straight to GetKeyString without being
        /// copied or checked here, so its entry names and value types must match the key that
        /// UnterrichteFehlzeiten declares.
        /// </summary>
        public static UnterrichteFehlzeitenSingle ByKey(this DataServiceQuery<UnterrichteFehlzeiten> _source, IDictionary<string, object> _keys)
        {
            // The steps run inside out: GetKeyString formats the key first using the context, then
            // GetKeyPath joins that text to the set's path, and only then is the Single built from
            // context and path.
            return new UnterrichteFehlzeitenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Typed overload for the single-property key: the caller does not have to spell the
        /// property name, and the int parameter stops a non-integer key from compiling.
        /// </summary>
        public static UnterrichteFehlzeitenSingle ByKey(this DataServiceQuery<UnterrichteFehlzeiten> _source, int iD)
        {
            // "ID" is the property name used for the key; with iD = 7 the dictionary holds one
            // entry, ID → 7 boxed as int, and OData key syntax renders a single-part key as the
            // bare value, as in (7).
            IDictionary<string, object> _keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            // Same construction as the dictionary overload, so ByKey(7) and a dictionary holding
            // only ID → 7 yield equal paths.
            return new UnterrichteFehlzeitenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Overloads named ByKey are told apart only by the receiver type, so calling it on a
        /// DataServiceQuery&lt;UnterrichteInhalte&gt; can only produce an UnterrichteInhalteSingle.
        /// </summary>
        public static UnterrichteInhalteSingle ByKey(this DataServiceQuery<UnterrichteInhalte> _source, IDictionary<string, object> _keys)
        {
            return new UnterrichteInhalteSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Being an extension method, this can be invoked on a null _source; reading
        /// _source.Context then throws NullReferenceException before any key is formatted.
        /// </summary>
        public static UnterrichteInhalteSingle ByKey(this DataServiceQuery<UnterrichteInhalte> _source, int iD)
        {
            IDictionary<string, object> _keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            // The context is passed on unchanged, so the new single query is attached to the same
            // DataServiceContext as the set query it was built from.
            return new UnterrichteInhalteSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// An empty or null dictionary is forwarded as it is, so what GetKeyString does with it
        /// decides the outcome for UnterrichteKategorien.
        /// </summary>
        public static UnterrichteKategorienSingle ByKey(this DataServiceQuery<UnterrichteKategorien> _source, IDictionary<string, object> _keys)
        {
            return new UnterrichteKategorienSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// A caller holding a long ID must cast it explicitly here, because C# has no implicit
        /// conversion from long to int.
        /// </summary>
        public static UnterrichteKategorienSingle ByKey(this DataServiceQuery<UnterrichteKategorien> _source, int iD)
        {
            // The dictionary is local and is dropped once the key text is built; the returned
            // Single keeps only the context and the path string.
            IDictionary<string, object> _keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new UnterrichteKategorienSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Dictionary keys use the default string comparer, which is case-sensitive, so "id" and
        /// "ID" count as different names and only the spelling the entity uses matches its key.
        /// </summary>
        public static UnterrichteKlassenbuchSingle ByKey(this DataServiceQuery<UnterrichteKlassenbuch> _source, IDictionary<string, object> _keys)
        {
            return new UnterrichteKlassenbuchSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// No range check happens here: zero or negative IDs are formatted and sent into the path
        /// just like positive ones.
        /// </summary>
        public static UnterrichteKlassenbuchSingle ByKey(this DataServiceQuery<UnterrichteKlassenbuch> _source, int iD)
        {
            // The collection initializer calls Add, so adding a second "ID" entry here would throw
            // ArgumentException at run time rather than overwrite the first.
            IDictionary<string, object> _keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new UnterrichteKlassenbuchSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// UnterrichteKlassenbuchAnwesenheiten follows the same pattern; callers with a dynamic or
        /// generic key source use this overload.
        /// </summary>
        public static UnterrichteKlassenbuchAnwesenheitenSingle ByKey(this DataServiceQuery<UnterrichteKlassenbuchAnwesenheiten> _source, IDictionary<string, object> _keys)
        {
            return new UnterrichteKlassenbuchAnwesenheitenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Each call builds a new Single object; nothing is cached, so two calls with the same iD
        /// give two separate objects over equal paths.
        /// </summary>
        public static UnterrichteKlassenbuchAnwesenheitenSingle ByKey(this DataServiceQuery<UnterrichteKlassenbuchAnwesenheiten> _source, int iD)
        {
            IDictionary<string, object> _keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new UnterrichteKlassenbuchAnwesenheitenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// UnterrichteTnReg takes the shared route: dictionary to key text, key text to path, path
        /// and context to Single.
        /// </summary>
        public static UnterrichteTnRegSingle ByKey(this DataServiceQuery<UnterrichteTnReg> _source, IDictionary<string, object> _keys)
        {
            return new UnterrichteTnRegSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// The int argument is boxed into object when it is stored, and GetKeyString sees it as an
        /// int value.
        /// </summary>
        public static UnterrichteTnRegSingle ByKey(this DataServiceQuery<UnterrichteTnReg> _source, int iD)
        {
            IDictionary<string, object> _keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new UnterrichteTnRegSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Unterrichtsdurchführung is one of the entities here with a long key; this overload does
        /// not convert values, so the caller decides whether ID is boxed as int or long.
        /// </summary>
        public static UnterrichtsdurchführungSingle ByKey(this DataServiceQuery<Unterrichtsdurchführung> _source, IDictionary<string, object> _keys)
        {
            return new UnterrichtsdurchführungSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Takes a long; an int argument such as 42 converts implicitly, so the dictionary stores a
        /// boxed 42L rather than an int.
        /// </summary>
        public static UnterrichtsdurchführungSingle ByKey(this DataServiceQuery<Unterrichtsdurchführung> _source, long iD)
        {
            IDictionary<string, object> _keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new UnterrichtsdurchführungSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Cast an existing single object
        /// </summary>
        /// <param name="_source">The current single query to cast to a new type</param>
        /// <returns>A single cast to type Unterrichtsdurchführung</returns>
        /// <remarks>
        /// Use this single only on query paths that reference a single navigation property that is of the derived type which follows this cast method.
        /// </remarks>
        public static UnterrichtsdurchführungSingle CastToUnterrichtsdurchführung(this DataServiceQuerySingle<EntryBase> _source)
        {		
            // CastTo yields a DataServiceQuerySingle typed to the derived entity; only its path is
            // kept, because the result is rewrapped rather than returned.
            DataServiceQuerySingle<Unterrichtsdurchführung> query = _source.CastTo<Unterrichtsdurchführung>();
            // GetPath(null) returns the cast query's path with no further segment appended; the
            // Single is built around the source's context, not the cast query's.
            return new UnterrichtsdurchführungSingle(_source.Context, query.GetPath(null));
        }

        /// <summary>
        /// Unterrichtsplanung keys, like those of Unterrichtsdurchführung, are long, so any integer
        /// in a dictionary here should be boxed as long to match the typed overload.
        /// </summary>
        public static UnterrichtsplanungSingle ByKey(this DataServiceQuery<Unterrichtsplanung> _source, IDictionary<string, object> _keys)
        {
            return new UnterrichtsplanungSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// A key above int.MaxValue (2147483647), for example 3000000000, can only be passed
        /// through this long overload or through the dictionary.
        /// </summary>
        public static UnterrichtsplanungSingle ByKey(this DataServiceQuery<Unterrichtsplanung> _source, long iD)
        {
            IDictionary<string, object> _keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new UnterrichtsplanungSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Cast an existing single object
        /// </summary>
        /// <param name="_source">The current single query to cast to a new type</param>
        /// <returns>A single cast to type Unterrichtsplanung</returns>
        /// <remarks>
        /// Use this single only on query paths that reference a single navigation property that is of the derived type which follows this cast method.
        /// </remarks>
        public static UnterrichtsplanungSingle CastToUnterrichtsplanung(this DataServiceQuerySingle<EntryBase> _source)
        {		
            // The cast has two steps, as for Unterrichtsdurchführung: narrow from EntryBase with
            // CastTo, then take the path with GetPath(null) and rebuild the Single around the
            // original context.
            DataServiceQuerySingle<Unterrichtsplanung> query = _source.CastTo<Unterrichtsplanung>();
            return new UnterrichtsplanungSingle(_source.Context, query.GetPath(null));
        }

        /// <summary>
        /// Urlaub is addressed through its key dictionary; the Single type returned is fixed by the
        /// receiver's element type.
        /// </summary>
        public static UrlaubSingle ByKey(this DataServiceQuery<Urlaub> _source, IDictionary<string, object> _keys)
        {
            return new UrlaubSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// The "ID" literal must match the key property name exactly, since the name written here
        /// is what GetKeyString formats.
        /// </summary>
        public static UrlaubSingle ByKey(this DataServiceQuery<Urlaub> _source, int iD)
        {
            IDictionary<string, object> _keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new UrlaubSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// The general overload for User; its dictionary entries are forwarded exactly as the
        /// caller built them.
        /// </summary>
        public static UserSingle ByKey(this DataServiceQuery<User> _source, IDictionary<string, object> _keys)
        {
            return new UserSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// A User is looked up by its int ID; the receiver query must be the User entity set, or a
        /// query on it, for GetKeyPath to extend.
        /// </summary>
        public static UserSingle ByKey(this DataServiceQuery<User> _source, int iD)
        {
            IDictionary<string, object> _keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new UserSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// UserCodes is keyed by a string property named Code, so a dictionary passed here needs an
        /// entry under that exact name.
        /// </summary>
        public static UserCodesSingle ByKey(this DataServiceQuery<UserCodes> _source, IDictionary<string, object> _keys)
        {
            return new UserCodesSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// The value goes into the dictionary without any check, so a null code reaches
        /// GetKeyString as given; under OData key syntax a string key appears quoted, as in
        /// ('ABC').
        /// </summary>
        public static UserCodesSingle ByKey(this DataServiceQuery<UserCodes> _source, string code)
        {
            IDictionary<string, object> _keys = new Dictionary<string, object>
            {
                { "Code", code }
            };
            return new UserCodesSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// UserCodesStateChanges follows the same dictionary-to-path route as the other entity sets
        /// in this class.
        /// </summary>
        public static UserCodesStateChangesSingle ByKey(this DataServiceQuery<UserCodesStateChanges> _source, IDictionary<string, object> _keys)
        {
            return new UserCodesStateChangesSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Unlike UserCodes, which uses a string Code, this entity uses an int ID, so each type's
        /// overload has its own parameter type.
        /// </summary>
        public static UserCodesStateChangesSingle ByKey(this DataServiceQuery<UserCodesStateChanges> _source, int iD)
        {
            IDictionary<string, object> _keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new UserCodesStateChangesSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// UserMessageReg dictionary overload; the order of steps is again key text first, then
        /// path, then Single.
        /// </summary>
        public static UserMessageRegSingle ByKey(this DataServiceQuery<UserMessageReg> _source, IDictionary<string, object> _keys)
        {
            return new UserMessageRegSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Single int key under "ID"; for iD = 15 the key part of the path is (15).
        /// </summary>
        public static UserMessageRegSingle ByKey(this DataServiceQuery<UserMessageReg> _source, int iD)
        {
            IDictionary<string, object> _keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new UserMessageRegSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Verbleibsgruende is reached the same way; no request is made when this returns, only the
        /// path is built.
        /// </summary>
        public static VerbleibsgruendeSingle ByKey(this DataServiceQuery<Verbleibsgruende> _source, IDictionary<string, object> _keys)
        {
            return new VerbleibsgruendeSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// The typed parameter gives compile-time checking that the dictionary overload lacks.
        /// </summary>
        public static VerbleibsgruendeSingle ByKey(this DataServiceQuery<Verbleibsgruende> _source, int iD)
        {
            IDictionary<string, object> _keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new VerbleibsgruendeSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Vereinsdaten dictionary overload, forwarding the caller's entries unchanged.
        /// </summary>
        public static VereinsdatenSingle ByKey(this DataServiceQuery<Vereinsdaten> _source, IDictionary<string, object> _keys)
        {
            return new VereinsdatenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// One-entry dictionary built from iD, then formatted and joined to the set path like every
        /// typed overload here.
        /// </summary>
        public static VereinsdatenSingle ByKey(this DataServiceQuery<Vereinsdaten> _source, int iD)
        {
            IDictionary<string, object> _keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new VereinsdatenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// VereinsdatenSportarten uses the general dictionary route.
        /// </summary>
        public static VereinsdatenSportartenSingle ByKey(this DataServiceQuery<VereinsdatenSportarten> _source, IDictionary<string, object> _keys)
        {
            return new VereinsdatenSportartenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// The int ID is boxed into the key dictionary under "ID" before it is formatted.
        /// </summary>
        public static VereinsdatenSportartenSingle ByKey(this DataServiceQuery<VereinsdatenSportarten> _source, int iD)
        {
            IDictionary<string, object> _keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new VereinsdatenSportartenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Verfahrenszweige is keyed by a string named Nummer, so a dictionary passed here needs
        /// that name rather than "ID".
        /// </summary>
        public static VerfahrenszweigeSingle ByKey(this DataServiceQuery<Verfahrenszweige> _source, IDictionary<string, object> _keys)
        {
            return new VerfahrenszweigeSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Although the name suggests a number, the key is a string here: "12" is formatted as a
        /// quoted literal ('12'), not as the number 12.
        /// </summary>
        public static VerfahrenszweigeSingle ByKey(this DataServiceQuery<Verfahrenszweige> _source, string nummer)
        {
            IDictionary<string, object> _keys = new Dictionary<string, object>
            {
                { "Nummer", nummer }
            };
            return new VerfahrenszweigeSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Verträge has a composite key, so a dictionary passed here must hold both Version and
        /// VertragsNr; with only one of them it no longer describes the key the entity declares.
        /// </summary>
        public static VerträgeSingle ByKey(this DataServiceQuery<Verträge> _source, IDictionary<string, object> _keys)
        {
            return new VerträgeSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Both int parameters are positional, version first and then vertragsNr; swapping the
        /// arguments still compiles and addresses a different entity.
        /// </summary>
        public static VerträgeSingle ByKey(this DataServiceQuery<Verträge> _source, int version, int vertragsNr)
        {
            // Both parts go into one dictionary, so GetKeyString renders them together as named
            // pairs, such as Version=2 and VertragsNr=1001, inside one pair of parentheses rather
            // than as the bare value used for single keys.
            IDictionary<string, object> _keys = new Dictionary<string, object>
            {
                { "Version", version },
                { "VertragsNr", vertragsNr }
            };
            return new VerträgeSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// VerträgeBedingungen, unlike Verträge, has a single int key, so its typed overload takes
        /// one argument.
        /// </summary>
        public static VerträgeBedingungenSingle ByKey(this DataServiceQuery<VerträgeBedingungen> _source, IDictionary<string, object> _keys)
        {
            return new VerträgeBedingungenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Builds the single-entry key from iD and follows the shared construction.
        /// </summary>
        public static VerträgeBedingungenSingle ByKey(this DataServiceQuery<VerträgeBedingungen> _source, int iD)
        {
            IDictionary<string, object> _keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new VerträgeBedingungenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// VerträgePersonen dictionary overload; the entries are passed straight to GetKeyString.
        /// </summary>
        public static VerträgePersonenSingle ByKey(this DataServiceQuery<VerträgePersonen> _source, IDictionary<string, object> _keys)
        {
            return new VerträgePersonenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Single int ID, boxed under "ID"; the result is a VerträgePersonenSingle on the same
        /// context.
        /// </summary>
        public static VerträgePersonenSingle ByKey(this DataServiceQuery<VerträgePersonen> _source, int iD)
        {
            IDictionary<string, object> _keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new VerträgePersonenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// VerträgeStandorte follows the shared pattern for entities with a single int key.
        /// </summary>
        public static VerträgeStandorteSingle ByKey(this DataServiceQuery<VerträgeStandorte> _source, IDictionary<string, object> _keys)
        {
            return new VerträgeStandorteSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Each call allocates its own dictionary, so concurrent calls share no key state apart
        /// from the context object.
        /// </summary>
        public static VerträgeStandorteSingle ByKey(this DataServiceQuery<VerträgeStandorte> _source, int iD)
        {
            IDictionary<string, object> _keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new VerträgeStandorteSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// VerträgeZuständigkeiten can be reached either by key from its own set here or by casting
        /// a single query further below.
        /// </summary>
        public static VerträgeZuständigkeitenSingle ByKey(this DataServiceQuery<VerträgeZuständigkeiten> _source, IDictionary<string, object> _keys)
        {
            return new VerträgeZuständigkeitenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Typed int-key overload, built the same way as the other single-ID entities.
        /// </summary>
        public static VerträgeZuständigkeitenSingle ByKey(this DataServiceQuery<VerträgeZuständigkeiten> _source, int iD)
        {
            IDictionary<string, object> _keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new VerträgeZuständigkeitenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Cast an existing single object
        /// </summary>
        /// <param name="_source">The current single query to cast to a new type</param>
        /// <returns>A single cast to type VerträgeZuständigkeiten</returns>
        /// <remarks>
        /// Use this single only on query paths that reference a single navigation property that is of the derived type which follows this cast method.
        /// </remarks>
        public static VerträgeZuständigkeitenSingle CastToVerträgeZuständigkeiten(this DataServiceQuerySingle<ZustaendigkeitenBase> _source)
        {		
            // Unlike the other casts, the source here is a single query on ZustaendigkeitenBase,
            // not EntryBase, so this method is offered only on navigations typed to that base.
            DataServiceQuerySingle<VerträgeZuständigkeiten> query = _source.CastTo<VerträgeZuständigkeiten>();
            // The path from GetPath(null) already includes the cast, so the returned Single
            // targets VerträgeZuständigkeiten while keeping the source's context.
            return new VerträgeZuständigkeitenSingle(_source.Context, query.GetPath(null));
        }
        
        /// <summary>
        /// Vertragsarten dictionary overload.
        /// </summary>
        public static VertragsartenSingle ByKey(this DataServiceQuery<Vertragsarten> _source, IDictionary<string, object> _keys)
        {
            return new VertragsartenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Int key under "ID", formatted and appended to the Vertragsarten set path.
        /// </summary>
        public static VertragsartenSingle ByKey(this DataServiceQuery<Vertragsarten> _source, int iD)
        {
            IDictionary<string, object> _keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new VertragsartenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// VitaCheckTn has a long key and is also reachable by a cast from EntryBase further below.
        /// </summary>
        public static VitaCheckTnSingle ByKey(this DataServiceQuery<VitaCheckTn> _source, IDictionary<string, object> _keys)
        {
            return new VitaCheckTnSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// The long parameter accepts int arguments through implicit widening; the boxed value is
        /// always a long here.
        /// </summary>
        public static VitaCheckTnSingle ByKey(this DataServiceQuery<VitaCheckTn> _source, long iD)
        {
            IDictionary<string, object> _keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new VitaCheckTnSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Cast an existing single object
        /// </summary>
        /// <param name="_source">The current single query to cast to a new type</param>
        /// <returns>A single cast to type VitaCheckTn</returns>
        /// <remarks>
        /// Use this single only on query paths that reference a single navigation property that is of the derived type which follows this cast method.
        /// </remarks>
        public static VitaCheckTnSingle CastToVitaCheckTn(this DataServiceQuerySingle<EntryBase> _source)
        {		
            // Narrows an EntryBase single query to VitaCheckTn; the typed intermediate exists only
            // so that its path can be read.
            DataServiceQuerySingle<VitaCheckTn> query = _source.CastTo<VitaCheckTn>();
            // GetPath(null) yields the cast query's path unchanged, and that path becomes the
            // address of the new VitaCheckTnSingle.
            return new VitaCheckTnSingle(_source.Context, query.GetPath(null));
        }

        /// <summary>
        /// VitaCheckTnAktionen dictionary overload; as with the other long-keyed types, supply ID
        /// as a boxed long to match the typed overload.
        /// </summary>
        public static VitaCheckTnAktionenSingle ByKey(this DataServiceQuery<VitaCheckTnAktionen> _source, IDictionary<string, object> _keys)
        {
            return new VitaCheckTnAktionenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Typed long-key overload; a value such as 5000000000 fits only because the parameter is
        /// long.
        /// </summary>
        public static VitaCheckTnAktionenSingle ByKey(this DataServiceQuery<VitaCheckTnAktionen> _source, long iD)
        {
            IDictionary<string, object> _keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new VitaCheckTnAktionenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Cast an existing single object
        /// </summary>
        /// <param name="_source">The current single query to cast to a new type</param>
        /// <returns>A single cast to type VitaCheckTnAktionen</returns>
        /// <remarks>
        /// Use this single only on query paths that reference a single navigation property that is of the derived type which follows this cast method.
        /// </remarks>
        public static VitaCheckTnAktionenSingle CastToVitaCheckTnAktionen(this DataServiceQuerySingle<EntryBase> _source)
        {		
            // Same cast-and-rewrap steps as for VitaCheckTn, with VitaCheckTnAktionen as the
            // target type.
            DataServiceQuerySingle<VitaCheckTnAktionen> query = _source.CastTo<VitaCheckTnAktionen>();
            return new VitaCheckTnAktionenSingle(_source.Context, query.GetPath(null));
        }
        
        /// <summary>
        /// VitaCheckTnKategorien goes back to a plain int key with no cast helper.
        /// </summary>
        public static VitaCheckTnKategorienSingle ByKey(this DataServiceQuery<VitaCheckTnKategorien> _source, IDictionary<string, object> _keys)
        {
            return new VitaCheckTnKategorienSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Builds the one-entry key and forwards it like the other int overloads.
        /// </summary>
        public static VitaCheckTnKategorienSingle ByKey(this DataServiceQuery<VitaCheckTnKategorien> _source, int iD)
        {
            IDictionary<string, object> _keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new VitaCheckTnKategorienSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// VitaCheckVorlagen dictionary overload, forwarding entries unchanged.
        /// </summary>
        public static VitaCheckVorlagenSingle ByKey(this DataServiceQuery<VitaCheckVorlagen> _source, IDictionary<string, object> _keys)
        {
            return new VitaCheckVorlagenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Int ID key; the value is boxed, then formatted by GetKeyString using the source's
        /// context.
        /// </summary>
        public static VitaCheckVorlagenSingle ByKey(this DataServiceQuery<VitaCheckVorlagen> _source, int iD)
        {
            IDictionary<string, object> _keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new VitaCheckVorlagenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// VitaCheckVorlagenAktionen takes the shared dictionary route.
        /// </summary>
        public static VitaCheckVorlagenAktionenSingle ByKey(this DataServiceQuery<VitaCheckVorlagenAktionen> _source, IDictionary<string, object> _keys)
        {
            return new VitaCheckVorlagenAktionenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Single int ID, written under the "ID" property name.
        /// </summary>
        public static VitaCheckVorlagenAktionenSingle ByKey(this DataServiceQuery<VitaCheckVorlagenAktionen> _source, int iD)
        {
            IDictionary<string, object> _keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new VitaCheckVorlagenAktionenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// VitaCheckVorlagenKategorien dictionary overload.
        /// </summary>
        public static VitaCheckVorlagenKategorienSingle ByKey(this DataServiceQuery<VitaCheckVorlagenKategorien> _source, IDictionary<string, object> _keys)
        {
            return new VitaCheckVorlagenKategorienSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// A one-entry key built from iD, turned into a path on the VitaCheckVorlagenKategorien
        /// set.
        /// </summary>
        public static VitaCheckVorlagenKategorienSingle ByKey(this DataServiceQuery<VitaCheckVorlagenKategorien> _source, int iD)
        {
            IDictionary<string, object> _keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new VitaCheckVorlagenKategorienSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// VitaCheckVorlagenStatus uses the same key-to-path construction.
        /// </summary>
        public static VitaCheckVorlagenStatusSingle ByKey(this DataServiceQuery<VitaCheckVorlagenStatus> _source, IDictionary<string, object> _keys)
        {
            return new VitaCheckVorlagenStatusSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// The typed int overload; callers with an int ID do not need to build a dictionary.
        /// </summary>
        public static VitaCheckVorlagenStatusSingle ByKey(this DataServiceQuery<VitaCheckVorlagenStatus> _source, int iD)
        {
            IDictionary<string, object> _keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new VitaCheckVorlagenStatusSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Vorgänge dictionary overload; the type name contains a non-ASCII letter, which C# allows
        /// in identifiers.
        /// </summary>
        public static VorgängeSingle ByKey(this DataServiceQuery<Vorgänge> _source, IDictionary<string, object> _keys)
        {
            return new VorgängeSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Int ID keyed under "ID"; the returned VorgängeSingle shares the set query's context.
        /// </summary>
        public static VorgängeSingle ByKey(this DataServiceQuery<Vorgänge> _source, int iD)
        {
            IDictionary<string, object> _keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new VorgängeSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// VorgängeArbeitsschritte dictionary overload.
        /// </summary>
        public static VorgängeArbeitsschritteSingle ByKey(this DataServiceQuery<VorgängeArbeitsschritte> _source, IDictionary<string, object> _keys)
        {
            return new VorgängeArbeitsschritteSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Single int key, formatted and appended in the same order as every other typed overload.
        /// </summary>
        public static VorgängeArbeitsschritteSingle ByKey(this DataServiceQuery<VorgängeArbeitsschritte> _source, int iD)
        {
            IDictionary<string, object> _keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new VorgängeArbeitsschritteSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// VorgängeArbeitsschritteStatus follows the dictionary-to-path pattern.
        /// </summary>
        public static VorgängeArbeitsschritteStatusSingle ByKey(this DataServiceQuery<VorgängeArbeitsschritteStatus> _source, IDictionary<string, object> _keys)
        {
            return new VorgängeArbeitsschritteStatusSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// The boxed int ID becomes the sole key part, e.g. (3) for iD = 3.
        /// </summary>
        public static VorgängeArbeitsschritteStatusSingle ByKey(this DataServiceQuery<VorgängeArbeitsschritteStatus> _source, int iD)
        {
            IDictionary<string, object> _keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new VorgängeArbeitsschritteStatusSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// VorgängeKontaktarten dictionary overload; entries go through unchanged.
        /// </summary>
        public static VorgängeKontaktartenSingle ByKey(this DataServiceQuery<VorgängeKontaktarten> _source, IDictionary<string, object> _keys)
        {
            return new VorgängeKontaktartenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Typed int overload building the one-entry "ID" dictionary.
        /// </summary>
        public static VorgängeKontaktartenSingle ByKey(this DataServiceQuery<VorgängeKontaktarten> _source, int iD)
        {
            IDictionary<string, object> _keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new VorgängeKontaktartenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// VorgängeOutlookConversations is addressed by key the same way as the other entity sets.
        /// </summary>
        public static VorgängeOutlookConversationsSingle ByKey(this DataServiceQuery<VorgängeOutlookConversations> _source, IDictionary<string, object> _keys)
        {
            return new VorgängeOutlookConversationsSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Int ID key; like every ByKey here, this only composes a path and makes no request.
        /// </summary>
        public static VorgängeOutlookConversationsSingle ByKey(this DataServiceQuery<VorgängeOutlookConversations> _source, int iD)
        {
            IDictionary<string, object> _keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            // The Single is created last, after the key text and path have both been built from
            // the source query's context.
            return new VorgängeOutlookConversationsSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
}
