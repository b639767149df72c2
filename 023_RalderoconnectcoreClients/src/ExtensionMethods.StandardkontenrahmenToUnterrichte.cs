/*
 * Builds single-entity query objects over an OData service. Most methods come in pairs. One method
 * takes a caller-built dictionary of key names and values. The other takes a typed key value, puts
 * it into a new dictionary under that entity's key property name, and follows the same steps. Each
 * pair turns the keys into a key-segment string with Serializer.GetKeyString, appends it to the
 * source query's request path with GetKeyPath, and wraps the resulting path together with the
 * source's context in the matching Single type. The CastTo methods instead add a derived-type
 * segment to an existing single-entity query.
 */
namespace Raldero.connect.core.Clients
{
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.StandardkontenrahmenKonten
        /// </summary>
        public static Raldero.connect.core.Clients.StandardkontenrahmenKontenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.StandardkontenrahmenKonten> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Generic lookup for StandardkontenrahmenKonten. The caller's dictionary goes to
            // Serializer.GetKeyString unchanged, so its entry names must match the entity's key
            // property names exactly, and composite keys are passed here as several entries.
            // GetKeyString formats the key text using the source's context. GetKeyPath then
            // appends that text to the source query's path. The new object receives the same
            // context as the source, so it works against the same DataServiceContext instance as
            // the query it was built from.
            return new Raldero.connect.core.Clients.StandardkontenrahmenKontenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.StandardkontenrahmenKonten
        /// </summary>
        public static Raldero.connect.core.Clients.StandardkontenrahmenKontenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.StandardkontenrahmenKonten> _source, int iD)
        {
            // A new dictionary is created on every call, so concurrent or repeated lookups share
            // no key state through this method.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
            // The entry name must be spelled exactly "ID", because GetKeyString writes the name it
            // is given for this entity. Any other spelling is not matched to the key property
            // here.
            _keys["ID"] = iD;
            // Worked example: iD = 42 gives a one-entry map {ID: 42}. Under the default
            // parentheses key convention, GetKeyString formats this as (42). GetKeyPath appends it
            // to the StandardkontenrahmenKonten set path, and the result is that path ending in
            // (42), wrapped with the source's context.
            return new Raldero.connect.core.Clients.StandardkontenrahmenKontenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.Steuerarten
        /// </summary>
        public static Raldero.connect.core.Clients.SteuerartenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Steuerarten> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Dictionary overload for Steuerarten. Use it when the key values are already gathered
            // as name/value pairs. It follows the same GetKeyString then GetKeyPath sequence as
            // the typed overload below, so both produce the same path for the same single key.
            return new Raldero.connect.core.Clients.SteuerartenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.Steuerarten
        /// </summary>
        public static Raldero.connect.core.Clients.SteuerartenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Steuerarten> _source, int iD)
        {
            // The typed overload is chosen whenever the argument is an int. It is a shortcut for a
            // dictionary with the single entry ID.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
            // The boxed int is stored as object. GetKeyString formats it according to its runtime
            // type, Int32.
            _keys["ID"] = iD;
            // Example: iD = 7 becomes {ID: 7}. This is formatted as the key segment for 7,
            // appended to the Steuerarten path, and wrapped in a SteuerartenSingle that shares
            // _source.Context.
            return new Raldero.connect.core.Clients.SteuerartenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.Straßen
        /// </summary>
        public static Raldero.connect.core.Clients.StraßenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Straßen> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Generic lookup for Straßen. Unlike most entities in this class, its key property is
            // named Id, so a hand-built dictionary must use that casing for the name to match.
            return new Raldero.connect.core.Clients.StraßenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.Straßen
        /// </summary>
        public static Raldero.connect.core.Clients.StraßenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Straßen> _source, int id)
        {
            // Fresh single-entry map. The Dictionary created here uses the default string
            // comparer, which is case-sensitive, so "Id" and "ID" would be two different entries.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
            // The key name is "Id", not "ID", which matches the parameter name id. Changing the
            // casing here changes the name handed to GetKeyString.
            _keys["Id"] = id;
            // Example: id = 310 yields {Id: 310}. This becomes the Straßen path with the key for
            // 310 appended, held by a StraßenSingle on the source's context.
            return new Raldero.connect.core.Clients.StraßenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.SummenSaldenKonfig
        /// </summary>
        public static Raldero.connect.core.Clients.SummenSaldenKonfigSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.SummenSaldenKonfig> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Dictionary overload for SummenSaldenKonfig. The path is built from _source.Context
            // and _source itself, so a source query from a different context produces a path under
            // that other context's base.
            return new Raldero.connect.core.Clients.SummenSaldenKonfigSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.SummenSaldenKonfig
        /// </summary>
        public static Raldero.connect.core.Clients.SummenSaldenKonfigSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.SummenSaldenKonfig> _source, int iD)
        {
            // Integer key overload. There is no range check here, so zero or negative values are
            // formatted and appended just like positive ones.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
            // The key is stored under "ID", the name used for SummenSaldenKonfig.
            _keys["ID"] = iD;
            // Example: iD = 0 still produces a valid key path ending in the key for 0. Whether an
            // entity with that key exists is not checked by this method.
            return new Raldero.connect.core.Clients.SummenSaldenKonfigSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.Teams
        /// </summary>
        public static Raldero.connect.core.Clients.TeamsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Teams> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Dictionary overload for Teams. An empty or mismatched dictionary is not validated
            // here. Whatever GetKeyString does with it decides the outcome.
            return new Raldero.connect.core.Clients.TeamsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.Teams
        /// </summary>
        public static Raldero.connect.core.Clients.TeamsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Teams> _source, int iD)
        {
            // A separate dictionary per call, which is needed because the dictionary is built from
            // the single int argument.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
            // Single-key entity: only "ID" is set.
            _keys["ID"] = iD;
            // Example: iD = 12 gives the Teams path plus the key segment for 12, returned as a
            // TeamsSingle.
            return new Raldero.connect.core.Clients.TeamsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.TeamZuordnung
        /// </summary>
        public static Raldero.connect.core.Clients.TeamZuordnungSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.TeamZuordnung> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Dictionary overload for TeamZuordnung. Both overloads of this pair end in the same
            // constructor call, so their results differ only in how the key map was obtained.
            return new Raldero.connect.core.Clients.TeamZuordnungSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.TeamZuordnung
        /// </summary>
        public static Raldero.connect.core.Clients.TeamZuordnungSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.TeamZuordnung> _source, int iD)
        {
            // The typed overload builds its own map so callers need not know the key property
            // name.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
            // Key property name for TeamZuordnung is "ID".
            _keys["ID"] = iD;
            // Example: iD = 3 leads to {ID: 3}, then the key text for 3 appended to the
            // TeamZuordnung set path.
            return new Raldero.connect.core.Clients.TeamZuordnungSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.Teilnahmeverlauf
        /// </summary>
        public static Raldero.connect.core.Clients.TeilnahmeverlaufSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Teilnahmeverlauf> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Dictionary overload for Teilnahmeverlauf. This entity is also the target of the
            // TeilnahmeverlaufID keys used by TeilnehmerMaßnahmedaten and Teilnehmerprofil further
            // down, but its own key name is ID.
            return new Raldero.connect.core.Clients.TeilnahmeverlaufSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.Teilnahmeverlauf
        /// </summary>
        public static Raldero.connect.core.Clients.TeilnahmeverlaufSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Teilnahmeverlauf> _source, int iD)
        {
            // New map, filled with one entry below.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
            // Note the name is "ID" here, while dependent entities further down key on
            // "TeilnahmeverlaufID".
            _keys["ID"] = iD;
            // Example: iD = 88 produces the Teilnahmeverlauf path with the key for 88 appended.
            return new Raldero.connect.core.Clients.TeilnahmeverlaufSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.TeilnahmeverlaufsStufen
        /// </summary>
        public static Raldero.connect.core.Clients.TeilnahmeverlaufsStufenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.TeilnahmeverlaufsStufen> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Dictionary overload for TeilnahmeverlaufsStufen, built the same way as the other
            // keyed lookups.
            return new Raldero.connect.core.Clients.TeilnahmeverlaufsStufenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.TeilnahmeverlaufsStufen
        /// </summary>
        public static Raldero.connect.core.Clients.TeilnahmeverlaufsStufenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.TeilnahmeverlaufsStufen> _source, int iD)
        {
            // Typed overload: the map is local and discarded after the path is built.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
            // Key property name "ID".
            _keys["ID"] = iD;
            // Example: iD = 2 gives the TeilnahmeverlaufsStufen path followed by the key segment
            // for 2.
            return new Raldero.connect.core.Clients.TeilnahmeverlaufsStufenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.Teilnehmer
        /// </summary>
        public static Raldero.connect.core.Clients.TeilnehmerSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Teilnehmer> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Dictionary overload for Teilnehmer. Teilnehmer can also be reached from a
            // PersonenBase single query through CastToTeilnehmer below, which produces a different
            // path shape for the same kind of result.
            return new Raldero.connect.core.Clients.TeilnehmerSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.Teilnehmer
        /// </summary>
        public static Raldero.connect.core.Clients.TeilnehmerSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Teilnehmer> _source, int iD)
        {
            // Typed overload for addressing a Teilnehmer directly in its own set.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
            // Key property name "ID".
            _keys["ID"] = iD;
            // Example: iD = 1001 results in the Teilnehmer set path plus the key for 1001. Compare
            // CastToTeilnehmer, which keeps the PersonenBase path and adds a type segment instead.
            return new Raldero.connect.core.Clients.TeilnehmerSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Cast the specified single instance to the specified derived type.
        /// </summary>
        public static Raldero.connect.core.Clients.TeilnehmerSingle CastToTeilnehmer(this Microsoft.OData.Client.DataServiceQuerySingle<Raldero.connect.core.Clients.PersonenBase> _source)
        {
            // CastTo leaves the key part of the path alone. It adds a type-cast segment that
            // narrows the PersonenBase query to Teilnehmer. This code does not check that the
            // addressed entity really is a Teilnehmer.
            Microsoft.OData.Client.DataServiceQuerySingle<Raldero.connect.core.Clients.Teilnehmer> _result = _source.CastTo<Raldero.connect.core.Clients.Teilnehmer>();
            // GetPath(null) takes the cast query's path with no extra segment appended. Wrapping
            // it with _source.Context keeps the result on the same context as the original query.
            // Example: a PersonenBase query keyed to 5 becomes that same path with a Teilnehmer
            // type segment after the key.
            return new Raldero.connect.core.Clients.TeilnehmerSingle(_source.Context, _result.GetPath(null));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.TeilnehmerEmawDaten
        /// </summary>
        public static Raldero.connect.core.Clients.TeilnehmerEmawDatenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.TeilnehmerEmawDaten> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Dictionary overload for TeilnehmerEmawDaten.
            return new Raldero.connect.core.Clients.TeilnehmerEmawDatenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.TeilnehmerEmawDaten
        /// </summary>
        public static Raldero.connect.core.Clients.TeilnehmerEmawDatenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.TeilnehmerEmawDaten> _source, int iD)
        {
            // Typed overload. The map starts empty and gets exactly one entry.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
            // Key property name "ID".
            _keys["ID"] = iD;
            // Example: iD = 19 yields the TeilnehmerEmawDaten path with the key for 19 appended.
            return new Raldero.connect.core.Clients.TeilnehmerEmawDatenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.Teilnehmerfilter
        /// </summary>
        public static Raldero.connect.core.Clients.TeilnehmerfilterSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Teilnehmerfilter> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Dictionary overload for Teilnehmerfilter. The same type is also reachable by casting
            // a FilterCategoriesBase single query, as in CastToTeilnehmerfilter.
            return new Raldero.connect.core.Clients.TeilnehmerfilterSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.Teilnehmerfilter
        /// </summary>
        public static Raldero.connect.core.Clients.TeilnehmerfilterSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Teilnehmerfilter> _source, int iD)
        {
            // Typed overload for direct lookup in the Teilnehmerfilter set.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
            // Key property name "ID".
            _keys["ID"] = iD;
            // Example: iD = 4 leads to the Teilnehmerfilter path plus the key for 4.
            return new Raldero.connect.core.Clients.TeilnehmerfilterSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Cast the specified single instance to the specified derived type.
        /// </summary>
        public static Raldero.connect.core.Clients.TeilnehmerfilterSingle CastToTeilnehmerfilter(this Microsoft.OData.Client.DataServiceQuerySingle<Raldero.connect.core.Clients.FilterCategoriesBase> _source)
        {
            // Narrows a FilterCategoriesBase single query to Teilnehmerfilter. Textbausteinfilter
            // is narrowed from the same base further down, so the type argument here decides which
            // derived type the segment names.
            Microsoft.OData.Client.DataServiceQuerySingle<Raldero.connect.core.Clients.Teilnehmerfilter> _result = _source.CastTo<Raldero.connect.core.Clients.Teilnehmerfilter>();
            // The cast query's own path is reused unchanged (null means no extra segment) and
            // paired with the source's context.
            return new Raldero.connect.core.Clients.TeilnehmerfilterSingle(_source.Context, _result.GetPath(null));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.TeilnehmerfilterReg
        /// </summary>
        public static Raldero.connect.core.Clients.TeilnehmerfilterRegSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.TeilnehmerfilterReg> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Dictionary overload for TeilnehmerfilterReg.
            return new Raldero.connect.core.Clients.TeilnehmerfilterRegSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.TeilnehmerfilterReg
        /// </summary>
        public static Raldero.connect.core.Clients.TeilnehmerfilterRegSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.TeilnehmerfilterReg> _source, int iD)
        {
            // Typed overload. One new dictionary per call.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
            // Key property name "ID".
            _keys["ID"] = iD;
            // Example: iD = 27 produces the TeilnehmerfilterReg path with the key for 27.
            return new Raldero.connect.core.Clients.TeilnehmerfilterRegSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.TeilnehmerFilterzuordnung
        /// </summary>
        public static Raldero.connect.core.Clients.TeilnehmerFilterzuordnungSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.TeilnehmerFilterzuordnung> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Dictionary overload for TeilnehmerFilterzuordnung.
            return new Raldero.connect.core.Clients.TeilnehmerFilterzuordnungSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.TeilnehmerFilterzuordnung
        /// </summary>
        public static Raldero.connect.core.Clients.TeilnehmerFilterzuordnungSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.TeilnehmerFilterzuordnung> _source, int iD)
        {
            // Typed overload, converting the int into the single-entry form GetKeyString expects.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
            // Key property name "ID".
            _keys["ID"] = iD;
            // Example: iD = 56 gives the TeilnehmerFilterzuordnung path followed by the key
            // segment for 56.
            return new Raldero.connect.core.Clients.TeilnehmerFilterzuordnungSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.TeilnehmerfilterZuständigkeiten
        /// </summary>
        public static Raldero.connect.core.Clients.TeilnehmerfilterZuständigkeitenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.TeilnehmerfilterZuständigkeiten> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Dictionary overload for TeilnehmerfilterZuständigkeiten. This type also derives from
            // ZustaendigkeitenBase, as its cast method below shows.
            return new Raldero.connect.core.Clients.TeilnehmerfilterZuständigkeitenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.TeilnehmerfilterZuständigkeiten
        /// </summary>
        public static Raldero.connect.core.Clients.TeilnehmerfilterZuständigkeitenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.TeilnehmerfilterZuständigkeiten> _source, int iD)
        {
            // Typed overload. The key is an int.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
            // Key property name "ID".
            _keys["ID"] = iD;
            // Example: iD = 9 yields the TeilnehmerfilterZuständigkeiten path with the key for 9
            // appended.
            return new Raldero.connect.core.Clients.TeilnehmerfilterZuständigkeitenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Cast the specified single instance to the specified derived type.
        /// </summary>
        public static Raldero.connect.core.Clients.TeilnehmerfilterZuständigkeitenSingle CastToTeilnehmerfilterZuständigkeiten(this Microsoft.OData.Client.DataServiceQuerySingle<Raldero.connect.core.Clients.ZustaendigkeitenBase> _source)
        {
            // Narrows a ZustaendigkeitenBase single query to TeilnehmerfilterZuständigkeiten.
            // CastToTeilnehmerZustaendigkeiten below starts from the same base type but targets a
            // different derived type.
            Microsoft.OData.Client.DataServiceQuerySingle<Raldero.connect.core.Clients.TeilnehmerfilterZuständigkeiten> _result = _source.CastTo<Raldero.connect.core.Clients.TeilnehmerfilterZuständigkeiten>();
            // The result shares the source's context and carries the cast path as is, with no
            // further segment.
            return new Raldero.connect.core.Clients.TeilnehmerfilterZuständigkeitenSingle(_source.Context, _result.GetPath(null));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.TeilnehmerFotos
        /// </summary>
        public static Raldero.connect.core.Clients.TeilnehmerFotosSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.TeilnehmerFotos> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Dictionary overload for TeilnehmerFotos. Here the key property is TeilnehmerID, not
            // ID, so a hand-built map must use that name.
            return new Raldero.connect.core.Clients.TeilnehmerFotosSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.TeilnehmerFotos
        /// </summary>
        public static Raldero.connect.core.Clients.TeilnehmerFotosSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.TeilnehmerFotos> _source, int teilnehmerID)
        {
            // Typed overload, taking the participant id that serves as this entity's key.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
            // The entry name is "TeilnehmerID". Using "ID" here would name a different property in
            // the key text.
            _keys["TeilnehmerID"] = teilnehmerID;
            // Example: teilnehmerID = 1001 gives the TeilnehmerFotos path with the key for 1001,
            // the same number a Teilnehmer lookup for 1001 would use.
            return new Raldero.connect.core.Clients.TeilnehmerFotosSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.TeilnehmerInfos
        /// </summary>
        public static Raldero.connect.core.Clients.TeilnehmerInfosSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.TeilnehmerInfos> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Dictionary overload for TeilnehmerInfos, which like TeilnehmerFotos is keyed by
            // TeilnehmerID.
            return new Raldero.connect.core.Clients.TeilnehmerInfosSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.TeilnehmerInfos
        /// </summary>
        public static Raldero.connect.core.Clients.TeilnehmerInfosSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.TeilnehmerInfos> _source, int teilnehmerID)
        {
            // Typed overload. The parameter name mirrors the key property.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
            // Entry name "TeilnehmerID".
            _keys["TeilnehmerID"] = teilnehmerID;
            // Example: teilnehmerID = 77 produces the TeilnehmerInfos path plus the key for 77.
            return new Raldero.connect.core.Clients.TeilnehmerInfosSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.TeilnehmerMaßnahmedaten
        /// </summary>
        public static Raldero.connect.core.Clients.TeilnehmerMaßnahmedatenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.TeilnehmerMaßnahmedaten> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Dictionary overload for TeilnehmerMaßnahmedaten. Its key property is
            // TeilnahmeverlaufID.
            return new Raldero.connect.core.Clients.TeilnehmerMaßnahmedatenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.TeilnehmerMaßnahmedaten
        /// </summary>
        public static Raldero.connect.core.Clients.TeilnehmerMaßnahmedatenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.TeilnehmerMaßnahmedaten> _source, int teilnahmeverlaufID)
        {
            // Typed overload. The caller passes a Teilnahmeverlauf id.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
            // Entry name "TeilnahmeverlaufID". It must match the key property exactly, including
            // casing.
            _keys["TeilnahmeverlaufID"] = teilnahmeverlaufID;
            // Example: teilnahmeverlaufID = 88 yields the TeilnehmerMaßnahmedaten path with the
            // key for 88, the same number used for the Teilnahmeverlauf lookup.
            return new Raldero.connect.core.Clients.TeilnehmerMaßnahmedatenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.Teilnehmerprofil
        /// </summary>
        public static Raldero.connect.core.Clients.TeilnehmerprofilSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Teilnehmerprofil> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Dictionary overload for Teilnehmerprofil, also keyed by TeilnahmeverlaufID.
            return new Raldero.connect.core.Clients.TeilnehmerprofilSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.Teilnehmerprofil
        /// </summary>
        public static Raldero.connect.core.Clients.TeilnehmerprofilSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Teilnehmerprofil> _source, int teilnahmeverlaufID)
        {
            // Typed overload taking a Teilnahmeverlauf id.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
            // Entry name "TeilnahmeverlaufID", matching TeilnehmerMaßnahmedaten above.
            _keys["TeilnahmeverlaufID"] = teilnahmeverlaufID;
            // Example: teilnahmeverlaufID = 88 gives the Teilnehmerprofil path plus the key for
            // 88.
            return new Raldero.connect.core.Clients.TeilnehmerprofilSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.TeilnehmerprofilBerufsorte
        /// </summary>
        public static Raldero.connect.core.Clients.TeilnehmerprofilBerufsorteSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.TeilnehmerprofilBerufsorte> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Dictionary overload for TeilnehmerprofilBerufsorte. Unlike Teilnehmerprofil, this
            // entity keys on its own ID.
            return new Raldero.connect.core.Clients.TeilnehmerprofilBerufsorteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.TeilnehmerprofilBerufsorte
        /// </summary>
        public static Raldero.connect.core.Clients.TeilnehmerprofilBerufsorteSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.TeilnehmerprofilBerufsorte> _source, int iD)
        {
            // Typed overload for TeilnehmerprofilBerufsorte.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
            // Key property name "ID".
            _keys["ID"] = iD;
            // Example: iD = 140 leads to the TeilnehmerprofilBerufsorte path with the key for 140.
            return new Raldero.connect.core.Clients.TeilnehmerprofilBerufsorteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.TeilnehmerprofilBerufswuensche
        /// </summary>
        public static Raldero.connect.core.Clients.TeilnehmerprofilBerufswuenscheSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.TeilnehmerprofilBerufswuensche> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Dictionary overload for TeilnehmerprofilBerufswuensche.
            return new Raldero.connect.core.Clients.TeilnehmerprofilBerufswuenscheSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.TeilnehmerprofilBerufswuensche
        /// </summary>
        public static Raldero.connect.core.Clients.TeilnehmerprofilBerufswuenscheSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.TeilnehmerprofilBerufswuensche> _source, int iD)
        {
            // Typed overload. The local map is not kept after the call.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
            // Key property name "ID".
            _keys["ID"] = iD;
            // Example: iD = 6 gives the TeilnehmerprofilBerufswuensche path plus the key for 6.
            return new Raldero.connect.core.Clients.TeilnehmerprofilBerufswuenscheSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.TeilnehmerprofilEigenschaften
        /// </summary>
        public static Raldero.connect.core.Clients.TeilnehmerprofilEigenschaftenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.TeilnehmerprofilEigenschaften> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Dictionary overload for TeilnehmerprofilEigenschaften.
            return new Raldero.connect.core.Clients.TeilnehmerprofilEigenschaftenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.TeilnehmerprofilEigenschaften
        /// </summary>
        public static Raldero.connect.core.Clients.TeilnehmerprofilEigenschaftenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.TeilnehmerprofilEigenschaften> _source, int iD)
        {
            // Typed overload for TeilnehmerprofilEigenschaften.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
            // Key property name "ID".
            _keys["ID"] = iD;
            // Example: iD = 31 produces the TeilnehmerprofilEigenschaften path with the key for
            // 31.
            return new Raldero.connect.core.Clients.TeilnehmerprofilEigenschaftenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.TeilnehmerprofilKenntnisse
        /// </summary>
        public static Raldero.connect.core.Clients.TeilnehmerprofilKenntnisseSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.TeilnehmerprofilKenntnisse> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Dictionary overload for TeilnehmerprofilKenntnisse.
            return new Raldero.connect.core.Clients.TeilnehmerprofilKenntnisseSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.TeilnehmerprofilKenntnisse
        /// </summary>
        public static Raldero.connect.core.Clients.TeilnehmerprofilKenntnisseSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.TeilnehmerprofilKenntnisse> _source, int iD)
        {
            // Typed overload for TeilnehmerprofilKenntnisse.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
            // Key property name "ID".
            _keys["ID"] = iD;
            // Example: iD = 15 yields the TeilnehmerprofilKenntnisse path plus the key for 15.
            return new Raldero.connect.core.Clients.TeilnehmerprofilKenntnisseSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.TeilnehmerZustaendigkeiten
        /// </summary>
        public static Raldero.connect.core.Clients.TeilnehmerZustaendigkeitenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.TeilnehmerZustaendigkeiten> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Dictionary overload for TeilnehmerZustaendigkeiten.
            return new Raldero.connect.core.Clients.TeilnehmerZustaendigkeitenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.TeilnehmerZustaendigkeiten
        /// </summary>
        public static Raldero.connect.core.Clients.TeilnehmerZustaendigkeitenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.TeilnehmerZustaendigkeiten> _source, int iD)
        {
            // Typed overload for TeilnehmerZustaendigkeiten.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
            // Key property name "ID".
            _keys["ID"] = iD;
            // Example: iD = 8 gives the TeilnehmerZustaendigkeiten path with the key for 8
            // appended.
            return new Raldero.connect.core.Clients.TeilnehmerZustaendigkeitenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Cast the specified single instance to the specified derived type.
        /// </summary>
        public static Raldero.connect.core.Clients.TeilnehmerZustaendigkeitenSingle CastToTeilnehmerZustaendigkeiten(this Microsoft.OData.Client.DataServiceQuerySingle<Raldero.connect.core.Clients.ZustaendigkeitenBase> _source)
        {
            // Second cast from ZustaendigkeitenBase, this time to TeilnehmerZustaendigkeiten.
            // Picking the wrong one of the two cast methods yields a path naming the other derived
            // type.
            Microsoft.OData.Client.DataServiceQuerySingle<Raldero.connect.core.Clients.TeilnehmerZustaendigkeiten> _result = _source.CastTo<Raldero.connect.core.Clients.TeilnehmerZustaendigkeiten>();
            // The path comes from the cast query as is, and the context comes from the source.
            return new Raldero.connect.core.Clients.TeilnehmerZustaendigkeitenSingle(_source.Context, _result.GetPath(null));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.Telefonjournal
        /// </summary>
        public static Raldero.connect.core.Clients.TelefonjournalSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Telefonjournal> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Dictionary overload for Telefonjournal.
            return new Raldero.connect.core.Clients.TelefonjournalSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.Telefonjournal
        /// </summary>
        public static Raldero.connect.core.Clients.TelefonjournalSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Telefonjournal> _source, int iD)
        {
            // Typed overload for Telefonjournal.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
            // Key property name "ID".
            _keys["ID"] = iD;
            // Example: iD = 250 produces the Telefonjournal path plus the key for 250.
            return new Raldero.connect.core.Clients.TelefonjournalSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.Termine
        /// </summary>
        public static Raldero.connect.core.Clients.TermineSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Termine> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Dictionary overload for Termine.
            return new Raldero.connect.core.Clients.TermineSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.Termine
        /// </summary>
        public static Raldero.connect.core.Clients.TermineSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Termine> _source, int iD)
        {
            // Typed overload for Termine.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
            // Key property name "ID".
            _keys["ID"] = iD;
            // Example: iD = 64 yields the Termine path with the key for 64.
            return new Raldero.connect.core.Clients.TermineSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.Testergebnisse
        /// </summary>
        public static Raldero.connect.core.Clients.TestergebnisseSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Testergebnisse> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Dictionary overload for Testergebnisse. Its key value may be a long, so a hand-built
            // map can hold an Int64 here.
            return new Raldero.connect.core.Clients.TestergebnisseSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.Testergebnisse
        /// </summary>
        public static Raldero.connect.core.Clients.TestergebnisseSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Testergebnisse> _source, long iD)
        {
            // Typed overload taking long. An int argument converts implicitly and still binds
            // here, and values above the int range, such as 5000000000, are accepted.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
            // The boxed value is an Int64. GetKeyString formats it by that runtime type.
            _keys["ID"] = iD;
            // Example: iD = 5000000000 gives the Testergebnisse path with the key for that value,
            // a key an int-typed overload could not express.
            return new Raldero.connect.core.Clients.TestergebnisseSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Cast the specified single instance to the specified derived type.
        /// </summary>
        public static Raldero.connect.core.Clients.TestergebnisseSingle CastToTestergebnisse(this Microsoft.OData.Client.DataServiceQuerySingle<Raldero.connect.core.Clients.EntryBase> _source)
        {
            // Narrows an EntryBase single query to Testergebnisse. It is the only cast in this
            // class from EntryBase.
            Microsoft.OData.Client.DataServiceQuerySingle<Raldero.connect.core.Clients.Testergebnisse> _result = _source.CastTo<Raldero.connect.core.Clients.Testergebnisse>();
            // The cast path is reused with no extra segment and bound to the source's context.
            return new Raldero.connect.core.Clients.TestergebnisseSingle(_source.Context, _result.GetPath(null));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.Textbausteine
        /// </summary>
        public static Raldero.connect.core.Clients.TextbausteineSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Textbausteine> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Dictionary overload for Textbausteine.
            return new Raldero.connect.core.Clients.TextbausteineSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.Textbausteine
        /// </summary>
        public static Raldero.connect.core.Clients.TextbausteineSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Textbausteine> _source, int iD)
        {
            // Typed overload for Textbausteine.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
            // Key property name "ID".
            _keys["ID"] = iD;
            // Example: iD = 11 gives the Textbausteine path plus the key for 11.
            return new Raldero.connect.core.Clients.TextbausteineSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.Textbausteinfilter
        /// </summary>
        public static Raldero.connect.core.Clients.TextbausteinfilterSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Textbausteinfilter> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Dictionary overload for Textbausteinfilter. This type is also reached by casting
            // from FilterCategoriesBase.
            return new Raldero.connect.core.Clients.TextbausteinfilterSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.Textbausteinfilter
        /// </summary>
        public static Raldero.connect.core.Clients.TextbausteinfilterSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Textbausteinfilter> _source, int iD)
        {
            // Typed overload for direct lookup in the Textbausteinfilter set.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
            // Key property name "ID".
            _keys["ID"] = iD;
            // Example: iD = 2 yields the Textbausteinfilter path with the key for 2.
            return new Raldero.connect.core.Clients.TextbausteinfilterSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Cast the specified single instance to the specified derived type.
        /// </summary>
        public static Raldero.connect.core.Clients.TextbausteinfilterSingle CastToTextbausteinfilter(this Microsoft.OData.Client.DataServiceQuerySingle<Raldero.connect.core.Clients.FilterCategoriesBase> _source)
        {
            // Second cast from FilterCategoriesBase, the sibling of CastToTeilnehmerfilter. The
            // type argument decides which derived type the segment names.
            Microsoft.OData.Client.DataServiceQuerySingle<Raldero.connect.core.Clients.Textbausteinfilter> _result = _source.CastTo<Raldero.connect.core.Clients.Textbausteinfilter>();
            // The result holds the cast path unchanged (null adds no segment) and shares the
            // source's context.
            return new Raldero.connect.core.Clients.TextbausteinfilterSingle(_source.Context, _result.GetPath(null));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.TextbausteinfilterReg
        /// </summary>
        public static Raldero.connect.core.Clients.TextbausteinfilterRegSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.TextbausteinfilterReg> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Dictionary overload for TextbausteinfilterReg.
            return new Raldero.connect.core.Clients.TextbausteinfilterRegSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.TextbausteinfilterReg
        /// </summary>
        public static Raldero.connect.core.Clients.TextbausteinfilterRegSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.TextbausteinfilterReg> _source, int iD)
        {
            // Typed overload for TextbausteinfilterReg.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
            // Key property name "ID".
            _keys["ID"] = iD;
            // Example: iD = 21 produces the TextbausteinfilterReg path plus the key for 21.
            return new Raldero.connect.core.Clients.TextbausteinfilterRegSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.TnListenProfile
        /// </summary>
        public static Raldero.connect.core.Clients.TnListenProfileSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.TnListenProfile> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Dictionary overload for TnListenProfile.
            return new Raldero.connect.core.Clients.TnListenProfileSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.TnListenProfile
        /// </summary>
        public static Raldero.connect.core.Clients.TnListenProfileSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.TnListenProfile> _source, int iD)
        {
            // Typed overload for TnListenProfile.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
            // Key property name "ID".
            _keys["ID"] = iD;
            // Example: iD = 5 yields the TnListenProfile path with the key for 5.
            return new Raldero.connect.core.Clients.TnListenProfileSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.Transaktionen
        /// </summary>
        public static Raldero.connect.core.Clients.TransaktionenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Transaktionen> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Dictionary overload for Transaktionen.
            return new Raldero.connect.core.Clients.TransaktionenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.Transaktionen
        /// </summary>
        public static Raldero.connect.core.Clients.TransaktionenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Transaktionen> _source, int iD)
        {
            // Typed overload for Transaktionen. Its key is an int, unlike the long key of
            // Testergebnisse.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
            // Key property name "ID".
            _keys["ID"] = iD;
            // Example: iD = 900 gives the Transaktionen path plus the key for 900.
            return new Raldero.connect.core.Clients.TransaktionenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.TransaktionenMeldungen
        /// </summary>
        public static Raldero.connect.core.Clients.TransaktionenMeldungenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.TransaktionenMeldungen> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Dictionary overload for TransaktionenMeldungen.
            return new Raldero.connect.core.Clients.TransaktionenMeldungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.TransaktionenMeldungen
        /// </summary>
        public static Raldero.connect.core.Clients.TransaktionenMeldungenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.TransaktionenMeldungen> _source, int iD)
        {
            // Typed overload for TransaktionenMeldungen.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
            // Key property name "ID".
            _keys["ID"] = iD;
            // Example: iD = 901 produces the TransaktionenMeldungen path with the key for 901.
            return new Raldero.connect.core.Clients.TransaktionenMeldungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.UnregisteredUsers
        /// </summary>
        public static Raldero.connect.core.Clients.UnregisteredUsersSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.UnregisteredUsers> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Dictionary overload for UnregisteredUsers.
            return new Raldero.connect.core.Clients.UnregisteredUsersSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.UnregisteredUsers
        /// </summary>
        public static Raldero.connect.core.Clients.UnregisteredUsersSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.UnregisteredUsers> _source, int iD)
        {
            // Typed overload for UnregisteredUsers.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
            // Key property name "ID".
            _keys["ID"] = iD;
            // Example: iD = 13 yields the UnregisteredUsers path plus the key for 13.
            return new Raldero.connect.core.Clients.UnregisteredUsersSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.Unterrichte
        /// </summary>
        public static Raldero.connect.core.Clients.UnterrichteSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Unterrichte> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Dictionary overload for Unterrichte, the last entity set handled in this class.
            return new Raldero.connect.core.Clients.UnterrichteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Get an entity of type Raldero.connect.core.Clients.Unterrichte
        /// </summary>
        public static Raldero.connect.core.Clients.UnterrichteSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Unterrichte> _source, int iD)
        {
            // Typed overload for Unterrichte.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>();
            // Key property name "ID".
            _keys["ID"] = iD;
            // Example: iD = 47 gives the Unterrichte path with the key for 47, wrapped in an
            // UnterrichteSingle on the source's context.
            return new Raldero.connect.core.Clients.UnterrichteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
}
